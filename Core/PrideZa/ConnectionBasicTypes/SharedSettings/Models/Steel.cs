using PrideZa.SharedSettings;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// The steel connection settings every code shares; each code's settings (SteelEN, SteelAUS, ...)
    /// add their own calculation settings.
    /// </summary>
    public abstract class Steel : IRoot
    {
        public CalculationCommon CalculationCommon { get; set; } = new CalculationCommon();

        public Design Design { get; set; } = new Design();
    }
}
