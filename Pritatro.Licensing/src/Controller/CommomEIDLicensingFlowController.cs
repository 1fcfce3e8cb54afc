/*
 * Runs the common EID activation dialog. The constructor builds a model around the host's owner, a
 * CommomEIDLicensingFlow for the same host and a sorted country list. Activate gives the view this
 * controller and the countries, then returns the view's InitActivation result. Submit copies the
 * view's fields into the model and validates them before running the flow's Activate. The other
 * public members forward to the flow.
 */
namespace Pritatro.Licensing.Controller
{
    using Common;
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using View;

    public class CommomEIDLicensingFlowController : ILicensingFlowController, ICommomEIDLicensingViewController
    {
        private const String EN_US_CULTURE = "en-US";
        private CommomEIDLicensingFlowModel _model;
        private ICommomEIDLicensingFlowView _view;

        public CommomEIDLicensingFlowController(ICommomEIDLicensingFlowView view, IHostApplication host)
        {
            _model = new CommomEIDLicensingFlowModel(host.HostAppOwner);
            _view = view;
            LicensingFlow = new CommomEIDLicensingFlow(host);
            LoadRegionInfos();
        }
        
        /// <summary>
        /// Writes into the owner object the model was built with. On failed validation it throws a
        /// plain Exception carrying every collected message, so Submit never reaches the flow with
        /// invalid input.
        /// </summary>
        private void UpdateModelFromView()
        {
            _model.ConfirmationEmail = _view.ConfirmationEmail;
            _model.Owner.Email = _view.Email;
            _model.Owner.Name = _view.UserName;
            _model.Owner.RegionInfo = _view.SelectedRegion;
            if (!_model.IsValid())
                throw new Exception(_model.ErrorMessage);
        }

        private List<RegionInfo> RegionInfos { get; set; }

        private void LoadRegionInfos()
        {
            // Builds one RegionInfo per specific culture from its LCID, without user overrides.
            // RegionInfo equality compares region names, so en-US and es-US both yield US and
            // Distinct keeps one entry. The result is sorted by display name.
            RegionInfos = CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => new RegionInfo(new CultureInfo(c.Name, false).LCID)).Distinct().OrderBy(r => r.DisplayName).ToList();
        }

        public bool IsAuthorized()
        {
            return LicensingFlow.IsAuthorized();
        }

        public bool IsActivated()
        {
            return LicensingFlow.IsActivated();
        }

        public LicenseStatus Activate()
        {
            _view.SetController(this);
            _view.BindCountryControl(RegionInfos);
            return _view.InitActivation();
        }

        public LicenseStatus Submit()
        {
            UpdateModelFromView();
            return LicensingFlow.Activate();
        }

        private CommomEIDLicensingFlow LicensingFlow { get; set; }

        public void Dispose()
        {
            LicensingFlow.Dispose();
        }

        public bool IsEvaluationPeriod(out DateTime expirationDate)
        {
            return LicensingFlow.IsEvaluationPeriod(out expirationDate);
        }

        public void InitialiseEvaluationPeriod()
        {
            LicensingFlow.InitialiseEvaluationPeriod();
        }
    }
}
