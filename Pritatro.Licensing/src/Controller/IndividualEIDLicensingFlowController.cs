/*
 * Runs the individual EID activation dialog against one host object shared by the model, the flow
 * and the info dialog. Submit writes the view's name, EID and license file onto that host,
 * validates them and runs the flow synchronously. It then queues a background task that may show
 * the activation info dialog, and returns the status without waiting for that task.
 */
namespace Pritatro.Licensing.Controller
{
    using Common;
    using Model;
    using System;
    using Util;
    using View;
    using System.Threading.Tasks;

    public class IndividualEIDLicensingFlowController : ILicensingFlowController, ILicensingViewController
    {
        private IIndividualEIDLicensingFlowView _view;
        private ActivationInfoView _infoView;
        private IndividualEIDLicensingFlow LicensingFlow { get; set; }
        private IndividualEIDLicensingFlowModel _model { get; set; }
        
        public IndividualEIDLicensingFlowController(IIndividualEIDLicensingFlowView view, IHostApplication host)
        {
            _view = view;
            _model = new IndividualEIDLicensingFlowModel(host);
            _infoView = new ActivationInfoView(host);
            LicensingFlow = new IndividualEIDLicensingFlow(host);
        }

        private void UpdateModelFromView()
        {
            _model.Host.HostAppOwner.Name = _view.UserName;
            _model.Host.EID = _view.EID;
            _model.Host.LicenseFile = _view.LicenseFile;
            if (!_model.IsValid())
                throw new Exception(_model.ErrorMessage);
        }

        /// <summary>
        /// This controller reports no evaluation period: it always returns false and sets
        /// expirationDate to the current local time.
        /// </summary>
        public bool IsEvaluationPeriod(out DateTime expirationDate)
        {
            expirationDate = DateTime.Now;
            return false;
        }

        public bool IsActivated()
        {
            return LicensingFlow.IsActivated();
        }

        public bool IsAuthorized()
        {
            return LicensingFlow.IsAuthorized();
        }

        public LicenseStatus Activate()
        {
            _view.SetController(this);
            return _view.InitActivation();
        }

        public void Dispose()
        {
            LicensingFlow.Dispose();
        }

        public LicenseStatus Submit()
        {
            // Throws if the model rejects the input, before any activation attempt is made.
            UpdateModelFromView();
            LicenseStatus status = LicensingFlow.Activate();
            
            // The task captures the already computed status. The dialog appears only when that
            // status is Activated and the host has a non-empty EID; IsValid also fills the
            // dialog's labels.
            Task.Factory.StartNew(() =>
                {
                    if (status == LicenseStatus.Activated)
                    {
                        if (_infoView.IsValid())
                        {
                            _infoView.Refresh();
                            _infoView.ShowDialog();
                        }
                    }
                });
            return status;
        }
    }
}
