namespace LicensingExample
{
    using Pritatro.Licensing.Common;
    using Pritatro.Licensing.Controller;
    using Pritatro.Licensing.View;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// The individual EID view: submits each of its entries in turn, as a user would retype
    /// them, and prints each outcome.
    /// </summary>
    public class IndividualView : IIndividualEIDLicensingFlowView
    {
        private readonly Tuple<String, String, String>[] _entries;
        private ILicensingViewController _controller;

        /// <param name="entries">User name, EID and licence file of each attempt.</param>
        public IndividualView(params Tuple<String, String, String>[] entries)
        {
            _entries = entries;
        }

        public String UserName { get; private set; }

        public String EID { get; private set; }

        public String LicenseFile { get; private set; }

        public void SetController(ILicensingViewController controller)
        {
            _controller = controller;
        }

        public LicenseStatus InitActivation()
        {
            // With no entries this Inactivated is returned. Otherwise only the last entry's status
            // is returned, and earlier results are dropped.
            LicenseStatus status = LicenseStatus.Inactivated;
            foreach (Tuple<String, String, String> entry in _entries)
            {
                // These are set before Submit so that each attempt uses this entry's values.
                UserName = entry.Item1;
                EID = entry.Item2;
                LicenseFile = entry.Item3;
                Console.Write("  name '{0}', EID '{1}', licence file '{2}': ", UserName, EID, LicenseFile);
                status = Program.Submit(_controller);
            }
            return status;
        }
    }

    /// <summary>
    /// The common EID view: lists the countries it is given and submits each of its entries.
    /// </summary>
    public class CommonView : ICommomEIDLicensingFlowView
    {
        private readonly Tuple<String, String, String, String>[] _entries;
        private ICommomEIDLicensingViewController _controller;
        private List<RegionInfo> _regions;

        /// <param name="entries">Name, email, confirmation email and country (two-letter name) of
        /// each attempt.</param>
        public CommonView(params Tuple<String, String, String, String>[] entries)
        {
            _entries = entries;
        }

        public String UserName { get; private set; }

        public String Email { get; private set; }

        public String ConfirmationEmail { get; private set; }

        public RegionInfo SelectedRegion { get; private set; }

        public void SetController(ICommomEIDLicensingViewController controller)
        {
            _controller = controller;
        }

        public void BindCountryControl(List<RegionInfo> regionInfos)
        {
            _regions = regionInfos;
            // First and Last throw on an empty list.
            Console.WriteLine("  country list: {0} countries, {1} ... {2}", regionInfos.Count, regionInfos.First().DisplayName, regionInfos.Last().DisplayName);
        }

        public LicenseStatus InitActivation()
        {
            LicenseStatus status = LicenseStatus.Inactivated;
            foreach (Tuple<String, String, String, String> entry in _entries)
            {
                UserName = entry.Item1;
                Email = entry.Item2;
                ConfirmationEmail = entry.Item3;
                // BindCountryControl must run before InitActivation, or _regions is null. The
                // match is exact on the upper-case two-letter name, so an unknown code such as
                // "XX" leaves SelectedRegion null.
                SelectedRegion = _regions.FirstOrDefault(r => r.TwoLetterISORegionName == entry.Item4);
                // A null region prints as an empty country.
                Console.Write("  name '{0}', email '{1}'/'{2}', country '{3}': ", UserName, Email, ConfirmationEmail, SelectedRegion == null ? "" : SelectedRegion.EnglishName);
                status = Program.Submit(_controller);
            }
            return status;
        }
    }
}
