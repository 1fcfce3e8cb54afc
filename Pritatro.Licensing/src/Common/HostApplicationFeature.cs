/*
 * Holds the state of one licensed feature of a host application. A new instance reports Status
 * Expired until something assigns another value.
 */
namespace Pritatro.Licensing.Common
{
    using System;

    public class HostApplicationFeature
    {
        public HostApplicationFeature()
        {
            this.Status = LicenseStatus.Expired;
        }
        public String Name {get;set;}

        public Int32 Count { get; set; }

        public String Version { get; set; }

        public Int32 ActionsDone { get; set; }

        public Int32 ActionsRemaining { get; set; }

        public DateTime? ExpirationDate { get; set; }

        public LicenseStatus Status { get; set; }
    }
}
