namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The steel connection settings under the Hong Kong steel code, with the code's default values.
    /// </summary>
    public class SteelHKG : Steel
    {
        public CalculationSettings Calculation { get; set; } = new CalculationSettings();

        public class CalculationSettings
        {
            public AnalysisSettings Analysis { get; set; } = new AnalysisSettings();

            public ChecksSettings Checks { get; set; } = new ChecksSettings();
        }

        public class AnalysisSettings
        {
            public AnalysisGeneralSettings AnalysisGeneral { get; set; } = new AnalysisGeneralSettings();

            public CodeFactorsSettings CodeFactors { get; set; } = new CodeFactorsSettings();
        }

        /// <summary>The material factors on the steel's yield and ultimate strengths (design strength min(fy / 1.0, fu / 1.2)).</summary>
        public class CodeFactorsSettings
        {
            public double GammaM1 { get; set; } = 1.0;

            public double GammaM2 { get; set; } = 1.2;
        }

        public class AnalysisGeneralSettings
        {
            /// <summary>How fillet welds are checked.</summary>
            public PrideZa.ConnectionBasicTypes.Data.WeldCheckMethodHK FilletWeldCheck { get; set; } = PrideZa.ConnectionBasicTypes.Data.WeldCheckMethodHK.FilletWeldCheck;
        }

        /// <summary>Detailing limits.</summary>
        public class ChecksSettings
        {
            /// <summary>Bolt spacing as a multiple of the bolt diameter (2.5 d).</summary>
            public double DistanceBetweenBolts { get; set; } = 2.5;
        }
    }
}
