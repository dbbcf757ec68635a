namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The steel connection settings under AISC 360, with the code's default values.
    /// </summary>
    public class SteelUS : Steel
    {
        public CalculationSettings Calculation { get; set; } = new CalculationSettings();

        public class CalculationSettings
        {
            public ChecksSettings Checks { get; set; } = new ChecksSettings();
        }

        /// <summary>Detailing limits.</summary>
        public class ChecksSettings
        {
            /// <summary>Bolt spacing as a multiple of the bolt diameter (AISC 360 J3.3: 2 2/3 d).</summary>
            public double DistanceBetweenBolts { get; set; } = 2.667;

            /// <summary>Anchor spacing as a multiple of the anchor diameter (ACI 318 17.9: 4 d).</summary>
            public double AnchorDetailingMinimumPitch { get; set; } = 4;
        }
    }
}
