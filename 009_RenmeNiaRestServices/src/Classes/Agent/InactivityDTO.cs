/*
 * Groups a flag for logging out users with two integer time limits, one for users and one for the
 * repository.
 */
namespace RenmeNia.RestServices.Classes.Agent {

    public class InactivityDTO {

        public bool logoutUsers { get; set; }
        public int timeLimitUsers { get; set; }
        public int timeLimitRepository { get; set; }
    }
}
