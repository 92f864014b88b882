/*
 * A named, timestamped event with an origin and a list of Data pairs. IsReference preserves shared
 * instances by reference when DataContractSerializer writes it.
 */
namespace RenmeNia.RestServices.JSON
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(IsReference = true)]
    [KnownType(typeof(Data))]
    public class Event
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public DateTime When { get; set; }
        [DataMember]
        public string Origin { get; set; }
        [DataMember]
        public List<Data> Data { get; set; }

        public Event()
        {
        }
    }
}
