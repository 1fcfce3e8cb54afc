/*
 * Clone returns a new CloneableProductInfoList, made by passing this list to the copy constructor,
 * which hands it up the base constructor chain.
 */
namespace cliext
{
    internal class CloneableProductInfoList : cliext.impl.ProductInfoListDerived
    {
        public CloneableProductInfoList(CloneableProductInfoList x) : base(x)
        {
        }

        public CloneableProductInfoList()
        {
        }

        public override object Clone()
        {
            return new CloneableProductInfoList(this);
        }
    }
}
