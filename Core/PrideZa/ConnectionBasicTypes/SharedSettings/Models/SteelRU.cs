namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The steel connection settings under SP 16.13330, with the code's default values.
    /// </summary>
    public class SteelRU : Steel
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

        public class CodeFactorsSettings
        {
            /// <summary>gamma_c, the service factor of the joint.</summary>
            public double ServiceFactorGammaC { get; set; } = 1.0;

            /// <summary>The concrete's factor in tension for anchors (0: the code's 1.5); the anchors' installation factors below likewise (0: the code's).</summary>
            public double FactorForConcreteGammaBt { get; set; }

            public double FactorForAnchorInstalationGammaNc { get; set; }

            public double FactorForAnchorInstalationGammaNp { get; set; }

            public double FactorForAnchorInstalationGammaVc { get; set; }

            public double FactorForAnchorInstalationGammaVcp { get; set; }
        }

        public class AnalysisGeneralSettings
        {
            /// <summary>The anchors' load factor k0 (0: the default 1.05).</summary>
            public double FactorForAnchorLoadingType { get; set; }

            /// <summary>gamma_b of friction joints (0: by the number of bolts).</summary>
            public double FrictionJointServiceFactor { get; set; }

            public PrideZa.ConnectionBasicTypes.Data.PreloadedBoltsLoadTypeSNIP PreloadedBoltsLoadType { get; set; } = PrideZa.ConnectionBasicTypes.Data.PreloadedBoltsLoadTypeSNIP.Static;
        }

        public class ConcreteBlockSettings
        {
            public bool CrackedConcrete { get; set; } = true;

            /// <summary>The pry-out factor k (0: the default 2).</summary>
            public double FactorForConcretePryoutFailure { get; set; }
        }

        /// <summary>Detailing limits.</summary>
        public class ChecksSettings
        {
            /// <summary>Anchor spacing as a multiple of the anchor diameter.</summary>
            public double DetailingAnchorSpacing { get; set; } = 6;
        }
    }
}
