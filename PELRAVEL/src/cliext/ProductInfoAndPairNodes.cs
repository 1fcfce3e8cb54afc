/*
 * Provides bidirectional iterators, plus the linked nodes they walk, over three element types:
 * LineItem, ProductInfo and string pairs. ProductInfoNode is a doubly linked list node that
 * reaches its container through Parent's Owner. PairNode is a tree node that reaches its container
 * through Head's Owner, and any link to a node with Owner set ends a subtree. Each iterator struct
 * holds one node reference, forwards next and prev to that node's stepping methods, and asks the
 * node for its container so that comparisons across containers are rejected. The const variants
 * hand out read references only and throw from get_ref.
 */
using System;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
	/// <summary>
	/// Read-only cursor over a LineItemNode; stepping relies entirely on that node's Successor and
	/// Predecessor.
	/// </summary>
	internal struct LineItemConstIterator : IBidirectionalIterator<PELRAVEL.LineItem>
	{
		internal cliext.impl.LineItemNode LineItemNode;

		public LineItemConstIterator(cliext.impl.LineItemNode node)
		{
			LineItemNode = node;
		}

		public int get_bias()
		{
			return 0;
		}

		public object get_node()
		{
			return LineItemNode;
		}

		public bool valid()
		{
			return container() != null;
		}

		public object container()
		{
			cliext.impl.LineItemNode node = LineItemNode;
			// A default-constructed iterator holds a null node, so it reports no container and
			// valid() is false.
			return (node == null) ? null : node.container();
		}

		public void next()
		{
			LineItemNode = LineItemNode.Successor();
		}

		/// <summary>
		/// Throws ArgumentException when this iterator has no container or the other belongs to a
		/// different one, so an unattached iterator can never compare equal, not even to itself.
		/// </summary>
		public bool equal_to(IInputIterator<PELRAVEL.LineItem> _Right)
		{
			if (container() != null && container() == _Right.container())
			{
				// These iterators always report bias 0, so in practice equality is node identity.
				return 0 == _Right.get_bias() && (object)LineItemNode == _Right.get_node();
			}
			throw new ArgumentException();
		}

		public ref PELRAVEL.LineItem get_cref()
		{
			return ref LineItemNode.Item;
		}

		public void prev()
		{
			LineItemNode = LineItemNode.Predecessor();
		}

		int IBaseIterator<PELRAVEL.LineItem>.get_bias()
		{
			return 0;
		}

		object IBaseIterator<PELRAVEL.LineItem>.get_node()
		{
			return LineItemNode;
		}

		bool IBaseIterator<PELRAVEL.LineItem>.valid()
		{
			return container() != null;
		}

		object IBaseIterator<PELRAVEL.LineItem>.container()
		{
			return container();
		}

		void IBaseIterator<PELRAVEL.LineItem>.next()
		{
			LineItemNode = LineItemNode.Successor();
		}

		bool IInputIterator<PELRAVEL.LineItem>.equal_to(IInputIterator<PELRAVEL.LineItem> other)
		{
			return equal_to(other);
		}

		ref PELRAVEL.LineItem IInputIterator<PELRAVEL.LineItem>.get_cref()
		{
			return ref LineItemNode.Item;
		}

		/// <summary>
		/// Writable access is refused because this is the const iterator; use get_cref instead.
		/// </summary>
		ref PELRAVEL.LineItem IOutputIterator<PELRAVEL.LineItem>.get_ref()
		{
			throw new InvalidOperationException();
		}

		void IBidirectionalIterator<PELRAVEL.LineItem>.prev()
		{
			LineItemNode = LineItemNode.Predecessor();
		}
	}
}

namespace cliext.impl
{
	/// <summary>
	/// Doubly linked list node; a node counts as the head exactly when Owner is non-null, and
	/// ordinary nodes find their container through Parent.
	/// </summary>
	internal class ProductInfoNode : INode<PELRAVEL.ProductInfo>
	{
		/// <summary>
		/// Set only through the constructor here; a non-null value is what is_head and container()
		/// look for.
		/// </summary>
		public IBidirectionalContainer<PELRAVEL.ProductInfo> Owner;

		public ProductInfoNode Parent;

		public ProductInfoNode NextLink;

		public ProductInfoNode PreviousLink;

		public PELRAVEL.ProductInfo Payload;

		public ProductInfoNode(IBidirectionalContainer<PELRAVEL.ProductInfo> owner)
		{
			this.Owner = owner;
		}

		public IBidirectionalContainer<PELRAVEL.ProductInfo> container()
		{
			ProductInfoNode parent = this.Parent;
			// A node with no Parent is unattached and yields a null container, which makes every
			// iterator on it invalid.
			return (parent == null) ? null : parent.Owner;
		}

		public bool is_head()
		{
			return this.Owner != null;
		}

		/// <summary>
		/// Fails when the node is its own Parent or has no Parent, so stepping forward from that
		/// node or from an unlinked one throws; otherwise NextLink is returned unchecked and may be
		/// the Parent node itself.
		/// </summary>
		public ProductInfoNode NextNode()
		{
			ProductInfoNode parent = this.Parent;
			if (this != parent && parent != null)
			{
				return this.NextLink;
			}
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Unlike NextNode, the node may be its own Parent. The call fails only when PreviousLink
		/// is Parent, which means stepping before the first element, or when there is no Parent.
		/// For example, if a node that is its own Parent has PreviousLink pointing to the last
		/// element, that element is returned.
		/// </summary>
		public ProductInfoNode PreviousNode()
		{
			ProductInfoNode previous;
			ProductInfoNode parent = this.Parent;
			previous = this.PreviousLink;
			if (parent != previous && parent != null)
			{
				return previous;
			}
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Same guard as NextNode, so a node that is its own Parent, or an unlinked node, has no
		/// readable value.
		/// </summary>
		public virtual ref PELRAVEL.ProductInfo Item
		{
			get
			{
				ProductInfoNode parent = this.Parent;
				if (this != parent && parent != null)
				{
					return ref this.Payload;
				}
				throw new InvalidOperationException();
			}
		}

		IBidirectionalContainer<PELRAVEL.ProductInfo> INode<PELRAVEL.ProductInfo>.container()
		{
			return container();
		}

		bool INode<PELRAVEL.ProductInfo>.is_head()
		{
			return this.Owner != null;
		}

		INode<PELRAVEL.ProductInfo> INode<PELRAVEL.ProductInfo>.next_node()
		{
			return this.NextNode();
		}

		INode<PELRAVEL.ProductInfo> INode<PELRAVEL.ProductInfo>.prev_node()
		{
			return this.PreviousNode();
		}

		/// <summary>
		/// The interface accessor goes through Item, so it shares the same guard.
		/// </summary>
		ref PELRAVEL.ProductInfo INode<PELRAVEL.ProductInfo>._Value
		{
			get
			{
				return ref Item;
			}
		}
	}
}

namespace cliext
{
	/// <summary>
	/// Mutable ProductInfo cursor whose get_ref returns a writable reference to the node's payload.
	/// </summary>
	internal struct ProductInfoIterator : IBidirectionalIterator<PELRAVEL.ProductInfo>
	{
		internal cliext.impl.ProductInfoNode ProductInfoNode;

		public ProductInfoIterator(ContainerBidirectionalIterator<PELRAVEL.ProductInfo> iterator)
		{
			// The explicit cast throws InvalidCastException if the container iterator wraps a node
			// of another type.
			ProductInfoNode = (cliext.impl.ProductInfoNode)iterator.get_node();
		}

		public ProductInfoIterator(cliext.impl.ProductInfoNode node)
		{
			ProductInfoNode = node;
		}

		/// <summary>
		/// Wraps the current node in a library container iterator, the reverse of the constructor
		/// above.
		/// </summary>
		public void ToContainerIterator(ref ContainerBidirectionalIterator<PELRAVEL.ProductInfo> target)
		{
			target = new ContainerBidirectionalIterator<PELRAVEL.ProductInfo>(ProductInfoNode);
		}

		public int get_bias()
		{
			return 0;
		}

		public object get_node()
		{
			return ProductInfoNode;
		}

		public bool valid()
		{
			return container() != null;
		}

		public object container()
		{
			cliext.impl.ProductInfoNode node = ProductInfoNode;
			return (node == null) ? null : node.container();
		}

		public void next()
		{
			ProductInfoNode = ProductInfoNode.NextNode();
		}

		public bool equal_to(IInputIterator<PELRAVEL.ProductInfo> _Right)
		{
			if (container() != null && container() == _Right.container())
			{
				return 0 == _Right.get_bias() && (object)ProductInfoNode == _Right.get_node();
			}
			throw new ArgumentException();
		}

		public ref PELRAVEL.ProductInfo get_cref()
		{
			return ref ProductInfoNode.Item;
		}

		public ref PELRAVEL.ProductInfo get_ref()
		{
			return ref ProductInfoNode.Item;
		}

		public void prev()
		{
			ProductInfoNode = ProductInfoNode.PreviousNode();
		}

		/// <summary>
		/// Moves the caller's iterator in place through the ref parameter, then returns a copy of
		/// the moved iterator (pre-decrement semantics).
		/// </summary>
		public static ProductInfoIterator Decrement(ref ProductInfoIterator iterator)
		{
			iterator.ProductInfoNode = iterator.ProductInfoNode.PreviousNode();
			return iterator;
		}

		int IBaseIterator<PELRAVEL.ProductInfo>.get_bias()
		{
			return 0;
		}

		object IBaseIterator<PELRAVEL.ProductInfo>.get_node()
		{
			return ProductInfoNode;
		}

		bool IBaseIterator<PELRAVEL.ProductInfo>.valid()
		{
			return container() != null;
		}

		object IBaseIterator<PELRAVEL.ProductInfo>.container()
		{
			return container();
		}

		void IBaseIterator<PELRAVEL.ProductInfo>.next()
		{
			ProductInfoNode = ProductInfoNode.NextNode();
		}

		bool IInputIterator<PELRAVEL.ProductInfo>.equal_to(IInputIterator<PELRAVEL.ProductInfo> other)
		{
			return equal_to(other);
		}

		ref PELRAVEL.ProductInfo IInputIterator<PELRAVEL.ProductInfo>.get_cref()
		{
			return ref ProductInfoNode.Item;
		}

		ref PELRAVEL.ProductInfo IOutputIterator<PELRAVEL.ProductInfo>.get_ref()
		{
			return ref ProductInfoNode.Item;
		}

		void IBidirectionalIterator<PELRAVEL.ProductInfo>.prev()
		{
			ProductInfoNode = ProductInfoNode.PreviousNode();
		}
	}

	/// <summary>
	/// Read-only counterpart of ProductInfoIterator; it moves the same way but refuses writable
	/// access.
	/// </summary>
	internal struct ProductInfoConstIterator : IBidirectionalIterator<PELRAVEL.ProductInfo>
	{
		internal cliext.impl.ProductInfoNode ProductInfoConstNode;

		public ProductInfoConstIterator(cliext.impl.ProductInfoNode node)
		{
			ProductInfoConstNode = node;
		}

		public int get_bias()
		{
			return 0;
		}

		public object get_node()
		{
			return ProductInfoConstNode;
		}

		public bool valid()
		{
			return container() != null;
		}

		public object container()
		{
			cliext.impl.ProductInfoNode node = ProductInfoConstNode;
			return (node == null) ? null : node.container();
		}

		public void next()
		{
			ProductInfoConstNode = ProductInfoConstNode.NextNode();
		}

		public bool equal_to(IInputIterator<PELRAVEL.ProductInfo> _Right)
		{
			if (container() != null && container() == _Right.container())
			{
				return 0 == _Right.get_bias() && (object)ProductInfoConstNode == _Right.get_node();
			}
			throw new ArgumentException();
		}

		public ref PELRAVEL.ProductInfo get_cref()
		{
			return ref ProductInfoConstNode.Item;
		}

		public void prev()
		{
			ProductInfoConstNode = ProductInfoConstNode.PreviousNode();
		}

		int IBaseIterator<PELRAVEL.ProductInfo>.get_bias()
		{
			return 0;
		}

		object IBaseIterator<PELRAVEL.ProductInfo>.get_node()
		{
			return ProductInfoConstNode;
		}

		bool IBaseIterator<PELRAVEL.ProductInfo>.valid()
		{
			return container() != null;
		}

		object IBaseIterator<PELRAVEL.ProductInfo>.container()
		{
			return container();
		}

		void IBaseIterator<PELRAVEL.ProductInfo>.next()
		{
			ProductInfoConstNode = ProductInfoConstNode.NextNode();
		}

		bool IInputIterator<PELRAVEL.ProductInfo>.equal_to(IInputIterator<PELRAVEL.ProductInfo> other)
		{
			return equal_to(other);
		}

		ref PELRAVEL.ProductInfo IInputIterator<PELRAVEL.ProductInfo>.get_cref()
		{
			return ref ProductInfoConstNode.Item;
		}

		ref PELRAVEL.ProductInfo IOutputIterator<PELRAVEL.ProductInfo>.get_ref()
		{
			// Const iterator: writes are not allowed.
			throw new InvalidOperationException();
		}

		void IBidirectionalIterator<PELRAVEL.ProductInfo>.prev()
		{
			ProductInfoConstNode = ProductInfoConstNode.PreviousNode();
		}
	}
}

namespace cliext.impl
{
	/// <summary>
	/// Tree node with Left, Parent and Right links. Head points to the node carrying Owner, and a
	/// child link to any node with Owner set marks the edge of a subtree.
	/// </summary>
	internal class PairNode : INode<GenericPair<string, string>>
	{
		public IBidirectionalContainer<GenericPair<string, string>> Owner;

		public PairNode Head;

		public PairNode Left;

		public PairNode Parent;

		public PairNode Right;

		public GenericPair<string, string> Value;

		public sbyte Color;

		public PairNode(PairNode left, PairNode parent, PairNode right, PairNode head, GenericPair<string, string> value, sbyte color)
		{
			// A node built this way has no Owner, so it is never a head and always counts as an
			// element node.
			this.Owner = null;
			this.Head = head;
			this.Left = left;
			this.Parent = parent;
			this.Right = right;
			this.Value = value;
			this.Color = color;
		}

		/// <summary>
		/// Every link stays null, so container() returns null and Successor and Item throw until
		/// Head is assigned.
		/// </summary>
		public PairNode()
		{
		}

		public IBidirectionalContainer<GenericPair<string, string>> container()
		{
			PairNode head = this.Head;
			return (head == null) ? null : head.Owner;
		}

		public bool is_head()
		{
			return this.Owner != null;
		}

		/// <summary>
		/// Walks right until the next Right link reaches a node with Owner set; a null Right link
		/// on the way throws NullReferenceException.
		/// </summary>
		public PairNode Maximum()
		{
			PairNode node = this;
			while (node.Right.Owner == null)
			{
				node = node.Right;
			}
			return node;
		}

		public PairNode Minimum()
		{
			PairNode node = this;
			while (node.Left.Owner == null)
			{
				node = node.Left;
			}
			return node;
		}

		/// <summary>
		/// In-order next node. If the right child is a real node, the result is the leftmost node
		/// of that subtree. Otherwise the walk climbs while the current node is its parent's right
		/// child. Example with root b and children a and c: from a, the Right link reaches the
		/// Owner node, so the climb starts; a is b's Left, so the loop stops at once and b is
		/// returned.
		/// </summary>
		public PairNode Successor()
		{
			PairNode parent, node, right;
			PairNode head = this.Head;
			if (this != head && head != null)
			{
				right = this.Right;
				if (right.Owner == null)
				{
					return right.Minimum();
				}
				node = this;
				while (true)
				{
					parent = node.Parent;
					// The climb also stops when it reaches the Owner node, which is then returned
					// as the end position.
					if (parent.Owner != null || node != parent.Right)
					{
						break;
					}
					node = parent;
				}
				return parent;
			}
			throw new InvalidOperationException();
		}

		/// <summary>
		/// In-order previous node. It fails only when Head is null, and unlike Successor it also
		/// accepts the Owner node itself.
		/// </summary>
		public PairNode Predecessor()
		{
			if (this.Head == null)
			{
				throw new InvalidOperationException();
			}
			// From the Owner node, its Right link is returned without further checks.
			if (this.Owner != null)
			{
				return this.Right;
			}
			PairNode parent, node;
			PairNode left = this.Left;
			if (left.Owner == null)
			{
				return left.Maximum();
			}
			node = this;
			while (true)
			{
				parent = node.Parent;
				if (parent.Owner != null || node != parent.Left)
				{
					break;
				}
				node = parent;
			}
			// Climbing up to the Owner node means this was the leftmost element, so stepping
			// before it throws.
			if (parent.Owner != null)
			{
				throw new InvalidOperationException();
			}
			return parent;
		}

		/// <summary>
		/// Only element nodes expose a value; the Head node itself, or a node with no Head, throws.
		/// </summary>
		public virtual ref GenericPair<string, string> Item
		{
			get
			{
				PairNode head = this.Head;
				if (this != head && head != null)
				{
					return ref this.Value;
				}
				throw new InvalidOperationException();
			}
		}

		IBidirectionalContainer<GenericPair<string, string>> INode<GenericPair<string, string>>.container()
		{
			return container();
		}

		bool INode<GenericPair<string, string>>.is_head()
		{
			return this.Owner != null;
		}

		INode<GenericPair<string, string>> INode<GenericPair<string, string>>.next_node()
		{
			return this.Successor();
		}

		INode<GenericPair<string, string>> INode<GenericPair<string, string>>.prev_node()
		{
			return this.Predecessor();
		}

		ref GenericPair<string, string> INode<GenericPair<string, string>>._Value
		{
			get
			{
				return ref Item;
			}
		}
	}

	/// <summary>
	/// Adapts the tree enumerator over GenericPair to the standard KeyValuePair enumerator
	/// interface.
	/// </summary>
	internal class PairEnumerator : TreeEnumerator<string, GenericPair<string, string>>, System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, string>>
	{
		public PairEnumerator(INode<GenericPair<string, string>> first) : base(first)
		{
		}

		private void ReleaseResources()
		{
		}

		public new virtual System.Collections.Generic.KeyValuePair<string, string> Current
		{
			get
			{
				GenericPair<string, string> current = base.Current;
				// Builds a new KeyValuePair from first and second on each read, so changes to it
				// never reach the stored pair.
				System.Collections.Generic.KeyValuePair<string, string> result = new System.Collections.Generic.KeyValuePair<string, string>(current.first, current.second);
				return result;
			}
			set
			{
				// The enumerated value cannot be assigned through the enumerator.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// base.Dispose(true) sits in a finally block, so the base cleanup still runs if
		/// ReleaseResources throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.ReleaseResources();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}

namespace cliext
{
	/// <summary>
	/// Mutable cursor over a PairNode tree: next follows Successor, prev follows Predecessor, and
	/// get_ref returns a writable reference to the stored pair.
	/// </summary>
	internal struct PairIterator : IBidirectionalIterator<GenericPair<string, string>>
	{
		internal cliext.impl.PairNode PairNode;

		public PairIterator(ContainerBidirectionalIterator<GenericPair<string, string>> iterator)
		{
			// Throws InvalidCastException if the wrapped node is not a PairNode.
			PairNode = (cliext.impl.PairNode)iterator.get_node();
		}

		public PairIterator(cliext.impl.PairNode node)
		{
			PairNode = node;
		}

		public void ToContainerIterator(ref ContainerBidirectionalIterator<GenericPair<string, string>> target)
		{
			target = new ContainerBidirectionalIterator<GenericPair<string, string>>(PairNode);
		}

		public int get_bias()
		{
			return 0;
		}

		public object get_node()
		{
			return PairNode;
		}

		public bool valid()
		{
			return container() != null;
		}

		public object container()
		{
			cliext.impl.PairNode node = PairNode;
			return (node == null) ? null : node.container();
		}

		public void next()
		{
			PairNode = PairNode.Successor();
		}

		/// <summary>
		/// Compares node identity directly without a bias check, but still throws ArgumentException
		/// when the containers differ or are null.
		/// </summary>
		public bool IsSameNode(ref PairIterator other)
		{
			if (container() != null && container() == other.container())
			{
				return PairNode == other.PairNode;
			}
			throw new ArgumentException();
		}

		public bool equal_to(IInputIterator<GenericPair<string, string>> _Right)
		{
			if (container() != null && container() == _Right.container())
			{
				return 0 == _Right.get_bias() && (object)PairNode == _Right.get_node();
			}
			throw new ArgumentException();
		}

		public ref GenericPair<string, string> get_cref()
		{
			return ref PairNode.Item;
		}

		public ref GenericPair<string, string> get_ref()
		{
			return ref PairNode.Item;
		}

		public void prev()
		{
			PairNode = PairNode.Predecessor();
		}

		/// <summary>
		/// Writable reference to the pair under the iterator; it throws like Item on the Owner
		/// node.
		/// </summary>
		public static ref GenericPair<string, string> DereferenceRef(ref PairIterator iterator)
		{
			return ref iterator.PairNode.Item;
		}

		/// <summary>
		/// Advances the caller's iterator in place, then returns a copy of its new position.
		/// </summary>
		public static PairIterator Increment(ref PairIterator iterator)
		{
			iterator.PairNode = iterator.PairNode.Successor();
			return iterator;
		}

		public bool Equal(ref PairIterator other)
		{
			return this.IsSameNode(ref other);
		}

		/// <summary>
		/// Because IsSameNode throws for iterators of different containers, NotEqual throws too
		/// rather than returning true.
		/// </summary>
		public bool NotEqual(ref PairIterator other)
		{
			return this.IsSameNode(ref other) == false;
		}

		int IBaseIterator<GenericPair<string, string>>.get_bias()
		{
			return 0;
		}

		object IBaseIterator<GenericPair<string, string>>.get_node()
		{
			return PairNode;
		}

		bool IBaseIterator<GenericPair<string, string>>.valid()
		{
			return container() != null;
		}

		object IBaseIterator<GenericPair<string, string>>.container()
		{
			return container();
		}

		void IBaseIterator<GenericPair<string, string>>.next()
		{
			PairNode = PairNode.Successor();
		}

		bool IInputIterator<GenericPair<string, string>>.equal_to(IInputIterator<GenericPair<string, string>> other)
		{
			return equal_to(other);
		}

		ref GenericPair<string, string> IInputIterator<GenericPair<string, string>>.get_cref()
		{
			return ref PairNode.Item;
		}

		ref GenericPair<string, string> IOutputIterator<GenericPair<string, string>>.get_ref()
		{
			return ref PairNode.Item;
		}

		void IBidirectionalIterator<GenericPair<string, string>>.prev()
		{
			PairNode = PairNode.Predecessor();
		}
	}

	/// <summary>
	/// Read-only pair cursor that steps the tree exactly like PairIterator.
	/// </summary>
	internal struct PairConstIterator : IBidirectionalIterator<GenericPair<string, string>>
	{
		internal cliext.impl.PairNode PairConstNode;

		public PairConstIterator(cliext.impl.PairNode node)
		{
			PairConstNode = node;
		}

		public int get_bias()
		{
			return 0;
		}

		public object get_node()
		{
			return PairConstNode;
		}

		public bool valid()
		{
			return container() != null;
		}

		public object container()
		{
			cliext.impl.PairNode node = PairConstNode;
			return (node == null) ? null : node.container();
		}

		public void next()
		{
			PairConstNode = PairConstNode.Successor();
		}

		public bool equal_to(IInputIterator<GenericPair<string, string>> _Right)
		{
			if (container() != null && container() == _Right.container())
			{
				return 0 == _Right.get_bias() && (object)PairConstNode == _Right.get_node();
			}
			throw new ArgumentException();
		}

		public ref GenericPair<string, string> get_cref()
		{
			return ref PairConstNode.Item;
		}

		public void prev()
		{
			PairConstNode = PairConstNode.Predecessor();
		}

		int IBaseIterator<GenericPair<string, string>>.get_bias()
		{
			return 0;
		}

		object IBaseIterator<GenericPair<string, string>>.get_node()
		{
			return PairConstNode;
		}

		bool IBaseIterator<GenericPair<string, string>>.valid()
		{
			return container() != null;
		}

		object IBaseIterator<GenericPair<string, string>>.container()
		{
			return container();
		}

		void IBaseIterator<GenericPair<string, string>>.next()
		{
			PairConstNode = PairConstNode.Successor();
		}

		bool IInputIterator<GenericPair<string, string>>.equal_to(IInputIterator<GenericPair<string, string>> other)
		{
			return equal_to(other);
		}

		ref GenericPair<string, string> IInputIterator<GenericPair<string, string>>.get_cref()
		{
			return ref PairConstNode.Item;
		}

		ref GenericPair<string, string> IOutputIterator<GenericPair<string, string>>.get_ref()
		{
			// Const iterator: writes are not allowed.
			throw new InvalidOperationException();
		}

		void IBidirectionalIterator<GenericPair<string, string>>.prev()
		{
			PairConstNode = PairConstNode.Predecessor();
		}
	}
}
