namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The steel connection settings under IS 800, with the code's default values.
    /// </summary>
    public class SteelIND : Steel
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

        /// <summary>Partial safety factors (IS 800 Table 5; IS 456 for the concrete).</summary>
        public class CodeFactorsSettings
        {
            public double GammaM0 { get; set; } = 1.10;

            public double GammaMb { get; set; } = 1.25;

            public double GammaMf { get; set; } = 1.25;

            /// <summary>Welds made in the shop.</summary>
            public double GammaMw { get; set; } = 1.25;

            public double GammaC { get; set; } = 1.5;

            public double GammaInst { get; set; } = 1.0;
        }

        public class AnalysisGeneralSettings
        {
            public PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType ConcreteBreakoutResistance { get; set; } = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.Physical;

            /// <summary>The rule the concrete under a base plate is checked by.</summary>
            public PrideZa.ConnectionBasicTypes.Data.CrtCompCheckIS ConcreteInCompressionCheck { get; set; } = PrideZa.ConnectionBasicTypes.Data.CrtCompCheckIS.IS800;
        }

        public class ConcreteBlockSettings
        {
            public bool IsCrackedConcrete { get; set; } = true;
        }

        /// <summary>Detailing limits.</summary>
        public class ChecksSettings
        {
            /// <summary>Bolt spacing as a multiple of the bolt diameter (IS 800 10.2.2: 2.5 d).</summary>
            public double DistanceBetweenBolts { get; set; } = 2.5;

            /// <summary>Edge distance as a multiple of the hole diameter (IS 800 10.2.4.2: 1.5 d0 for a machine-flame cut edge).</summary>
            public double DistanceBetweenBoltsAndEdge { get; set; } = 1.5;

            /// <summary>Largest grip length as a multiple of the bolt diameter (IS 800 10.3.3.2: 8 d).</summary>
            public double BoltMaximumGripLength { get; set; } = 8;
        }
    }
}
