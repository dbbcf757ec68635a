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
        public SyneLin.Connections.Data.WeldTypeCode WeldType { get; set; }

        [DataMember]
        public double Size { get; set; }

        [DataMember]
        public MaterialMprlData Material { get; set; }

        /// <summary>The weld types the commands name on the property: those of the model's weld (WeldTypeCode).</summary>
        public static class WeldTypeCode
        {
            public const SyneLin.Connections.Data.WeldTypeCode Fillet = SyneLin.Connections.Data.WeldTypeCode.Fillet;

            public const SyneLin.Connections.Data.WeldTypeCode Bevel = SyneLin.Connections.Data.WeldTypeCode.Bevel;

            public const SyneLin.Connections.Data.WeldTypeCode NotSpecified = SyneLin.Connections.Data.WeldTypeCode.NotSpecified;
        }
    }
}
