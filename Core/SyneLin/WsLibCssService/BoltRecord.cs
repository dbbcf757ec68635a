using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// The bolt of a stored bolt assembly: its diameter (metres), its library id and name.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BoltRecord
    {
        [DataMember]
        public double Diameter { get; set; }

        [DataMember]
        public Guid Uuid { get; set; }

        /// <summary>Set when the id is the library's own one.</summary>
        [DataMember]
        public bool IsUuidCorrect { get; set; }

        [DataMember]
        public PrefixedName Name { get; set; }
    }
}
