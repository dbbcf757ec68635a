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

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
