/*
 * Checks that the individual EID flow has something to activate with: an EID is required only when
 * the host holds no license file.
 */
namespace Pritatro.Licensing.Model
{
    using Common;
    using System;
    using System.Text;
    
    public class IndividualEIDLicensingFlowModel
    {
        public IHostApplication Host { get; private set; }
        public String ErrorMessage { get; set; }

        public IndividualEIDLicensingFlowModel(IHostApplication host)
        {
            this.Host = host;
        }

        public Boolean IsValid()
        {
            StringBuilder builder = new StringBuilder();
            // Reset on each call, so a later successful validation clears an earlier error.
            ErrorMessage = String.Empty;

            if (!Host.HasLicenseFile && String.IsNullOrEmpty(Host.EID))
                builder.AppendLine("EID could not be empty");
            
            if (builder.Length > 0)
                ErrorMessage = builder.ToString();
            return String.IsNullOrEmpty(ErrorMessage);
        }
    }
}
