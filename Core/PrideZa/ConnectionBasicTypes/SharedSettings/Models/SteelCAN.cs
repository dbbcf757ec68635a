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
            public ChecksSettings Checks { get; set; } = new ChecksSettings();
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
