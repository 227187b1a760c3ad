/*
 * Holds a web API user's account details and role names.
 */
using System.Collections.Generic;

namespace Solvorio.AccessControl
{
    public class WebApiUser
    {
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Title { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public List<string> Roles { get; set; }

        /// <summary>
        /// Roles starts as an empty list, so roles can be added without a null check.
        /// </summary>
        public WebApiUser()
        {
            this.Roles = new List<string>();
        }

        /// <summary>
        /// Password becomes exactly the text of salt, unchanged.
        /// </summary>
        public void GeneratePassword(string salt)
        {
            this.Password = salt.ToString();
        }
    }
}
