namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The steel connection settings under GB 50017, with the code's default values.
    /// </summary>
    public class SteelCHN : Steel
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

        /// <summary>The anchors' partial factors (JGJ 145 Table 4.3.10): on steel failure the lower bounds
        /// 1.4 in tension and 1.25 in shear; on concrete failure 2.15 (cone), 1.8 (edge, pry-out).</summary>
        public class CodeFactorsSettings
        {
            public double GammaRsN { get; set; } = 1.4;

            public double GammaRsV { get; set; } = 1.25;

            public double GammaRcN { get; set; } = 2.15;

            public double GammaRcV { get; set; } = 1.8;

            public double GammaRcp { get; set; } = 1.8;
        }

        public class AnalysisGeneralSettings
        {
            public PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType ConcreteBreakoutResistance { get; set; } = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.Physical;
        }

        public class ConcreteBlockSettings
        {
            public bool IsCrackedConcrete { get; set; } = true;
        }

        /// <summary>Detailing limits.</summary>
        public class ChecksSettings
        {
            /// <summary>Bolt spacing as a multiple of the hole diameter (GB 50017 Table 11.5.2: 3 d0).</summary>
            public double DistanceBetweenBolts { get; set; } = 3;

            /// <summary>End distance along the force as a multiple of the hole diameter (Table 11.5.2: 2 d0).</summary>
            public double BoltToEdgeDistanceParallelToLoad { get; set; } = 2;

            /// <summary>Edge distance across the force of a bearing bolt as a multiple of the hole diameter (Table 11.5.2: 1.5 d0).</summary>
            public double BoltToEdgeDistancePerpendicularToLoadBearing { get; set; } = 1.5;

            /// <summary>Edge distance across the force of a preloaded bolt as a multiple of the hole diameter (Table 11.5.2: 1.5 d0).</summary>
            public double BoltToEdgeDistancePerpendicularToLoadPreloaded { get; set; } = 1.5;
        }
    }
}
