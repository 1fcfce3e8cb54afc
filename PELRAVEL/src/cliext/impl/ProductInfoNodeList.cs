namespace cliext.impl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.VisualC.StlClr;
    using Microsoft.VisualC.StlClr.Generic;
    using PELRAVEL;

    /// <summary>
    /// Circular list of ProductInfo around the head node, which links to itself when the list
    /// is empty; size is the element count.
    /// </summary>
    internal class ProductInfoNodeList : IBidirectionalContainer<ProductInfo>, ICloneable, IEnumerable
    {
        internal ProductInfoNode head;
        internal int size;

        public ProductInfoNodeList()
        {
            head = new ProductInfoNode(this);
            head.Parent = head;
            head.NextLink = head;
            head.PreviousLink = head;
        }

        public ProductInfoNodeList(IEnumerable<ProductInfo> right) : this()
        {
            foreach (ProductInfo item in right)
                InsertNode(head, 1, item);
        }

        /// <summary>
        /// Inserts count copies of value before where.
        /// </summary>
        internal void InsertNode(ProductInfoNode where, int count, ProductInfo value)
        {
            for (; 0 < count; --count)
            {
                ProductInfoNode node = new ProductInfoNode(null);
                node.Parent = head;
                node.Payload = value;
                node.NextLink = where;
                node.PreviousLink = where.PreviousLink;
                where.PreviousLink.NextLink = node;
                where.PreviousLink = node;
                ++size;
            }
        }

        /// <summary>
        /// Unlinks an element node and returns the node after it. The unlinked node no longer
        /// has a container, so iterators on it become invalid.
        /// </summary>
        internal ProductInfoNode EraseNode(ProductInfoNode node)
        {
            if (node == head || node.Parent != head)
                throw new InvalidOperationException();
            ProductInfoNode next = node.NextLink;
            node.PreviousLink.NextLink = next;
            next.PreviousLink = node.PreviousLink;
            node.Parent = null;
            --size;
            return next;
        }

        public void clear()
        {
            while (0 < size)
                EraseNode(head.NextLink);
        }

        public virtual object Clone()
        {
            return new ProductInfoNodeList(Items());
        }

        private IEnumerable<ProductInfo> Items()
        {
            for (ProductInfoNode node = head.NextLink; node != head; node = node.NextLink)
                yield return node.Payload;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new ListEnumerator<ProductInfo>(head.NextLink);
        }
    }
}
