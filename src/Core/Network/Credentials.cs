using System.Net;

namespace AldaVio.Core.Network {
    public sealed class Credentials : NetworkCredential {
        public Credentials(string userName, string password) : base(userName, password) {
            int i;
            if ((i = userName.IndexOf('\\')) != -1) {
                Domain = userName.Substring(0, i);
                UserName = userName.Substring(i + 1);
            }
        }

        public Credentials(string domain, string userName, string password) : base(userName, password, domain) {
        }

        public override string ToString() {
            // The output includes the password in plain text.
            return string.Format("user={0};password={1}", FullUserName, Password);
        }

        public string FullUserName {
            get {
                if (string.IsNullOrEmpty(Domain) == true) {
                    return UserName;
                }
                return string.Format(@"{0}\{1}", Domain, UserName);
            }
        }
    }
}
