/*
 * Pairs a file name with its configuration text, both marked as DataContract members.
 */
using System.Runtime.Serialization;

namespace RenmeNia.RestServices.Classes.RestApi
{
    [DataContract]
    public class RestApiConfigurationDTO {
        [DataMember]
        public string filename { get; set; }
        [DataMember]
        public string configData { get; set; }
    }
}
