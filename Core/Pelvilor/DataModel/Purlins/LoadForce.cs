using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// A user point force on a bay: Value goes with TypeOfLoadCase01 and Value2 with
    /// TypeOfLoadCase02, placed DistanceToPrevious after the force before it. Saved with the span
    /// data that lists it.
    /// </summary>
    [DataContract]
    public class LoadForce
    {
        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public int BayIndex { get; set; }

        [DataMember]
        public double DistanceToPrevious { get; set; }

        [DataMember]
        public double Value { get; set; }

        [DataMember]
        public double Value2 { get; set; }

        [DataMember]
        public TypeOfUILoadCase TypeOfLoadCase01 { get; set; }

        [DataMember]
        public TypeOfUILoadCase TypeOfLoadCase02 { get; set; }

        /// <summary>
        /// Where a mezzanine floor beam takes the force's local effect.
        /// </summary>
        [DataMember]
        public MezzanineFloors.LocalEffectPosition LocalEffect { get; set; }

        /// <summary>A force shown apart from the bay's others; the same-span screen's load list then grows taller.</summary>
        [DataMember]
        public bool Separated { get; set; }
    }
}
