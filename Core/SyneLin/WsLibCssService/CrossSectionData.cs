using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// A cross-section record of a connection's data contract, kept under its id.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CrossSectionData
    {
        [DataMember]
        public int Id { get; set; }

        public CrossSectionData Clone()
        {
            return (CrossSectionData)MemberwiseClone();
        }
    }
}
