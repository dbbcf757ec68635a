/*
 * Data contract carrying a service id, an expiration time, an integer credit and a description;
 * all four properties are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
    [DataContract]
    public class ServiceValidationResult
    {
        [DataMember]
        public int ServiceId { get; set; }
        
        [DataMember]
        public DateTime Expiration { get; set; }
        
        [DataMember]
        public int Credit { get; set; }

        [DataMember]
        public string ServiceDescription { get; set; }
    }
}
