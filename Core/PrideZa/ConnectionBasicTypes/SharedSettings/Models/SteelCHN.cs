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
        }

        /// <summary>The anchors' partial factors on steel failure (JGJ 145 Table 4.3.10's lower bounds: 1.4 in tension, 1.25 in shear).</summary>
        public class CodeFactorsSettings
        {
            public double GammaRsN { get; set; } = 1.4;

            public double GammaRsV { get; set; } = 1.25;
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
