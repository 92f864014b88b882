/*
 * A name and value string pair. IsReference makes DataContractSerializer write a shared instance
 * once and refer to it afterwards.
 */
namespace RenmeNia.RestServices.JSON
{
    using System.Runtime.Serialization;

    [DataContract(IsReference = true)]
    [KnownType(typeof(Event))]
    public class Data
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Value { get; set; }

        public Data()
        {
        }
    }
}
