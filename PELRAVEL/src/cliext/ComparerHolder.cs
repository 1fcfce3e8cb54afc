/*
 * Holds a non-generic IComparer in an internal field set by the constructor.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;

using Microsoft.VisualC.StlClr;

namespace cliext
{
// wrapper class for IComparer
	internal class ComparerHolder
	{
	internal IComparer comparer;
	public ComparerHolder(IComparer _Pred)
		{
			this.comparer = _Pred;
		}
	}; // ComparerHolder
}
