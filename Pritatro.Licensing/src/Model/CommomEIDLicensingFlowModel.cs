/*
 * Validates the owner's name, email, confirmation email and region for the common EID flow. It
 * adds one line per failed rule to ErrorMessage instead of stopping at the first failure.
 */
namespace Pritatro.Licensing.Model
{
    using Common;
    using System;
    using System.Text;
    using System.Text.RegularExpressions;

    public class CommomEIDLicensingFlowModel
    {
        public HostApplicationOwner Owner { get; private set; }

        public String ConfirmationEmail { get; set; }

        public String ErrorMessage { get; set; }
        
        public CommomEIDLicensingFlowModel(HostApplicationOwner owner) 
        {
            this.Owner = owner;
        }

        public Boolean IsValid()
        {
            StringBuilder builder = new StringBuilder();
            ErrorMessage = String.Empty;

            if (String.IsNullOrEmpty(Owner.Name))
                builder.AppendLine("Name could not be empty");
            // An empty email fails both this rule and the format rule below, so it adds two lines.
            if (String.IsNullOrEmpty(Owner.Email) || String.IsNullOrEmpty(ConfirmationEmail))
                builder.AppendLine("Email or confirmation email could not be empty");
            if (!IsValidEmail(Owner.Email) || !IsValidEmail(ConfirmationEmail))
                builder.AppendLine("Email or confirmation email are not well formed");
            if (Owner.RegionInfo == null)
                builder.AppendLine("Country field could not be empty");

            if (builder.Length > 0)
                ErrorMessage = builder.ToString();

            return String.IsNullOrEmpty(ErrorMessage);
        }

        private bool IsValidEmail(String emailString)
        {
            return Regex.IsMatch(emailString,
                @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
                RegexOptions.IgnoreCase);
        }
    }
}
