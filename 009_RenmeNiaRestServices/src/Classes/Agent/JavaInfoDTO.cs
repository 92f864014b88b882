/*
 * Holds the vendor and version strings of a Java runtime.
 */
namespace RenmeNia.RestServices.Classes.Agent {

    public class JavaInfoDTO {

        public string vendor { get; set; }
        public string version { get; set; }

    }
}
