namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The steel connection settings under CSA S16, with the code's default values.
    /// </summary>
    public class SteelCAN : Steel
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
            /// <summary>Whether a weld's base metal is checked at the fusion face too (CSA S16 13.13.2.2).</summary>
            public bool BaseMetalCapacityAtFusionFace { get; set; } = true;
        }

        /// <summary>The resistance factors of CSA S16 13.1.</summary>
        public class CodeFactorsSettings
        {
            public double BoltsPhib { get; set; } = 0.8;

            public double StructuralSteelPhi { get; set; } = 0.9;

            public double WeldPhiw { get; set; } = 0.67;
        }

        /// <summary>Detailing limits.</summary>
        public class ChecksSettings
        {
            /// <summary>Bolt spacing as a multiple of the bolt diameter (CSA S16 22.3.1: 2.7 d).</summary>
            public double DistanceBetweenBolts { get; set; } = 2.7;

            /// <summary>Anchor spacing as a multiple of the anchor diameter.</summary>
            public double AnchorDetailingMinimumPitch { get; set; } = 4;
        }
    }
}
