namespace Pritatro.Licensing.Controller
{
    /// <summary>
    /// The common EID view's controller.
    /// </summary>
    public interface ICommomEIDLicensingViewController : ILicensingViewController
    {
    }
}
