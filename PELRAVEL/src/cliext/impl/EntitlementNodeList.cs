namespace cliext.impl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.VisualC.StlClr;
    using Microsoft.VisualC.StlClr.Generic;
    using PELRAVEL;

    /// <summary>
    /// Circular list of EntitlementResponse around the head node, whose Header is itself;
    /// size is the element count.
    /// </summary>
    internal class EntitlementNodeList : IBidirectionalContainer<EntitlementResponse>, ICloneable, IEnumerable
    {
        internal EntitlementNode head;
        internal int size;

        public EntitlementNodeList()
        {
            // An empty list is a head linked to itself, so head.Next == head means no elements.
            head = new EntitlementNode(this);
            head.Header = head;
            head.Next = head;
            head.Previous = head;
        }

        public EntitlementNodeList(IEnumerable<EntitlementResponse> right) : this()
        {
            foreach (EntitlementResponse item in right)
                InsertNode(head, 1, item);
        }

        /// <summary>
        /// Inserts count copies of value before where.
        /// </summary>
        internal void InsertNode(EntitlementNode where, int count, EntitlementResponse value)
        {
            for (; 0 < count; --count)
            {
                // Element nodes get no owner; only the head is passed its list.
                EntitlementNode node = new EntitlementNode(null);
                node.Header = head;
                node.Payload = value;
                node.Next = where;
                // The new node is linked before its neighbours are changed, since where.Previous
                // is read twice.
                node.Previous = where.Previous;
                where.Previous.Next = node;
                where.Previous = node;
                ++size;
            }
        }

        /// <summary>
        /// Unlinks an element node and returns the node after it.
        /// </summary>
        internal EntitlementNode EraseNode(EntitlementNode node)
        {
            // Refuses the head, nodes of another list, and nodes already erased (Header null).
            if (node == head || node.Header != head)
                throw new InvalidOperationException();
            EntitlementNode next = node.Next;
            node.Previous.Next = next;
            next.Previous = node.Previous;
            // Cleared so erasing the same node again throws.
            node.Header = null;
            --size;
            return next;
        }

        public void clear()
        {
            while (0 < size)
                EraseNode(head.Next);
        }

        public virtual object Clone()
        {
            // New nodes holding the same payload values.
            return new EntitlementNodeList(Items());
        }

        private IEnumerable<EntitlementResponse> Items()
        {
            for (EntitlementNode node = head.Next; node != head; node = node.Next)
                yield return node.Payload;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Starts at the first element; on an empty list that is the head.
            return new ListEnumerator<EntitlementResponse>(head.Next);
        }
    }
}
