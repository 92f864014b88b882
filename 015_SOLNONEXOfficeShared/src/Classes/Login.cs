/*
 * Holds a user name, role and host display text as three settable strings, all filled in by the
 * constructor.
 */
namespace SOLNONEX.Office.Shared.Classes
{
    public class Login
    {
        public string UserName { get; set; }
        public string Role { get; set; }
        public string HostDisplay { get; set; }

        public Login(string userName, string role, string hostDisplay)
        {
            UserName = userName;
            Role = role;
            HostDisplay = hostDisplay;
        }
    }
}
