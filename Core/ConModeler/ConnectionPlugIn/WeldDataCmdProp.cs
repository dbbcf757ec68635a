using System;
using System.Runtime.Serialization;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command's weld: its type, size and material (none: the design code's default).
    /// </summary>
    [Serializable]
    [DataContract]
    public class WeldDataCmdProp
    {
        [DataMember]
        public WeldTypeCode WeldType { get; set; }

        [DataMember]
        public double Size { get; set; }

        [DataMember]
        public MaterialMprlData Material { get; set; }
    }
}
