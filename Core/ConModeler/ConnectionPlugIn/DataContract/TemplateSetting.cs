using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract
{
    /// <summary>
    /// How a connection template is applied: whether the template's own materials are kept, else
    /// the plate and weld materials ("#id" of a connection's material, or a library name) and the
    /// cross-sections (ids of the connection's sections) its operations take.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TemplateSetting
    {
        [DataMember]
        public bool UseMatFromOrigin { get; set; }

        [DataMember]
        public string PlateMaterial { get; set; }

        [DataMember]
        public string WeldMaterial { get; set; }

        /// <summary>The cross-section of the cleats the template adds.</summary>
        [DataMember]
        public int DefaultCleatCrossSectionID { get; set; }

        /// <summary>The cross-section of the stiffening members the template adds.</summary>
        [DataMember]
        public int DefaultStiffMemberCrossSectionID { get; set; }
    }
}
