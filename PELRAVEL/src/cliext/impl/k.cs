namespace cliext.impl
{
    using System;
    using System.Collections;
    using Microsoft.VisualC.StlClr;
    using Microsoft.VisualC.StlClr.Generic;

    /// <summary>
    /// Ordered string-to-string tree with unique keys. The head node em links to the root
    /// (Parent), the smallest element (Left) and the largest (Right); a missing child is a link
    /// to em. e is the element count.
    /// </summary>
    internal class k : IBidirectionalContainer<GenericPair<string, string>>, ICloneable, IEnumerable
    {
        internal PairNode em;
        internal int e;
        private readonly BinaryDelegate<string, string, bool> _less = new DelegateComparer().GetPredicate();

        public k()
        {
            em = new PairNode();
            em.Owner = this;
            em.Head = em;
            em.Parent = em;
            em.Left = em;
            em.Right = em;
        }

        public k(k right) : this()
        {
            GenericPair<PairNode, bool> result = null;
            for (PairNode node = right.em.Left; node != right.em; node = node.Successor())
                a(ref result, new GenericPair<string, string>(node.Value.first, node.Value.second));
        }

        /// <summary>
        /// Inserts value unless its key is present. result holds the node with the key and
        /// whether it was inserted.
        /// </summary>
        internal void a(ref GenericPair<PairNode, bool> result, GenericPair<string, string> value)
        {
            PairNode parent = em;
            PairNode node = em.Parent;
            bool left = true;
            while (node != em)
            {
                parent = node;
                if (_less(value.first, node.Value.first))
                {
                    left = true;
                    node = node.Left;
                }
                else if (_less(node.Value.first, value.first))
                {
                    left = false;
                    node = node.Right;
                }
                else
                {
                    result = new GenericPair<PairNode, bool>(node, false);
                    return;
                }
            }
            PairNode added = new PairNode(em, parent, em, em, value, 0);
            if (parent == em)
            {
                em.Parent = added;
                em.Left = added;
                em.Right = added;
            }
            else if (left)
            {
                parent.Left = added;
                if (parent == em.Left)
                    em.Left = added;
            }
            else
            {
                parent.Right = added;
                if (parent == em.Right)
                    em.Right = added;
            }
            ++e;
            result = new GenericPair<PairNode, bool>(added, true);
        }

        /// <summary>
        /// Removes an element node and returns the node after it; the removed node no longer has
        /// a container.
        /// </summary>
        internal PairNode b(PairNode node)
        {
            if (node.Owner != null || node.Head != em)
                throw new InvalidOperationException();
            PairNode next = node.Successor();
            bool wasFirst = em.Left == node;
            PairNode previous = (em.Right == node && !wasFirst) ? node.Predecessor() : null;

            if (node.Left == em)
                Replace(node, node.Right);
            else if (node.Right == em)
                Replace(node, node.Left);
            else
            {
                // Two children: the successor, the minimum of the right subtree, takes its place.
                if (next.Parent != node)
                {
                    Replace(next, next.Right);
                    next.Right = node.Right;
                    next.Right.Parent = next;
                }
                Replace(node, next);
                next.Left = node.Left;
                next.Left.Parent = next;
            }
            if (wasFirst)
                em.Left = next;
            if (em.Right == node)
                em.Right = previous ?? em;
            node.Head = null;
            --e;
            return next;
        }

        /// <summary>
        /// Puts replacement (an element or em) where node hangs from its parent.
        /// </summary>
        private void Replace(PairNode node, PairNode replacement)
        {
            if (node.Parent == em)
                em.Parent = replacement;
            else if (node == node.Parent.Left)
                node.Parent.Left = replacement;
            else
                node.Parent.Right = replacement;
            if (replacement != em)
                replacement.Parent = node.Parent;
        }

        private PairNode Find(string key)
        {
            PairNode node = em.Parent;
            while (node != em)
            {
                if (_less(key, node.Value.first))
                    node = node.Left;
                else if (_less(node.Value.first, key))
                    node = node.Right;
                else
                    return node;
            }
            return em;
        }

        /// <summary>
        /// Removes the element with key and returns how many were removed (0 or 1).
        /// </summary>
        public int erase(string key)
        {
            PairNode node = Find(key);
            if (node == em)
                return 0;
            b(node);
            return 1;
        }

        public int count(string key)
        {
            return (Find(key) == em) ? 0 : 1;
        }

        /// <summary>
        /// Iterator on the element with key, or the end iterator on em.
        /// </summary>
        internal PairIterator c(string key)
        {
            return new PairIterator(Find(key));
        }

        /// <summary>
        /// Iterator on the first element.
        /// </summary>
        internal PairIterator p()
        {
            return new PairIterator(em.Left);
        }

        public void clear()
        {
            while (0 < e)
                b(em.Left);
        }

        public virtual object Clone()
        {
            return new k(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new TreeEnumerator<string, GenericPair<string, string>>(em.Left);
        }
    }
}
