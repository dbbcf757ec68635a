using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// The extreme section forces of a beam's members by member id: ultimate combinations,
    /// characteristic (rare) combinations, and the two wind situations.
    /// </summary>
    [DataContract]
    public class ExtremesWallForces
    {
        [DataMember]
        public Dictionary<int, ExtremesSection3DForces> SectionForcesCombinations { get; set; }

        [DataMember]
        public Dictionary<int, ExtremesSection3DForces> RareSectionForcesCombinations { get; set; }

        [DataMember]
        public Dictionary<int, ExtremesSection3DForces> SectionForcesCombinationsFW1 { get; set; }

        [DataMember]
        public Dictionary<int, ExtremesSection3DForces> SectionForcesCombinationsFW2 { get; set; }

        /// <summary>
        /// The ClimaLoad export's rows for down-load and uplift, and the same under fire (FR).
        /// </summary>
        [DataMember]
        public List<WallSectionForces> DownLoadForces { get; set; } = new List<WallSectionForces>();

        [DataMember]
        public List<WallSectionForces> UpliftForces { get; set; } = new List<WallSectionForces>();

        [DataMember]
        public List<WallSectionForces> DownLoadForcesFR { get; set; } = new List<WallSectionForces>();

        [DataMember]
        public List<WallSectionForces> UpliftForcesFR { get; set; } = new List<WallSectionForces>();

        /// <summary>
        /// A new record with every dictionary empty, ready to collect the combinations.
        /// </summary>
        public static ExtremesWallForces GetExtremeWallForces()
        {
            return new ExtremesWallForces
            {
                SectionForcesCombinations = new Dictionary<int, ExtremesSection3DForces>(),
                RareSectionForcesCombinations = new Dictionary<int, ExtremesSection3DForces>(),
                SectionForcesCombinationsFW1 = new Dictionary<int, ExtremesSection3DForces>(),
                SectionForcesCombinationsFW2 = new Dictionary<int, ExtremesSection3DForces>(),
            };
        }
    }
}
