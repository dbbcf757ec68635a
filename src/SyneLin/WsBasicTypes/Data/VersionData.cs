/*
 * Record marked for both DataContractSerializer and classic binary serialization. Each of its nine
 * properties is a data member, so the date and the three NA-prefixed strings travel too. The
 * constructor does nothing, so the strings start as null and Date starts at DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace SyneLin.WsBasicTypes.Data
{
    [DataContract, Serializable]
    public class VersionData
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public bool Is { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string From { get; set; }

        [DataMember]
        public string Vs { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string NALicenseType { get; set; }

        [DataMember]
        public string NAActivationType { get; set; }

        [DataMember]
        public string NALicenseCode { get; set; }

        public VersionData()
        {
        }
    }
}
