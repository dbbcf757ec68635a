using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract
{
    /// <summary>
    /// How a connection template is applied: whether the template's own materials are kept.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TemplateSetting
    {
        [DataMember]
        public bool UseMatFromOrigin { get; set; }
    }
}
