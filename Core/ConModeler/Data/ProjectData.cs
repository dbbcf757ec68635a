using System;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;

namespace ConModeler.Data
{
    /// <summary>
    /// The connection modeller project's settings: the design code its connections are checked by.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ProjectData
    {
        [DataMember]
        public CodeType CountryCode { get; set; }
    }
}
