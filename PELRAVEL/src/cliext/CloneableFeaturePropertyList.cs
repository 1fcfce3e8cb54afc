/*
 * Makes the feature property list cloneable through its copy constructor.
 */
using System;
using Microsoft.VisualC.StlClr;
using Microsoft.VisualC.StlClr.Generic;

namespace cliext {
internal class CloneableFeaturePropertyList
	:	impl.FeaturePropertyList {
	public CloneableFeaturePropertyList(CloneableFeaturePropertyList x)
		: base(x) {
	}

	public CloneableFeaturePropertyList()
		: base() {
	}

	public override Object Clone() {
		// The new instance receives this list, which is passed up the base constructor chain.
		return (new CloneableFeaturePropertyList(this));
		}
	};
}
