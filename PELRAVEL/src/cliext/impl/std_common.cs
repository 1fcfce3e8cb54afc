namespace cliext.impl {
    using System;
    using System.Collections.Generic;

    internal class EntitlementResponseCollection:EntitlementNodeList, ICollection<PELRAVEL.EntitlementResponse>, System.Collections.Generic.IEnumerable<PELRAVEL.EntitlementResponse>
    {
        public EntitlementResponseCollection(EntitlementResponseCollection ab) : base(ab)
        {
        }

        public EntitlementResponseCollection()
        {
        }

        int ICollection<PELRAVEL.EntitlementResponse>.Count { get { return size; } }
        bool ICollection<PELRAVEL.EntitlementResponse>.IsReadOnly { get { return false; } }


        void ICollection<PELRAVEL.EntitlementResponse>.CopyTo(PELRAVEL.EntitlementResponse [] ab, int ac)
        {
            int ad;
            EntitlementNode ae = head;
            // Walks backward from the head, so the last element lands in the highest slot; with size = 3
            // and ac = 2 it writes slots 4, 3, then 2.
            for (ad = size;0 <= --ad; )
            ab [ad + ac] = (ae = ae.Predecessor()).Payload;
        }

        IEnumerator<PELRAVEL.EntitlementResponse> IEnumerable<PELRAVEL.EntitlementResponse>.GetEnumerator()
        {
            // Enumeration starts at head.Next, the first node after the head.
            return (new Microsoft.VisualC.StlClr.ListEnumerator<PELRAVEL.EntitlementResponse> (head.Next));
        }

        void ICollection<PELRAVEL.EntitlementResponse>.Add(PELRAVEL.EntitlementResponse ab)
        {
            InsertNode(head, 1, ab);
        }


        void ICollection<PELRAVEL.EntitlementResponse>.Clear()
        {
            clear();
        }

        bool ICollection<PELRAVEL.EntitlementResponse>.Contains(PELRAVEL.EntitlementResponse ab)
        {
            EntitlementNode ac, ad;
            // The walk stops on returning to the head, so an empty list returns false at once; Equals is
            // called on ab, so a null ab throws.
            for (ac = (ad = head).Next; ac != ad; ac = ac.Successor())
            if (ab.Equals(ac.Payload))
            return (true);
            return (false);
        }

        bool System.Collections.Generic.ICollection<PELRAVEL.EntitlementResponse>.Remove(PELRAVEL.EntitlementResponse ab)
        {
            EntitlementNode ac, ad;
            // Only the first matching node is removed; later duplicates stay in the list.
            for (ac = (ad = head).Next; ac != ad; ac = ac.Successor())
            if (ab.Equals(ac.Payload))
            {
                EraseNode(ac);
                return (true);
            }
            return (false);
        }
    };

    internal class EntitlementResponseCollectionCore:EntitlementResponseCollection
    {
        public EntitlementResponseCollectionCore(EntitlementResponseCollectionCore ab) : base(ab)
        {
        }

        public EntitlementResponseCollectionCore()
        {
        }
    };
}
