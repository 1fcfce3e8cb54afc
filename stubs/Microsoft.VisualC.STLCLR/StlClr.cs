// Stand-in for the pair, delegate and enumerator types of Microsoft.VisualC.STLCLR
// (Microsoft.VisualC.StlClr), which Mono does not ship. Only the members that PELRAVEL's
// converted containers use.
namespace Microsoft.VisualC.StlClr
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Generic;

    public delegate TResult BinaryDelegate<TArg1, TArg2, TResult>(TArg1 left, TArg2 right);

    /// <summary>
    /// A pair of values; two pairs are equal when both members are equal.
    /// </summary>
    public class GenericPair<TValue1, TValue2>
    {
        public TValue1 first;
        public TValue2 second;

        public GenericPair(TValue1 first)
        {
            this.first = first;
        }

        public GenericPair(TValue1 first, TValue2 second)
        {
            this.first = first;
            this.second = second;
        }

        public override bool Equals(object obj)
        {
            GenericPair<TValue1, TValue2> other = obj as GenericPair<TValue1, TValue2>;
            return other != null
                && EqualityComparer<TValue1>.Default.Equals(first, other.first)
                && EqualityComparer<TValue2>.Default.Equals(second, other.second);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<TValue1>.Default.GetHashCode(first) ^ EqualityComparer<TValue2>.Default.GetHashCode(second);
        }
    }

    /// <summary>
    /// Walks nodes from the first one through next_node until the head is reached.
    /// </summary>
    public class NodeEnumerator<TValue> : IEnumerator<TValue>
    {
        private readonly INode<TValue> _first;
        private INode<TValue> _current;

        public NodeEnumerator(INode<TValue> first)
        {
            _first = first;
        }

        public virtual TValue Current
        {
            get
            {
                if (_current == null || _current.is_head())
                    throw new InvalidOperationException();
                return _current._Value;
            }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            if (_current == null)
                _current = _first;
            else if (!_current.is_head())
                _current = _current.next_node();
            return !_current.is_head();
        }

        public void Reset()
        {
            _current = null;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }

    /// <summary>
    /// Enumerates a list from its first node.
    /// </summary>
    public class ListEnumerator<TValue> : NodeEnumerator<TValue>
    {
        public ListEnumerator(INode<TValue> first) : base(first)
        {
        }
    }

    /// <summary>
    /// Enumerates a tree in key order from its leftmost node.
    /// </summary>
    public class TreeEnumerator<TKey, TValue> : NodeEnumerator<TValue>
    {
        public TreeEnumerator(INode<TValue> first) : base(first)
        {
        }
    }
}
