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
            public ChecksSettings Checks { get; set; } = new ChecksSettings();
        }

        /// <summary>Detailing limits.</summary>
        public class ChecksSettings
        {
            /// <summary>Anchor spacing as a multiple of the anchor diameter.</summary>
            public double DetailingAnchorSpacing { get; set; } = 6;
        }
    }
}
