/*
 * Holds one model entry of an agent's details: name, UUID, version, description, icon name and
 * flags barring user or guest login.
 */
namespace RenmeNia.RestServices.Classes.Agent {
    public class ADModelDTO {
        public string name{ get; set; }
        public string UUID{ get; set; }
        public ModelVersionDTO version{ get; set; }
        public string description{ get; set; }
        public string iconName{ get; set; }
        public bool noUserLoginAllowed{ get; set; }
        public bool noGuestLoginAllowed{ get; set; }
    }
}
