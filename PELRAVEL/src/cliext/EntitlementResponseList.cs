/*
 * Cloneable list of entitlement responses: Clone passes this instance to the copy constructor,
 * which hands it up the chain of base constructors.
 */
namespace cliext {
    internal class EntitlementResponseList: impl.EntitlementResponseCollectionCore
    {
        public EntitlementResponseList(EntitlementResponseList x): base(x)
        {
        }

        public EntitlementResponseList()
        {
        }

        public override object Clone()
        {
            return (new EntitlementResponseList(this));
        }
    };
}
