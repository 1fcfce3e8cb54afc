namespace Pritatro.Licensing.Controller
{
    using Common;

    /// <summary>
    /// What an activation view calls back: Submit activates with the values it holds.
    /// </summary>
    public interface ILicensingViewController
    {
        LicenseStatus Submit();
    }
}
