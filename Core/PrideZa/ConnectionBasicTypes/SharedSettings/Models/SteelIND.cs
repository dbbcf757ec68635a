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
            public ChecksSettings Checks { get; set; } = new ChecksSettings();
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
