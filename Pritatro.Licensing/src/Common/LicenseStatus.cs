namespace Pritatro.Licensing.Common
{
    /// <summary>
    /// Outcome of an activation and state of a licensed feature.
    /// </summary>
    public enum LicenseStatus
    {
        Activated,
        Inactivated,
        Expired
    }
}
