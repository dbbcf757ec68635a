namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// Welding process of a weld under the Russian code.
    /// </summary>
    public enum WeldingTypeSNIP
    {
        NotFriction,
        Manual,
        Automatic
    }
}
