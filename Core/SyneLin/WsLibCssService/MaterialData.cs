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

        /// <summary>The library material it is (its name, code and kind).</summary>
        [DataMember]
        public MaterialMprlData IdMprl { get; set; }

        /// <summary>The material's values as its library item writes them.</summary>
        [DataMember]
        public SyneLin.WsLib.LibItemData Data { get; set; }

        /// <summary>True for the material new plates of the connection take.</summary>
        [DataMember]
        public bool IsDefaultPlateMaterial { get; set; }

        public string ReadName() => IdMprl?.Name;

        /// <summary>The material's name in the material library (its own name where it has none there).</summary>
        public string ReadMprlName() => IdMprl?.MprlName ?? IdMprl?.Name;

        public void WriteData(SyneLin.WsLib.LibItemData data) => Data = data;

        /// <summary>A copy whose library identity and values are its own.</summary>
        public object Clone()
        {
            var clone = (MaterialData)MemberwiseClone();
            clone.IdMprl = IdMprl?.Clone();
            clone.Data = Data?.Clone();
            return clone;
        }
    }
}
