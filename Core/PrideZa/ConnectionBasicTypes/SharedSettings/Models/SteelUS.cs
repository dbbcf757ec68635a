namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The steel connection settings under AISC 360, with the code's default values.
    /// </summary>
    public class SteelUS : Steel
    {
        public CalculationSettings Calculation { get; set; } = new CalculationSettings();

        public class CalculationSettings
        {
            public AnalysisSettings Analysis { get; set; } = new AnalysisSettings();

            public ChecksSettings Checks { get; set; } = new ChecksSettings();
        }

        public class AnalysisSettings
        {
            public CodeFactorsSettings CodeFactors { get; set; } = new CodeFactorsSettings();

            public AnalysisGeneralSettings AnalysisGeneral { get; set; } = new AnalysisGeneralSettings();
        }

        public class AnalysisGeneralSettings
        {
            /// <summary>Whether a weld's base metal is checked at the fusion face too (AISC 360 J2.4).</summary>
            public bool BaseMetalCapacityAtFusionFace { get; set; }
        }

        /// <summary>The resistance factors (LRFD) and safety factors (ASD) of AISC 360 and ACI 318.</summary>
        public class CodeFactorsSettings
        {
            public LrfdFactors LRFD { get; set; } = new LrfdFactors();

            public AsdFactors ASD { get; set; } = new AsdFactors();
        }

        public class LrfdFactors
        {
            /// <summary>Bolts in tension and shear (J3.6: 0.75).</summary>
            public double TensileAndShearStrengthBolts { get; set; } = 0.75;

            /// <summary>Slip-critical joints, standard holes (J3.8: 1.00).</summary>
            public double SlipResistantJoint { get; set; } = 1.0;

            /// <summary>Fillet welds (J2.4: 0.75).</summary>
            public double FilletWelds { get; set; } = 0.75;

            /// <summary>Yielding of the connected material (J4.1: 0.90).</summary>
            public double MaterialResistanceFactor { get; set; } = 0.9;

            /// <summary>Anchors' steel in tension (ACI 318 17.5.3, ductile: 0.75).</summary>
            public double StrengthReductionFactorForAnchorsInTension { get; set; } = 0.75;

            /// <summary>Anchors' steel in shear (ACI 318 17.5.3, ductile: 0.65).</summary>
            public double StrengthReductionFactorForAnchorsInShear { get; set; } = 0.65;
        }

        public class AsdFactors
        {
            /// <summary>Bolts in tension and shear (J3.6: 2.00).</summary>
            public double TensileAndShearStrengthBolts { get; set; } = 2.0;

            /// <summary>Slip-critical joints, standard holes (J3.8: 1.50).</summary>
            public double SlipResistantJoint { get; set; } = 1.5;

            /// <summary>Fillet welds (J2.4: 2.00).</summary>
            public double FilletWelds { get; set; } = 2.0;

            /// <summary>Yielding of the connected material (J4.1: 1.67).</summary>
            public double MaterialSafetyFactor { get; set; } = 1.67;
        }

        /// <summary>Detailing limits.</summary>
        public class ChecksSettings
        {
            /// <summary>Bolt spacing as a multiple of the bolt diameter (AISC 360 J3.3: 2 2/3 d).</summary>
            public double DistanceBetweenBolts { get; set; } = 2.667;

            /// <summary>Anchor spacing as a multiple of the anchor diameter (ACI 318 17.9: 4 d).</summary>
            public double AnchorDetailingMinimumPitch { get; set; } = 4;
        }
    }
}
