using System;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;

namespace ConModeler.Data
{
    /// <summary>
    /// The connection modeller project's settings: its name, description, author, date and number, and
    /// the design code its connections are checked by.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ProjectData
    {
        [DataMember]
        public CodeType CountryCode { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Number { get; set; }
    }
}
