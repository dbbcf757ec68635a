namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The steel connection settings under EN 1993-1-8, with the code's default values.
    /// </summary>
    public class SteelEN : Steel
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

        /// <summary>Partial safety factors.</summary>
        public class CodeFactorsSettings
        {
            public double GammaM0 { get; set; } = 1.0;

            public double GammaM2 { get; set; } = 1.25;

            public double GammaM3 { get; set; } = 1.25;
        }

        /// <summary>Detailing limits.</summary>
        public class ChecksSettings
        {
            /// <summary>Bolt spacing as a multiple of the hole diameter (EN 1993-1-8 Table 3.3: p >= 2.2 d0).</summary>
            public double DistanceBetweenBolts { get; set; } = 2.2;

            /// <summary>Edge and end distance as a multiple of the hole diameter (Table 3.3: e >= 1.2 d0).</summary>
            public double DistanceBetweenBoltsAndEdge { get; set; } = 1.2;

            /// <summary>Anchor spacing as a multiple of the anchor diameter.</summary>
            public double AnchorDetailingMinimumPitch { get; set; } = 4;
        }
    }
}
