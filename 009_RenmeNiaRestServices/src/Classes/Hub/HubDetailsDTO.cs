/*
 * Describes a hub: id, message, host names, who started it and when, and its port and process id.
 */
namespace RenmeNia.RestServices.Classes.Hub {
    public class HubDetailsDTO {
        public string id { get; set; }
        public string msg { get; set; }
        public string hostName { get; set; }
        public string inoHost { get; set; }
        public string startedBy { get; set; }
        public long startedAt { get; set; }
        public int port { get; set; }
        public int pid { get; set; }
    }
}
