namespace PrideZa.SharedSettings.Models
{
    /// <summary>
    /// How the colour palette of the reinforcement results runs: in steps or smoothly.
    /// </summary>
    public enum PaletteReinforcementType
    {
        Discrete,
        Continuous
    }
}
