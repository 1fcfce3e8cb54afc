namespace cliext.impl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.VisualC.StlClr;
    using Microsoft.VisualC.StlClr.Generic;
    using PELRAVEL;

    /// <summary>
    /// Circular list of ProductInfo around the head node ee, which links to itself when the list
    /// is empty; ef is the element count.
    /// </summary>
    internal class g : IBidirectionalContainer<ProductInfo>, ICloneable, IEnumerable
    {
        internal ProductInfoNode ee;
        internal int ef;

        public g()
        {
            ee = new ProductInfoNode(this);
            ee.Parent = ee;
            ee.NextLink = ee;
            ee.PreviousLink = ee;
        }

        public g(IEnumerable<ProductInfo> right) : this()
        {
            foreach (ProductInfo item in right)
                a(ee, 1, item);
        }

        /// <summary>
        /// Inserts count copies of value before where.
        /// </summary>
        internal void a(ProductInfoNode where, int count, ProductInfo value)
        {
            for (; 0 < count; --count)
            {
                ProductInfoNode node = new ProductInfoNode(null);
                node.Parent = ee;
                node.Payload = value;
                node.NextLink = where;
                node.PreviousLink = where.PreviousLink;
                where.PreviousLink.NextLink = node;
                where.PreviousLink = node;
                ++ef;
            }
        }

        /// <summary>
        /// Unlinks an element node and returns the node after it. The unlinked node no longer
        /// has a container, so iterators on it become invalid.
        /// </summary>
        internal ProductInfoNode b(ProductInfoNode node)
        {
            if (node == ee || node.Parent != ee)
                throw new InvalidOperationException();
            ProductInfoNode next = node.NextLink;
            node.PreviousLink.NextLink = next;
            next.PreviousLink = node.PreviousLink;
            node.Parent = null;
            --ef;
            return next;
        }

        public void clear()
        {
            while (0 < ef)
                b(ee.NextLink);
        }

        public virtual object Clone()
        {
            return new g(Items());
        }

        private IEnumerable<ProductInfo> Items()
        {
            for (ProductInfoNode node = ee.NextLink; node != ee; node = node.NextLink)
                yield return node.Payload;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new ListEnumerator<ProductInfo>(ee.NextLink);
        }
    }
}
