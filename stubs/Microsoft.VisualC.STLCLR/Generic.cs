// Stand-in for the iterator, node and container interfaces of Microsoft.VisualC.STLCLR
// (Microsoft.VisualC.StlClr.Generic), which Mono does not ship. Only the members that
// PELRAVEL's converted containers use.
namespace Microsoft.VisualC.StlClr.Generic
{
    /// <summary>
    /// A container that owns the head node of its nodes.
    /// </summary>
    public interface IBidirectionalContainer<TValue>
    {
    }

    /// <summary>
    /// A node of a list or tree: its container, whether it is the head, its neighbours and
    /// a reference to its value.
    /// </summary>
    public interface INode<TValue>
    {
        IBidirectionalContainer<TValue> container();

        bool is_head();

        INode<TValue> next_node();

        INode<TValue> prev_node();

        ref TValue _Value { get; }
    }

    public interface IBaseIterator<TValue>
    {
        int get_bias();

        object get_node();

        bool valid();

        object container();

        void next();
    }

    public interface IInputIterator<TValue> : IBaseIterator<TValue>
    {
        bool equal_to(IInputIterator<TValue> _Right);

        ref TValue get_cref();
    }

    public interface IOutputIterator<TValue> : IBaseIterator<TValue>
    {
        ref TValue get_ref();
    }

    public interface IBidirectionalIterator<TValue> : IInputIterator<TValue>, IOutputIterator<TValue>
    {
        void prev();
    }

    /// <summary>
    /// A container-neutral iterator that holds the node it points at.
    /// </summary>
    public class ContainerBidirectionalIterator<TValue>
    {
        private readonly INode<TValue> _node;

        public ContainerBidirectionalIterator(INode<TValue> node)
        {
            _node = node;
        }

        public object get_node()
        {
            return _node;
        }
    }
}
