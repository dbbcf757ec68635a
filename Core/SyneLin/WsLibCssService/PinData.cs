using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// A library record of a connection's data contract, kept under its id.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PinData : ICloneable
    {
        [DataMember]
        public int Id { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
