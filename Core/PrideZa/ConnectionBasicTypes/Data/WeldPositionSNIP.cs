namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// Welding position of a weld under the Russian code.
    /// </summary>
    public enum WeldPositionSNIP
    {
        Flat,
        Horizontal,
        Vertical,
        Overhead
    }
}
