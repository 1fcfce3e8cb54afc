namespace cliext.impl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.VisualC.StlClr;
    using Microsoft.VisualC.StlClr.Generic;
    using PELRAVEL;

    /// <summary>
    /// Circular list of EntitlementResponse around the head node dw, whose Header is itself;
    /// dx is the element count.
    /// </summary>
    internal class NodeListBase : IBidirectionalContainer<EntitlementResponse>, ICloneable, IEnumerable
    {
        internal EntitlementNode dw;
        internal int dx;

        public NodeListBase()
        {
            dw = new EntitlementNode(this);
            dw.Header = dw;
            dw.Next = dw;
            dw.Previous = dw;
        }

        public NodeListBase(IEnumerable<EntitlementResponse> right) : this()
        {
            foreach (EntitlementResponse item in right)
                a(dw, 1, item);
        }

        /// <summary>
        /// Inserts count copies of value before where.
        /// </summary>
        internal void a(EntitlementNode where, int count, EntitlementResponse value)
        {
            for (; 0 < count; --count)
            {
                EntitlementNode node = new EntitlementNode(null);
                node.Header = dw;
                node.Payload = value;
                node.Next = where;
                node.Previous = where.Previous;
                where.Previous.Next = node;
                where.Previous = node;
                ++dx;
            }
        }

        /// <summary>
        /// Unlinks an element node and returns the node after it.
        /// </summary>
        internal EntitlementNode b(EntitlementNode node)
        {
            if (node == dw || node.Header != dw)
                throw new InvalidOperationException();
            EntitlementNode next = node.Next;
            node.Previous.Next = next;
            next.Previous = node.Previous;
            node.Header = null;
            --dx;
            return next;
        }

        public void clear()
        {
            while (0 < dx)
                b(dw.Next);
        }

        public virtual object Clone()
        {
            return new NodeListBase(Items());
        }

        private IEnumerable<EntitlementResponse> Items()
        {
            for (EntitlementNode node = dw.Next; node != dw; node = node.Next)
                yield return node.Payload;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new ListEnumerator<EntitlementResponse>(dw.Next);
        }
    }
}
