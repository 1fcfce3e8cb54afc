/*
 * Adapts a string-keyed ordered tree, inherited from StringPairTree, to the .NET dictionary and
 * collection interfaces. Writes go through Insert, key lookups through FindIterator and count, and
 * in-order walks start at head.Left, step with Successor or PairIterator.Increment, and stop on
 * returning to head. TreePairCollection adds a second ICollection view over the same entries as
 * GenericPair values instead of KeyValuePair. TreePairContainer and OrderedMap add only copy
 * constructors that chain down to the tree's copy constructor, and OrderedMap.Clone uses that
 * chain.
 */
namespace cliext.impl {

using System.Collections.Generic;
using Microsoft.VisualC.StlClr;

// DICTIONARY
internal class TreeDictionary
	: StringPairTree, IDictionary<string, string> {

	public TreeDictionary(TreeDictionary right)
		: base(right) {}

	public TreeDictionary() {}

	public virtual string this[string _Key] {
		get {
			GenericPair<PairNode, bool> result = null;
			this.Insert(ref result, new GenericPair<string, string>(_Key));
			// The key is looked up or inserted through Insert, so reading a missing key adds an entry
			// with a default value instead of throwing.
			return result.first.Item.second;
		}
		// Uses the same insert-or-find step as the getter, so assignment creates a missing key or
		// overwrites the value of an existing one.
		set {
			GenericPair<PairNode, bool> result = null;
			this.Insert(ref result, new GenericPair<string, string>(_Key));
			result.first.Item.second = value;
		}
	}

	int ICollection<KeyValuePair<string, string>>.Count {
		get { return this.size; }
	}

	bool ICollection<KeyValuePair<string, string>>.IsReadOnly {
		get { return false; }
	}

	void ICollection<KeyValuePair<string, string>>.CopyTo(KeyValuePair<string, string>[] array, int arrayIndex) {
		// Walks backward from the head, so the last slot filled is arrayIndex and the first is
		// arrayIndex + size - 1; with size = 3 and arrayIndex = 2, slots 4, 3 and 2 are written in that
		// order.
		PairNode node = head;
		// The array must have room for size entries from arrayIndex on; no bounds check is made here.
		for (int index = this.size - 1; 0 <= index; --index) {
			node = node.Predecessor();
			GenericPair<string, string> pair = node.Item;
			array[index + arrayIndex] = new KeyValuePair<string, string>(pair.first, pair.second);
		}
	}

	IEnumerator<KeyValuePair<string, string>> IEnumerable<KeyValuePair<string, string>>.GetEnumerator() {
		// head.Left is the first node in key order, so enumeration yields entries in ascending key
		// order until it reaches head.
		return new PairEnumerator(head.Left);
	}

	void IDictionary<string, string>.Add(string key, string value) {
		GenericPair<PairNode, bool> result = null;
		// If the key already exists, Insert leaves the existing entry in place and the new value is not
		// stored, so no exception is thrown for a duplicate key.
		this.Insert(ref result, new GenericPair<string, string>(key, value));
	}

	/// <summary>
	/// Behaves like IDictionary.Add: with a duplicate key the stored value is kept and the new one
	/// is dropped.
	/// </summary>
	void ICollection<KeyValuePair<string, string>>.Add(KeyValuePair<string, string> item) {
		GenericPair<PairNode, bool> result = null;
		this.Insert(ref result, new GenericPair<string, string>(item.Key, item.Value));
	}

	void ICollection<KeyValuePair<string, string>>.Clear() {
		clear();
	}

	/// <summary>
	/// Linear scan rather than a tree search, because a match needs both key and value equal, as
	/// judged by GenericPair.Equals.
	/// </summary>
	bool ICollection<KeyValuePair<string, string>>.Contains(KeyValuePair<string, string> item) {
		GenericPair<string, string> pair = new GenericPair<string, string>(item.Key, item.Value);
		for (PairNode node = head.Left; node != head; node = node.Successor()) {
			if (pair.Equals((object)node.Item))
				return true;
		}
		return false;
	}

	/// <summary>
	/// erase returns how many entries it removed, so any nonzero count means the key was present.
	/// </summary>
	bool IDictionary<string, string>.Remove(string key) {
		return erase(key) != 0;
	}

	/// <summary>
	/// Removes only an entry whose key and value both match, and returns right after EraseNode so
	/// the loop never steps from an erased node; a null item.Key throws NullReferenceException.
	/// </summary>
	bool ICollection<KeyValuePair<string, string>>.Remove(KeyValuePair<string, string> item) {
		for (PairNode node = head.Left; node != head; node = node.Successor()) {
			GenericPair<string, string> pair = node.Item;
			if (item.Key.Equals((object)pair.first)
				&& item.Value.Equals((object)pair.second)) {
				this.EraseNode(node);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Builds a new list on each call in ascending key order, so later changes to the map do not
	/// show in a list already returned.
	/// </summary>
	ICollection<string> IDictionary<string, string>.Keys {
		get {
			List<string> keys = new List<string>();
			PairIterator current = this.FirstIterator();
			while (true) {
				PairIterator end = default(PairIterator);
				// The end iterator wraps the head node, which is never a data node.
				end.PairNode = head;
				if (current.IsSameNode(ref end))
					break;
				keys.Add(current.PairNode.Item.first);
				current = PairIterator.Increment(ref current);
			}
			return keys;
		}
	}

	/// <summary>
	/// Walks in the same order as Keys, so the two lists line up by index.
	/// </summary>
	ICollection<string> IDictionary<string, string>.Values {
		get {
			List<string> values = new List<string>();
			PairIterator current = this.FirstIterator();
			while (true) {
				PairIterator end = default(PairIterator);
				end.PairNode = head;
				if (current.IsSameNode(ref end))
					break;
				values.Add(current.PairNode.Item.second);
				current = PairIterator.Increment(ref current);
			}
			return values;
		}
	}

	/// <summary>
	/// count yields the number of entries with this key, so a nonzero result means the key is
	/// present.
	/// </summary>
	bool IDictionary<string, string>.ContainsKey(string key) {
		return count(key) != 0;
	}

	/// <summary>
	/// FindIterator yields the end iterator wrapping head for a missing key; that case is reported
	/// as false with value set to null.
	/// </summary>
	bool IDictionary<string, string>.TryGetValue(string key, out string value) {
		PairIterator found = this.FindIterator(key);
		PairIterator end = default(PairIterator);
		end.PairNode = head;
		if (found.IsSameNode(ref end)) {
			value = null;
			return false;
		}
		value = found.PairNode.Item.second;
		return true;
	}
}

/// <summary>
/// Exposes the same tree entries as GenericPair items, so callers can add, find and remove pairs
/// without converting to KeyValuePair.
/// </summary>
internal class TreePairCollection
	: TreeDictionary, ICollection<GenericPair<string, string>>, IEnumerable<GenericPair<string, string>> {

	public TreePairCollection(TreePairCollection right)
		: base(right) {}

	public TreePairCollection() {}

	int ICollection<GenericPair<string, string>>.Count {
		get { return this.size; }
	}

	bool ICollection<GenericPair<string, string>>.IsReadOnly {
		get { return false; }
	}

	/// <summary>
	/// Fills backward from the head like the KeyValuePair CopyTo, placing the last key at
	/// arrayIndex + size - 1, and stores each node's pair as is.
	/// </summary>
	void ICollection<GenericPair<string, string>>.CopyTo(GenericPair<string, string>[] array, int arrayIndex) {
		PairNode node = head;
		for (int index = this.size - 1; 0 <= index; --index) {
			node = node.Predecessor();
			array[index + arrayIndex] = node.Item;
		}
	}

	IEnumerator<GenericPair<string, string>> IEnumerable<GenericPair<string, string>>.GetEnumerator() {
		return new TreeEnumerator<string, GenericPair<string, string>>(head.Left);
	}

	void ICollection<GenericPair<string, string>>.Add(GenericPair<string, string> item) {
		GenericPair<PairNode, bool> result = null;
		this.Insert(ref result, item);
	}

	void ICollection<GenericPair<string, string>>.Clear() {
		clear();
	}

	bool ICollection<GenericPair<string, string>>.Contains(GenericPair<string, string> item) {
		for (PairNode node = head.Left; node != head; node = node.Successor()) {
			if (item.Equals((object)node.Item))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Same rule as the KeyValuePair Remove: key and value must both match, and only the first
	/// match is erased.
	/// </summary>
	bool ICollection<GenericPair<string, string>>.Remove(GenericPair<string, string> item) {
		for (PairNode node = head.Left; node != head; node = node.Successor()) {
			GenericPair<string, string> pair = node.Item;
			if (item.first.Equals((object)pair.first)
				&& item.second.Equals((object)pair.second)) {
				this.EraseNode(node);
				return true;
			}
		}
		return false;
	}
}

internal class TreePairContainer
	: TreePairCollection {

	public TreePairContainer(TreePairContainer right)
		: base(right) {}

	public TreePairContainer() {}
}

} /* namespace cliext.impl */

namespace cliext {

internal class OrderedMap
	: impl.TreePairContainer {

	public OrderedMap(OrderedMap right)
		: base(right) {}

	public OrderedMap() {}

	/// <summary>
	/// Builds the copy through the OrderedMap copy constructor, which passes down the chain to the
	/// tree's copy constructor.
	/// </summary>
	public override object Clone() {
		return new OrderedMap(this);
	}
}

} /* namespace cliext */
