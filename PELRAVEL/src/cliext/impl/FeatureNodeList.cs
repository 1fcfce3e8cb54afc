namespace cliext.impl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.VisualC.StlClr;
    using Microsoft.VisualC.StlClr.Generic;
    using PELRAVEL;

    /// <summary>
    /// List node for FeatureProperties. The head node alone has an owner; element nodes reach
    /// their container through head.
    /// </summary>
    internal class FeatureNode : INode<FeatureProperties>
    {
        public IBidirectionalContainer<FeatureProperties> owner;
        public FeatureNode head;
        public FeatureNode next;
        public FeatureNode prev;
        public FeatureProperties payload;

        public FeatureNode(IBidirectionalContainer<FeatureProperties> owner)
        {
            this.owner = owner;
        }

        public IBidirectionalContainer<FeatureProperties> container()
        {
            // An unlinked node (head null) reports no container.
            return (head == null) ? null : head.owner;
        }

        public bool is_head()
        {
            return (owner != null);
        }

        /// <summary>
        /// Throws on the head and on an unlinked node.
        /// </summary>
        public FeatureNode NextNode()
        {
            // From the last element this returns the head, which marks the end.
            if (this != head && head != null)
                return next;
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Throws when the previous node is the head, so stepping back stops at the first element.
        /// </summary>
        public FeatureNode PreviousNode()
        {
            // From the head of a non-empty list this returns the last element. On an empty list it
            // throws.
            if (head != prev && head != null)
                return prev;
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Returned by ref, so callers can overwrite the payload in place.
        /// </summary>
        public virtual ref FeatureProperties Item
        {
            get
            {
                // The head and unlinked nodes carry no value.
                if (this != head && head != null)
                    return ref payload;
                throw new InvalidOperationException();
            }
        }

        IBidirectionalContainer<FeatureProperties> INode<FeatureProperties>.container()
        {
            return container();
        }

        bool INode<FeatureProperties>.is_head()
        {
            return is_head();
        }

        INode<FeatureProperties> INode<FeatureProperties>.next_node()
        {
            return NextNode();
        }

        INode<FeatureProperties> INode<FeatureProperties>.prev_node()
        {
            return PreviousNode();
        }

        ref FeatureProperties INode<FeatureProperties>._Value
        {
            get { return ref Item; }
        }
    }

    /// <summary>
    /// Circular list of FeatureProperties around its head node; size is the element count.
    /// </summary>
    internal class FeatureNodeList : IBidirectionalContainer<FeatureProperties>, ICloneable, IEnumerable
    {
        internal FeatureNode head;
        internal int size;

        public FeatureNodeList()
        {
            head = new FeatureNode(this);
            // The head is its own head, so erasing it is refused and the empty test is head.next
            // == head.
            head.head = head;
            head.next = head;
            head.prev = head;
        }

        public FeatureNodeList(IEnumerable<FeatureProperties> right) : this()
        {
            foreach (FeatureProperties item in right)
                InsertNode(head, 1, item);
        }

        /// <summary>
        /// Inserts count copies of value before where.
        /// </summary>
        internal void InsertNode(FeatureNode where, int count, FeatureProperties value)
        {
            for (; 0 < count; --count)
            {
                // Only the head is given an owner; element nodes find the list through head.
                FeatureNode node = new FeatureNode(null);
                node.head = head;
                node.payload = value;
                node.next = where;
                // where.prev is read before it is overwritten.
                node.prev = where.prev;
                where.prev.next = node;
                where.prev = node;
                ++size;
            }
        }

        /// <summary>
        /// Unlinks an element node and returns the node after it.
        /// </summary>
        internal FeatureNode EraseNode(FeatureNode node)
        {
            // Refuses the head, nodes of another list, and nodes already erased.
            if (node == head || node.head != head)
                throw new InvalidOperationException();
            FeatureNode following = node.next;
            node.prev.next = following;
            following.prev = node.prev;
            // Cleared so the node reads as unlinked and its Item, NextNode and PreviousNode throw.
            node.head = null;
            --size;
            return following;
        }

        public void clear()
        {
            while (0 < size)
                EraseNode(head.next);
        }

        public virtual object Clone()
        {
            // New nodes holding the same payload values.
            return new FeatureNodeList(Items());
        }

        private IEnumerable<FeatureProperties> Items()
        {
            for (FeatureNode node = head.next; node != head; node = node.next)
                yield return node.payload;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Starts at the first element; on an empty list that is the head.
            return new ListEnumerator<FeatureProperties>(head.next);
        }
    }
}
