using System;
using System.Diagnostics.CodeAnalysis;

using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext
{
	namespace impl
	{
// wrapper class for binary predicate
	internal class DelegateComparer
	{
	internal BinaryDelegate<string,string,bool> Predicate;
	internal bool IsReversed;

	public DelegateComparer(BinaryDelegate<string, string, bool> predicate)
		{
		// intialize wrapped delegate
			this.Predicate = predicate;
			this.IsReversed = false;
		}

	/// <summary>
	/// With no delegate supplied, the default predicate is StringOrder.Less over the two strings.
	/// </summary>
	public DelegateComparer()
			{
			this.Predicate = new BinaryDelegate<string, string, bool>(StringOrder.Less);
			this.IsReversed = false;
			}

	public BinaryDelegate<string, string, bool> GetPredicate()
		{	// return wrapped delegate
		return (this.Predicate);
		}

	/// <summary>
	/// Adapts the string predicate to pairs so that containers of key/value pairs are ordered by
	/// key.
	/// </summary>
	public BinaryDelegate<GenericPair<string, string>, GenericPair<string, string>, bool> GetPairPredicate()
		{	// return wrapped delegate
		return (new BinaryDelegate<GenericPair<string, string>
		, GenericPair<string, string>, bool>(this.Compare));
		}

	public static string GetFirst(ref GenericPair<string, string> pair)
		{
		return (pair.first);
		}

	public static void DoNothing(ref GenericPair<string, string> pair)
		{
		}

	/// <summary>
	/// Only the first members of the pairs are compared, so two pairs with the same key and
	/// different values count as equivalent.
	/// </summary>
	internal bool Compare(GenericPair<string, string> left, GenericPair<string, string> right)
		{	// call wrapped delegate for key
		return (this.Predicate(left.first, right.first));
		}
	}; //DelegateComparer
	}
}
