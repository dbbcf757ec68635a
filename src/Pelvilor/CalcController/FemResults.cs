/*
 * Holds deformation and force results keyed by int, both serialized as data members.
 */
namespace Pelvilor.CalcController
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

	[DataContract]
    [KnownType(typeof(FemCombiResults))]
    public class FemResults : IFemResults
    {
        [DataMember]
        public IDictionary<int, IFemCombiResults> Deformations { get; set; }
        [DataMember]
        public IDictionary<int, IFemCombiResults> Forces { get; set; }
    }
}
