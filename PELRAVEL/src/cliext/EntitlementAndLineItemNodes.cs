// DOUBLY LINKED LIST implementation

namespace cliext {
	using System;
	using Microsoft.VisualC.StlClr.Generic;
	using PELRAVEL;

namespace impl {
	/// <summary>
	/// One node of a circular doubly linked list of EntitlementResponse values, in which a header
	/// node stands for the end position and holds no payload.
	/// </summary>
	internal class EntitlementNode
		: INode<EntitlementResponse> {

		/// <summary>
		/// Set only through the constructor; a non-null value is what is_head uses to recognise the
		/// header, and container() reads it from the header node.
		/// </summary>
		public IBidirectionalContainer<EntitlementResponse> Owner;
		/// <summary>
		/// Points to the list's header; null marks a detached node, and then Successor, Predecessor
		/// and Item all throw InvalidOperationException.
		/// </summary>
		public EntitlementNode Header;
		public EntitlementNode Next;
		public EntitlementNode Previous;
		public EntitlementResponse Payload;

		public EntitlementNode(IBidirectionalContainer<EntitlementResponse> owner) {
			this.Owner = owner;
		}

		public IBidirectionalContainer<EntitlementResponse> container() {
			// A data node reaches its container only through its header, so a detached node
			// reports null and any iterator over it is invalid.
			return (Header == null) ? null : Header.Owner;
		}

		public bool is_head() {
			return (Owner != null);
		}

		/// <summary>
		/// Refuses to advance past the end: calling this on the header node, or on a detached node,
		/// throws instead of wrapping round to the first element.
		/// </summary>
		public EntitlementNode Successor() {
			if (this != Header && Header != null)
				return Next;
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Throws when the previous node is the header, so stepping back from the first element
		/// fails instead of landing on the end marker.
		/// </summary>
		public EntitlementNode Predecessor() {
			if (Header != Previous && Header != null)
				return Previous;
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Returns by reference so callers can overwrite the payload in place; the header has no
		/// payload, so reading it throws.
		/// </summary>
		public virtual ref EntitlementResponse Item {
			get {
				if (this != Header && Header != null)
					return ref Payload;
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The explicit INode members forward to the public ones, so generic STL/CLR code meets the
		/// same end and detached checks.
		/// </summary>
		IBidirectionalContainer<EntitlementResponse> INode<EntitlementResponse>.container() {
			return container();
		}

		bool INode<EntitlementResponse>.is_head() {
			return is_head();
		}

		INode<EntitlementResponse> INode<EntitlementResponse>.next_node() {
			return Successor();
		}

		INode<EntitlementResponse> INode<EntitlementResponse>.prev_node() {
			return Predecessor();
		}

		ref EntitlementResponse INode<EntitlementResponse>._Value {
			get { return ref Item; }
		}
	}
} /* namespace impl */

	/// <summary>
	/// Mutable iterator over EntitlementNode lists holding a single node reference; its position is
	/// that node, so copies start at the same node but move independently.
	/// </summary>
	internal struct EntitlementIterator
		: IBidirectionalIterator<EntitlementResponse> {

		internal impl.EntitlementNode Node;

		/// <summary>
		/// The cast throws InvalidCastException if the generic iterator wraps a node of another
		/// type.
		/// </summary>
		public EntitlementIterator(ContainerBidirectionalIterator<EntitlementResponse> iterator) {
			Node = (impl.EntitlementNode)iterator.get_node();
		}

		public EntitlementIterator(impl.EntitlementNode node) {
			Node = node;
		}

		public void ConvertToContainerIterator(ref ContainerBidirectionalIterator<EntitlementResponse> iterator) {
			iterator = new ContainerBidirectionalIterator<EntitlementResponse>(Node);
		}

		/// <summary>
		/// Always zero, because positions here are plain nodes; equal_to also requires a zero bias
		/// on the other side.
		/// </summary>
		public int get_bias() {
			return 0;
		}

		public object get_node() {
			return Node;
		}

		/// <summary>
		/// False for a null node and for a detached node, since container() then yields null.
		/// </summary>
		public bool valid() {
			return (container() != null);
		}

		public object container() {
			return (Node == null) ? null : Node.container();
		}

		/// <summary>
		/// As this is a struct, only this copy moves; calling next through the interface on a boxed
		/// copy leaves the original in place.
		/// </summary>
		public void next() {
			Node = Node.Successor();
		}

		/// <summary>
		/// Compares node identity, but first demands that this iterator be valid and that both
		/// share one container; otherwise it throws ArgumentException instead of returning false.
		/// </summary>
		public bool equal_to(IInputIterator<EntitlementResponse> _Right) {
			if (container() != null && container() == _Right.container())
				return (0 == _Right.get_bias() && Node == _Right.get_node());
			throw new ArgumentException();
		}

		public ref EntitlementResponse get_cref() {
			return ref Node.Item;
		}

		public ref EntitlementResponse get_ref() {
			return ref Node.Item;
		}

		public void prev() {
			Node = Node.Predecessor();
		}

		/// <summary>
		/// Moves the caller's iterator through the ref parameter, then returns a copy of the moved
		/// value, so both already point at the predecessor.
		/// </summary>
		public static EntitlementIterator Decrement(ref EntitlementIterator iterator) {
			iterator.Node = iterator.Node.Predecessor();
			return iterator;
		}

		int IBaseIterator<EntitlementResponse>.get_bias() {
			return get_bias();
		}

		object IBaseIterator<EntitlementResponse>.get_node() {
			return get_node();
		}

		bool IBaseIterator<EntitlementResponse>.valid() {
			return valid();
		}

		object IBaseIterator<EntitlementResponse>.container() {
			return container();
		}

		void IBaseIterator<EntitlementResponse>.next() {
			next();
		}

		bool IInputIterator<EntitlementResponse>.equal_to(IInputIterator<EntitlementResponse> _Right) {
			return equal_to(_Right);
		}

		ref EntitlementResponse IInputIterator<EntitlementResponse>.get_cref() {
			return ref Node.Item;
		}

		ref EntitlementResponse IOutputIterator<EntitlementResponse>.get_ref() {
			return ref Node.Item;
		}

		void IBidirectionalIterator<EntitlementResponse>.prev() {
			prev();
		}
	}

	/// <summary>
	/// Read-only counterpart of EntitlementIterator with the same navigation rules, but no
	/// conversion to a container iterator and no Decrement helper.
	/// </summary>
	internal struct EntitlementConstIterator
		: IBidirectionalIterator<EntitlementResponse> {

		internal impl.EntitlementNode Node;

		public EntitlementConstIterator(impl.EntitlementNode node) {
			Node = node;
		}

		public int get_bias() {
			return 0;
		}

		public object get_node() {
			return Node;
		}

		public bool valid() {
			return (container() != null);
		}

		public object container() {
			return (Node == null) ? null : Node.container();
		}

		public void next() {
			Node = Node.Successor();
		}

		public bool equal_to(IInputIterator<EntitlementResponse> _Right) {
			if (container() != null && container() == _Right.container())
				return (0 == _Right.get_bias() && Node == _Right.get_node());
			throw new ArgumentException();
		}

		public ref EntitlementResponse get_cref() {
			return ref Node.Item;
		}

		public void prev() {
			Node = Node.Predecessor();
		}

		int IBaseIterator<EntitlementResponse>.get_bias() {
			return get_bias();
		}

		object IBaseIterator<EntitlementResponse>.get_node() {
			return get_node();
		}

		bool IBaseIterator<EntitlementResponse>.valid() {
			return valid();
		}

		object IBaseIterator<EntitlementResponse>.container() {
			return container();
		}

		void IBaseIterator<EntitlementResponse>.next() {
			next();
		}

		bool IInputIterator<EntitlementResponse>.equal_to(IInputIterator<EntitlementResponse> _Right) {
			return equal_to(_Right);
		}

		ref EntitlementResponse IInputIterator<EntitlementResponse>.get_cref() {
			return ref Node.Item;
		}

		/// <summary>
		/// Writing through the output interface is refused, which is what keeps this iterator
		/// read-only for generic callers.
		/// </summary>
		ref EntitlementResponse IOutputIterator<EntitlementResponse>.get_ref() {
			throw new InvalidOperationException();
		}

		void IBidirectionalIterator<EntitlementResponse>.prev() {
			prev();
		}
	}

namespace impl {
	/// <summary>
	/// Same layout and rules as EntitlementNode, for LineItem values: the header marks the end, and
	/// a null Header marks a detached node.
	/// </summary>
	internal class LineItemNode
		: INode<LineItem> {

		public IBidirectionalContainer<LineItem> Owner;
		public LineItemNode Header;
		public LineItemNode Next;
		public LineItemNode Previous;
		public LineItem Payload;

		public LineItemNode(IBidirectionalContainer<LineItem> owner) {
			this.Owner = owner;
		}

		public IBidirectionalContainer<LineItem> container() {
			return (Header == null) ? null : Header.Owner;
		}

		public bool is_head() {
			return (Owner != null);
		}

		public LineItemNode Successor() {
			if (this != Header && Header != null)
				return Next;
			throw new InvalidOperationException();
		}

		public LineItemNode Predecessor() {
			// Throws when Previous is the header, so stepping back from the first LineItem fails.
			if (Header != Previous && Header != null)
				return Previous;
			throw new InvalidOperationException();
		}

		public virtual ref LineItem Item {
			get {
				if (this != Header && Header != null)
					return ref Payload;
				throw new InvalidOperationException();
			}
		}

		IBidirectionalContainer<LineItem> INode<LineItem>.container() {
			return container();
		}

		bool INode<LineItem>.is_head() {
			return is_head();
		}

		INode<LineItem> INode<LineItem>.next_node() {
			return Successor();
		}

		INode<LineItem> INode<LineItem>.prev_node() {
			return Predecessor();
		}

		ref LineItem INode<LineItem>._Value {
			get { return ref Item; }
		}
	}
} /* namespace impl */

	/// <summary>
	/// Mutable LineItem iterator with the same rules as EntitlementIterator: bias always zero, and
	/// it is valid only while its node is attached to a list.
	/// </summary>
	internal struct LineItemIterator
		: IBidirectionalIterator<LineItem> {

		internal impl.LineItemNode Node;

		public LineItemIterator(ContainerBidirectionalIterator<LineItem> iterator) {
			Node = (impl.LineItemNode)iterator.get_node();
		}

		public LineItemIterator(impl.LineItemNode node) {
			Node = node;
		}

		public void ConvertToContainerIterator(ref ContainerBidirectionalIterator<LineItem> iterator) {
			iterator = new ContainerBidirectionalIterator<LineItem>(Node);
		}

		public int get_bias() {
			return 0;
		}

		public object get_node() {
			return Node;
		}

		public bool valid() {
			return (container() != null);
		}

		public object container() {
			return (Node == null) ? null : Node.container();
		}

		public void next() {
			Node = Node.Successor();
		}

		/// <summary>
		/// Throws ArgumentException when this iterator is invalid or the other one belongs to
		/// another container.
		/// </summary>
		public bool equal_to(IInputIterator<LineItem> _Right) {
			if (container() != null && container() == _Right.container())
				return (0 == _Right.get_bias() && Node == _Right.get_node());
			throw new ArgumentException();
		}

		public ref LineItem get_cref() {
			return ref Node.Item;
		}

		public ref LineItem get_ref() {
			return ref Node.Item;
		}

		public void prev() {
			Node = Node.Predecessor();
		}

		/// <summary>
		/// Updates the caller's iterator and returns a copy taken after the move.
		/// </summary>
		public static LineItemIterator Decrement(ref LineItemIterator iterator) {
			iterator.Node = iterator.Node.Predecessor();
			return iterator;
		}

		int IBaseIterator<LineItem>.get_bias() {
			return get_bias();
		}

		object IBaseIterator<LineItem>.get_node() {
			return get_node();
		}

		bool IBaseIterator<LineItem>.valid() {
			return valid();
		}

		object IBaseIterator<LineItem>.container() {
			return container();
		}

		void IBaseIterator<LineItem>.next() {
			next();
		}

		bool IInputIterator<LineItem>.equal_to(IInputIterator<LineItem> _Right) {
			return equal_to(_Right);
		}

		ref LineItem IInputIterator<LineItem>.get_cref() {
			return ref Node.Item;
		}

		ref LineItem IOutputIterator<LineItem>.get_ref() {
			return ref Node.Item;
		}

		void IBidirectionalIterator<LineItem>.prev() {
			prev();
		}
	}
} /* namespace cliext */
