namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The steel connection settings under AS 4100, with the code's default values.
    /// </summary>
    public class SteelAUS : Steel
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

            public ConcreteBlockSettings ConcreteBlock { get; set; } = new ConcreteBlockSettings();
        }

        /// <summary>Capacity factors phi (AS 4100 Table 3.4; AS 3600 for the concrete).</summary>
        public class CodeFactorsSettings
        {
            /// <summary>Plies of structural steel in bearing.</summary>
            public double StructuralSteelPlyInBearing { get; set; } = 0.9;

            public double BoltsInTensionAndShear { get; set; } = 0.8;

            /// <summary>The slip of preloaded bolts.</summary>
            public double PreloadedBolts { get; set; } = 0.7;

            /// <summary>Fillet welds of category SP.</summary>
            public double Welds { get; set; } = 0.8;

            public double ConcreteInBearing { get; set; } = 0.6;

            /// <summary>The anchors' concrete failures.</summary>
            public double AnchorsConcreteFailureModes { get; set; } = 0.7;
        }

        public class AnalysisGeneralSettings
        {
            public PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType ConcreteBreakoutResistance { get; set; } = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.Physical;
        }

        public class ConcreteBlockSettings
        {
            public bool CrackedConcrete { get; set; } = true;

            public PrideZa.ConnectionBasicTypes.Data.AnchorTensileCalculationAUS AnchorTensileCalculation { get; set; } = PrideZa.ConnectionBasicTypes.Data.AnchorTensileCalculationAUS.BreakoutAndSteel;
        }

        /// <summary>Detailing limits.</summary>
        public class ChecksSettings
        {
            /// <summary>Bolt spacing as a multiple of the bolt diameter (AS 4100 9.6.1: 2.5 df).</summary>
            public double DistanceBetweenBolts { get; set; } = 2.5;

            /// <summary>Edge distance as a multiple of the bolt diameter (AS 4100 Table 9.6.2, sheared edge: 1.75 df; rolled: 1.5 df).</summary>
            public double DistanceBetweenBoltsAndEdge { get; set; } = 1.5;

            /// <summary>Anchor spacing as a multiple of the anchor diameter.</summary>
            public double AnchorDetailingMinimumPitch { get; set; } = 4;
        }
    }
}
