using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext {
namespace impl {
internal class FeaturePropertyListBase
	: FeatureNodeList, ICollection<PELRAVEL.FeatureProperties>, IEnumerable<PELRAVEL.FeatureProperties> {
	public FeaturePropertyListBase(FeaturePropertyListBase other)
		: base(other) {
	}
	public FeaturePropertyListBase()
		: base() {
	}
	int ICollection<PELRAVEL.FeatureProperties>.Count {
		get {
			return size;
		}
	}
	bool ICollection<PELRAVEL.FeatureProperties>.IsReadOnly {
		get {
			return false;
		}
	}
	void ICollection<PELRAVEL.FeatureProperties>.CopyTo(PELRAVEL.FeatureProperties[] array, int arrayIndex) {
		int index;
		// Walks backward from the head sentinel, filling the array from its last slot down, so the
		// first node lands at arrayIndex. No bounds check is made; the array must hold size slots
		// from arrayIndex.
		FeatureNode node = head;
		index = size - 1;
		if (0 <= index) {
			do {
				node = node.PreviousNode();
				array[index + arrayIndex] = node.payload;
			} while (0 <= --index);
		}
	}
	IEnumerator<PELRAVEL.FeatureProperties> IEnumerable<PELRAVEL.FeatureProperties>.GetEnumerator() {
		return (new ListEnumerator<PELRAVEL.FeatureProperties>(head.next));
	}
	void ICollection<PELRAVEL.FeatureProperties>.Add(PELRAVEL.FeatureProperties item) {
		// Inserting before the sentinel appends to the tail.
		InsertNode(head, 1, item);
	}
	void ICollection<PELRAVEL.FeatureProperties>.Clear() {
		clear();
	}
	bool ICollection<PELRAVEL.FeatureProperties>.Contains(PELRAVEL.FeatureProperties item) {
		// The list is circular around the head sentinel, so the scan ends on returning to it; an
		// empty list never enters the loop.
		FeatureNode node;   FeatureNode head = this.head;
		for (node = head.next; node != head; node = node.NextNode())
			if (item.Equals(node.payload))
				return (true);
		return (false);
		}
	/// <summary>
	/// Only the first payload that item.Equals matches is unlinked; later duplicates stay.
	/// </summary>
	bool ICollection<PELRAVEL.FeatureProperties>.Remove(PELRAVEL.FeatureProperties item) {
		FeatureNode node;   FeatureNode head = this.head;
		for (node = head.next; node != head; node = node.NextNode())
			if (item.Equals(node.payload))
				{
				EraseNode(node);
				return (true);
				}
		return (false);
		}
	};
}
}
