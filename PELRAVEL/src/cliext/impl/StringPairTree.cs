namespace cliext.impl
{
    using System;
    using System.Collections;
    using Microsoft.VisualC.StlClr;
    using Microsoft.VisualC.StlClr.Generic;

    /// <summary>
    /// Ordered string-to-string tree with unique keys. The head node links to the root
    /// (Parent), the smallest element (Left) and the largest (Right); a missing child is a link
    /// to the head. size is the element count.
    /// </summary>
    internal class StringPairTree : IBidirectionalContainer<GenericPair<string, string>>, ICloneable, IEnumerable
    {
        internal PairNode head;
        internal int size;
        private readonly BinaryDelegate<string, string, bool> _less = new DelegateComparer().GetPredicate();

        public StringPairTree()
        {
            head = new PairNode();
            head.Owner = this;
            head.Head = head;
            head.Parent = head;
            head.Left = head;
            head.Right = head;
        }

        public StringPairTree(StringPairTree right) : this()
        {
            GenericPair<PairNode, bool> result = null;
            for (PairNode node = right.head.Left; node != right.head; node = node.Successor())
                Insert(ref result, new GenericPair<string, string>(node.Value.first, node.Value.second));
        }

        /// <summary>
        /// Inserts value unless its key is present. result holds the node with the key and
        /// whether it was inserted.
        /// </summary>
        internal void Insert(ref GenericPair<PairNode, bool> result, GenericPair<string, string> value)
        {
            PairNode parent = head;
            PairNode node = head.Parent;
            bool left = true;
            while (node != head)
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
            PairNode added = new PairNode(head, parent, head, head, value, 0);
            if (parent == head)
            {
                head.Parent = added;
                head.Left = added;
                head.Right = added;
            }
            else if (left)
            {
                parent.Left = added;
                if (parent == head.Left)
                    head.Left = added;
            }
            else
            {
                parent.Right = added;
                if (parent == head.Right)
                    head.Right = added;
            }
            ++size;
            result = new GenericPair<PairNode, bool>(added, true);
        }

        /// <summary>
        /// Removes an element node and returns the node after it; the removed node no longer has
        /// a container.
        /// </summary>
        internal PairNode EraseNode(PairNode node)
        {
            if (node.Owner != null || node.Head != head)
                throw new InvalidOperationException();
            PairNode next = node.Successor();
            bool wasFirst = head.Left == node;
            PairNode previous = (head.Right == node && !wasFirst) ? node.Predecessor() : null;

            if (node.Left == head)
                Replace(node, node.Right);
            else if (node.Right == head)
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
                head.Left = next;
            if (head.Right == node)
                head.Right = previous ?? head;
            node.Head = null;
            --size;
            return next;
        }

        /// <summary>
        /// Puts replacement (an element or the head) where node hangs from its parent.
        /// </summary>
        private void Replace(PairNode node, PairNode replacement)
        {
            if (node.Parent == head)
                head.Parent = replacement;
            else if (node == node.Parent.Left)
                node.Parent.Left = replacement;
            else
                node.Parent.Right = replacement;
            if (replacement != head)
                replacement.Parent = node.Parent;
        }

        private PairNode Find(string key)
        {
            PairNode node = head.Parent;
            while (node != head)
            {
                if (_less(key, node.Value.first))
                    node = node.Left;
                else if (_less(node.Value.first, key))
                    node = node.Right;
                else
                    return node;
            }
            return head;
        }

        /// <summary>
        /// Removes the element with key and returns how many were removed (0 or 1).
        /// </summary>
        public int erase(string key)
        {
            PairNode node = Find(key);
            if (node == head)
                return 0;
            EraseNode(node);
            return 1;
        }

        public int count(string key)
        {
            return (Find(key) == head) ? 0 : 1;
        }

        /// <summary>
        /// Iterator on the element with key, or the end iterator on the head.
        /// </summary>
        internal PairIterator FindIterator(string key)
        {
            return new PairIterator(Find(key));
        }

        /// <summary>
        /// Iterator on the first element.
        /// </summary>
        internal PairIterator FirstIterator()
        {
            return new PairIterator(head.Left);
        }

        public void clear()
        {
            while (0 < size)
                EraseNode(head.Left);
        }

        public virtual object Clone()
        {
            return new StringPairTree(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new TreeEnumerator<string, GenericPair<string, string>>(head.Left);
        }
    }
}
