namespace PrideZa.SharedSettings.Models
{
    /// <summary>
    /// The design codes a new project starts with.
    /// </summary>
    public enum Codes
    {
        EuConcrete,
        EuSteel,
        UsConcrete,
        UsSteel,
        Canada,
        AusConcrete,
        Australia,
        Russia,
        China,
        India,
        HongKong,
        Sia,
        Gfrp
    }
}
