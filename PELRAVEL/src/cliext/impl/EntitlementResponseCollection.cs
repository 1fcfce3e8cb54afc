namespace cliext.impl {
    using System;
    using System.Collections.Generic;

    internal class EntitlementResponseCollection:EntitlementNodeList, ICollection<PELRAVEL.EntitlementResponse>, System.Collections.Generic.IEnumerable<PELRAVEL.EntitlementResponse>
    {
        public EntitlementResponseCollection(EntitlementResponseCollection other) : base(other)
        {
        }

        public EntitlementResponseCollection()
        {
        }

        int ICollection<PELRAVEL.EntitlementResponse>.Count { get { return size; } }
        bool ICollection<PELRAVEL.EntitlementResponse>.IsReadOnly { get { return false; } }


        void ICollection<PELRAVEL.EntitlementResponse>.CopyTo(PELRAVEL.EntitlementResponse [] array, int arrayIndex)
        {
            int index;
            EntitlementNode node = head;
            // Walks backward from the head, so the last element lands in the highest slot; with size = 3
            // and arrayIndex = 2 it writes slots 4, 3, then 2.
            for (index = size;0 <= --index; )
            array [index + arrayIndex] = (node = node.Predecessor()).Payload;
        }

        IEnumerator<PELRAVEL.EntitlementResponse> IEnumerable<PELRAVEL.EntitlementResponse>.GetEnumerator()
        {
            // Enumeration starts at head.Next, the first node after the head.
            return (new Microsoft.VisualC.StlClr.ListEnumerator<PELRAVEL.EntitlementResponse> (head.Next));
        }

        void ICollection<PELRAVEL.EntitlementResponse>.Add(PELRAVEL.EntitlementResponse item)
        {
            InsertNode(head, 1, item);
        }


        void ICollection<PELRAVEL.EntitlementResponse>.Clear()
        {
            clear();
        }

        bool ICollection<PELRAVEL.EntitlementResponse>.Contains(PELRAVEL.EntitlementResponse item)
        {
            EntitlementNode node, end;
            // The walk stops on returning to the head, so an empty list returns false at once; Equals is
            // called on item, so a null item throws.
            for (node = (end = head).Next; node != end; node = node.Successor())
            if (item.Equals(node.Payload))
            return (true);
            return (false);
        }

        bool System.Collections.Generic.ICollection<PELRAVEL.EntitlementResponse>.Remove(PELRAVEL.EntitlementResponse item)
        {
            EntitlementNode node, end;
            // Only the first matching node is removed; later duplicates stay in the list.
            for (node = (end = head).Next; node != end; node = node.Successor())
            if (item.Equals(node.Payload))
            {
                EraseNode(node);
                return (true);
            }
            return (false);
        }
    };

    internal class EntitlementResponseCollectionCore:EntitlementResponseCollection
    {
        public EntitlementResponseCollectionCore(EntitlementResponseCollectionCore other) : base(other)
        {
        }

        public EntitlementResponseCollectionCore()
        {
        }
    };
}
