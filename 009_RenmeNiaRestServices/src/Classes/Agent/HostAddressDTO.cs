/*
 * Holds a host name, port and IP address in camelCase JSON properties. Each is mirrored by a
 * read-only PascalCase getter that JsonIgnore keeps out of serialized output.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {

    public class HostAddressDTO {

        public string hostName { get; set; }
        public int port { get; set; }
        public string ipAddress { get; set; }

        [JsonIgnore]
        public string HostName {
            get {
                return hostName;
            }
        }

        [JsonIgnore]
        public int Port {
            get {
                return port;
            }
        }

        [JsonIgnore]
        public string IpAddress { get {
                return ipAddress;
            } }
    }
}
