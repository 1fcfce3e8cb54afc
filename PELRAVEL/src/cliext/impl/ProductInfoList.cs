/*
 * Exposes a circular, doubly linked list of ProductInfo, kept behind a head sentinel, through the
 * generic ICollection and IEnumerable interfaces. Each interface member is implemented explicitly
 * over the inherited head, size and node helpers. Enumeration starts at the node after head.
 * Contains and Remove walk forward until they come back round to head. CopyTo walks backward from
 * head instead.
 */
namespace cliext.impl
{
    internal class ProductInfoList : ProductInfoNodeList, System.Collections.Generic.ICollection<PELRAVEL.ProductInfo>, System.Collections.Generic.IEnumerable<PELRAVEL.ProductInfo>
    {
        public ProductInfoList(ProductInfoList other) : base(other)
        {
        }

        public ProductInfoList()
        {
        }

        /// <summary>
        /// size is the element count, so this getter costs no walk of the list.
        /// </summary>
        int System.Collections.Generic.ICollection<PELRAVEL.ProductInfo>.Count
        {
            get
            {
                return size;
            }
        }

        /// <summary>
        /// Returning false tells callers that Add, Remove and Clear are allowed on this collection.
        /// </summary>
        bool System.Collections.Generic.ICollection<PELRAVEL.ProductInfo>.IsReadOnly
        {
            // Marshals the bool return as a single byte for interop callers.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Walks backwards from the head sentinel, so the last element lands at arrayIndex +
        /// Count - 1 and the first at arrayIndex; with three items and arrayIndex 2, slots 4, 3, 2
        /// are filled in that order.
        /// </summary>
        void System.Collections.Generic.ICollection<PELRAVEL.ProductInfo>.CopyTo(PELRAVEL.ProductInfo[] array, int arrayIndex)
        {
            int index;
            ProductInfoNode node = head;
            // With an empty list, index starts at -1, so the loop is skipped and the array is left
            // untouched.
            index = size - 1;
            if (0 <= index)
            {
                do
                {
                    // The step comes before the read, so the first payload read belongs to the
                    // node before head, the last element, and the sentinel's own payload is never
                    // copied.
                    node = node.PreviousNode();
                    array[index + arrayIndex] = node.Payload;
                    index = index - 1;
                } while (index >= 0);
            }
        }

        System.Collections.Generic.IEnumerator<PELRAVEL.ProductInfo> System.Collections.Generic.IEnumerable<PELRAVEL.ProductInfo>.GetEnumerator()
        {
            // The enumerator starts at the first real node; on an empty list, head.NextLink is
            // head itself.
            return new Microsoft.VisualC.StlClr.ListEnumerator<PELRAVEL.ProductInfo>(head.NextLink);
        }

        void System.Collections.Generic.ICollection<PELRAVEL.ProductInfo>.Add(PELRAVEL.ProductInfo item)
        {
            this.InsertNode(head, 1, item);
        }

        void System.Collections.Generic.ICollection<PELRAVEL.ProductInfo>.Clear()
        {
            clear();
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool System.Collections.Generic.ICollection<PELRAVEL.ProductInfo>.Contains(PELRAVEL.ProductInfo item)
        {
            ProductInfoNode node;
            // This local shadows the field, but the loop's end test reads this.head, which is the
            // same node.
            ProductInfoNode head = this.head;
            node = head.NextLink;
            // On an empty list, head links to itself, so false is returned without calling Equals.
            if (node != head)
            {
                do
                {
                    // Equals is called on the argument rather than on the stored payload, so the
                    // argument's type decides what counts as a match.
                    if (item.Equals(node.Payload))
                    {
                        return true;
                    }
                    node = node.NextNode();
                } while (node != this.head);
            }
            return false;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool System.Collections.Generic.ICollection<PELRAVEL.ProductInfo>.Remove(PELRAVEL.ProductInfo item)
        {
            ProductInfoNode node;
            ProductInfoNode head = this.head;
            node = head.NextLink;
            if (node != head)
            {
                do
                {
                    if (item.Equals(node.Payload))
                    {
                        // Only the first match is erased; later duplicates stay in the list.
                        this.EraseNode(node);
                        return true;
                    }
                    node = node.NextNode();
                } while (node != this.head);
            }
            return false;
        }
    }

    /// <summary>
    /// Adds no members: both constructors pass straight through to ProductInfoList.
    /// </summary>
    internal class ProductInfoListDerived : ProductInfoList
    {
        public ProductInfoListDerived(ProductInfoListDerived other) : base(other)
        {
        }

        public ProductInfoListDerived()
        {
        }
    }
}
