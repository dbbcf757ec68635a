using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// A library record of a connection's data contract, kept under its id.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MaterialData : ICloneable
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>The material's identity in the material library.</summary>
        [DataMember]
        public SyneLin.WsLib.MaterialMprlData IdMprl { get; set; }

        /// <summary>The material's name (its library identity's name).</summary>
        public string ReadName() => IdMprl?.Name;

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
