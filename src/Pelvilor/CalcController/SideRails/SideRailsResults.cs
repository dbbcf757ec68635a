using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Pelvilor.CalcController.SideRails
{
    /// <summary>
    /// Only members marked DataMember are serialized; a new property without it is lost on a round
    /// trip.
    /// </summary>
    [DataContract]
    public class SideRailsResults : ICheckResults
    {
        /// <summary>
        /// Initialized here for new instances, but the DataContract serializer does not run
        /// initializers, so it can be null after deserialization.
        /// </summary>
        [DataMember]
        public List<SideRailResult> Data { get; set; } = new List<SideRailResult>();

        /// <summary>
        /// Reference height for side rails - reference for extenders height
        /// </summary>
        [DataMember]
        public double RefProfileHeight { get; set; }
        /// <summary>
        /// Profile system the profile was created in
        /// </summary>
        [DataMember]
        public TalvedexSystem System { get; set;  }
        /// <summary>
        /// CountryCode the profile was created in
        /// </summary>
        [DataMember]
        public CountryCode CountryCode { get; set; }
    }
}
