namespace Pritatro.Licensing.Common
{
    using System;
    using System.Globalization;

    /// <summary>
    /// The person the host application is licensed to.
    /// </summary>
    public class HostApplicationOwner
    {
        public String Name { get; set; }

        public String Email { get; set; }

        public RegionInfo RegionInfo { get; set; }
    }
}
