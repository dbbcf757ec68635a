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

            public AnalysisGeneralSettings AnalysisGeneral { get; set; } = new AnalysisGeneralSettings();

            public ConcreteBlockSettings ConcreteBlock { get; set; } = new ConcreteBlockSettings();
        }

        public class AnalysisGeneralSettings
        {
            /// <summary>Whether the anchors' concrete failures (cone, edge, pry-out) are checked.</summary>
            public PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType ConcreteBreakoutResistance { get; set; } = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.Physical;
        }

        /// <summary>The concrete under base plates (EN 1992-4, EN 1993-1-8 6.2.5).</summary>
        public class ConcreteBlockSettings
        {
            public bool CrackedConcrete { get; set; } = true;

            /// <summary>The joint coefficient beta_j of the grout (EN 1993-1-8 6.2.5 (7)).</summary>
            public double Betaj { get; set; } = 2.0 / 3.0;
        }

        /// <summary>Partial safety factors.</summary>
        public class CodeFactorsSettings
        {
            public double GammaM0 { get; set; } = 1.0;

            public double GammaM2 { get; set; } = 1.25;

            public double GammaM3 { get; set; } = 1.25;

            /// <summary>The concrete's partial factor (EN 1992-1-1 2.4.2.4).</summary>
            public double GammaC { get; set; } = 1.5;

            /// <summary>The factor for the installation safety of anchors (EN 1992-4 4.4.2.1).</summary>
            public double GammaInst { get; set; } = 1.0;

            /// <summary>The long-term factor on the concrete's compressive strength (EN 1992-1-1 3.1.6).</summary>
            public double AlphaCC { get; set; } = 1.0;

            /// <summary>The partial factor of a joint's resistance to horizontal tying (EN 1993-1-8 2.2 (2), structural integrity).</summary>
            public double GammaMu { get; set; } = 1.1;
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

            /// <summary>The factor on the tension resistance of anchors with cut threads (EN 1993-1-8 3.6.1 (3): 0.85).</summary>
            public double DecreasingNRdsOfAnchorsCutThread { get; set; } = 0.85;
        }
    }
}
