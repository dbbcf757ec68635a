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
        /// <summary>The divisions of the section's depth that a version-1 record searches its critical z in (chosen here: no file gives it).</summary>
        public const int DefaultZCrSearchResolution = 100;

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>The divisions of the section's depth the critical z is searched in; 0 in a record of version 0, which kept none.</summary>
        [DataMember]
        public int ZCrSearchResolution { get; set; } = DefaultZCrSearchResolution;

        /// <summary>
        /// Gives a record that kept no search resolution the default one.
        /// </summary>
        public void FixZCrSearchResolution()
        {
            if (ZCrSearchResolution <= 0)
            {
                ZCrSearchResolution = DefaultZCrSearchResolution;
            }
        }

        public CrossSectionData Clone()
        {
            return (CrossSectionData)MemberwiseClone();
        }
    }
}
