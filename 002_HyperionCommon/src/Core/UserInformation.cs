/*
 * Holds a caller's identity and IP address, and derives a username from the identity; both start
 * empty, with a null identity.
 */
using System.Security.Principal;


namespace Hyperion.Common.Core
{
    public class UserInformation
    {
        public IIdentity Identity { get; set; }
        public string IpAddress { get; set; }


        public UserInformation()
        {
            IpAddress = "";
            Identity = null;
        }


        /// <summary>
        /// Returns Identity.Name when an identity is set and "" otherwise, so a missing identity
        /// gives an empty name rather than an exception.
        /// </summary>
        public string Username
        {
            get 
            {
                if (Identity != null)
                {
                    return Identity.Name;
                }
                else
                {
                    return "";
                }
            }
        }
    }
}
