/*
 * Thin layer over FeaturePropertyListBase that only forwards its empty and copy constructors to
 * the base.
 */
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext {
namespace impl {
internal class FeaturePropertyList
	: FeaturePropertyListBase {
	public FeaturePropertyList(FeaturePropertyList other)
		: base(other) {
	}
	public FeaturePropertyList()
		: base() {
	}
	};
}
}
