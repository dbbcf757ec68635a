using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// Calculation settings of the eaves beam, saved with EavesData (the options dialog edits them).
    /// </summary>
    [DataContract]
    public class EavesCalculationSettings
    {
        /// <summary>
        /// Each read builds a new instance, so callers can change the result without affecting
        /// later defaults. The limits and factors are those of the side-rail settings.
        /// </summary>
        public static EavesCalculationSettings Default => new EavesCalculationSettings
        {
            StiffForDefl = StiffnessesType.Full,
            SlendernessLimLower = new[] { 1, 24.28, 27.5 },
            SlendernessLimUpper = 60,
            AlphaZg = 1,
            CheckedConditions = CheckedCond.C1 | CheckedCond.C2 | CheckedCond.C3
        };

        [DataMember]
        public bool Distorsion { get; set; }

        [DataMember]
        public StiffnessesType StiffForDefl { get; set; }

        [DataMember]
        public bool SimpleButtBeam { get; set; }

        /// <summary>
        /// Lower slenderness limits (span / depth); the eaves beam reads the first.
        /// </summary>
        [DataMember]
        public double[] SlendernessLimLower { get; set; }

        [DataMember]
        public double SlendernessLimUpper { get; set; }

        /// <summary>
        /// User Mcr coefficients; all three zero means the check's own.
        /// </summary>
        [DataMember]
        public double C1i { get; set; }

        [DataMember]
        public double C2i { get; set; }

        [DataMember]
        public double C3i { get; set; }

        [DataMember]
        public double AlphaZg { get; set; }

        [DataMember]
        public CheckedCond CheckedConditions { get; set; }
    }
}
