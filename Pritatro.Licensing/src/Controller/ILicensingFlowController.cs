namespace Pritatro.Licensing.Controller
{
    using Common;
    using System;

    /// <summary>
    /// What the host application asks of a licensing flow.
    /// </summary>
    public interface ILicensingFlowController : IDisposable
    {
        Boolean IsActivated();

        Boolean IsAuthorized();

        Boolean IsEvaluationPeriod(out DateTime expirationDate);

        /// <summary>
        /// Starts the activation view and returns its outcome.
        /// </summary>
        LicenseStatus Activate();
    }
}
