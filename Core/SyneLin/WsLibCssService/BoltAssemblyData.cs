using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// A library record of a connection's data contract, kept under its id.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BoltAssemblyData : ICloneable
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>The assembly's name in the library.</summary>
        [DataMember]
        public string Data1 { get; set; }

        /// <summary>The assembly's bolt.</summary>
        [DataMember]
        public BoltRecord Data2 { get; set; }

        /// <summary>The grip (the thickness the bolt clamps), in metres; null when the record gives none.</summary>
        [DataMember]
        public double? Data3 { get; set; }

        /// <summary>The library assembly it is.</summary>
        [DataMember]
        public FastenerMprlData MprlId { get; set; }

        /// <summary>The type of its library item.</summary>
        [DataMember]
        public Guid TypeId { get; set; }

        /// <summary>The values of its library item.</summary>
        [DataMember]
        public SyneLin.WsLib.LibItemData LibData { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
