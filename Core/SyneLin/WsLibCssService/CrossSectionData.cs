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

        /// <summary>
        /// The section's library item: its type and values, and its short name.
        /// </summary>
        [DataMember]
        public SyneLin.WsLib.WsLibData Data { get; set; }

        /// <summary>
        /// The section's full name.
        /// </summary>
        [DataMember]
        public string FullName { get; set; }

        public string ReadFullName()
        {
            return FullName;
        }

        public string ReadLibDataShortName()
        {
            return Data?.LibData?.ShortName;
        }

        public CrossSectionData Clone()
        {
            return (CrossSectionData)MemberwiseClone();
        }
    }
}
