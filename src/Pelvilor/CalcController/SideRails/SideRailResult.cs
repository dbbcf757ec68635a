using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using System;
using System.Runtime.Serialization;

namespace Pelvilor.CalcController.SideRails
{
    /// <summary>
    /// The KnownType list names the concrete ISameSpanResults types the serializer can write and
    /// read through Results; a result of any other type fails serialization.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SameSpanResultsHebSelsalix))]
    [KnownType(typeof(SameSpanResultsExtended))]
    [KnownType(typeof(SameSpanResultsSleevedButt))]
    public class SideRailResult
    {
        /// <summary>
        /// Declared as an interface, so it deserializes only into one of the known types above.
        /// </summary>
        [DataMember]
        public ISameSpanResults Results { get; set; }

        /// <summary>
        /// For continious solution only - number of beams which will be "hopped over" - for jointFactors input (together with joint position)
        /// </summary>
        [DataMember]
        public Int32 BeamsInGroup { get; set; }
        /// <summary>
        /// Optimal success result selected using jointFactors for lap and bolt check (not for internal results)
        /// </summary>
        [DataMember]
        public int SelectedResultIndex { get; set; }
        /// <summary>
        /// Optimalised result selected for jointFactors
        /// </summary>
        [DataMember]
        public int SelectedProfileResults { get; set; }

    }
}
