using System.Runtime.Serialization;

namespace Pelvilor.DataModel.MezzanineFloors
{
    /// <summary>
    /// A user distributed load on a floor beam: it starts Dx1 after the end of the load before it
    /// and runs for Dx2, with a permanent, a supplementary and an imposed value. Saved with the
    /// mezzanine floor data that lists it.
    /// </summary>
    [DataContract]
    public class DistributedForce
    {
        [DataMember]
        public double Dx1 { get; set; }

        [DataMember]
        public double Dx2 { get; set; }

        [DataMember]
        public double ValuePermanent { get; set; }

        [DataMember]
        public double ValueSupplementary { get; set; }

        [DataMember]
        public double ValueImposed { get; set; }
    }
}
