using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command's choice of a cross-section of the project, with the filter its list takes.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CssOpCmdProp
    {
        [DataMember]
        public int CssId { get; set; }

        [DataMember]
        public CssOpCmdPropFilter Filter { get; set; }
    }
}
