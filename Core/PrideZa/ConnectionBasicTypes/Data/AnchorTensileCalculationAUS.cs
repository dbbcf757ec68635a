namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// Which tensile capacity of an anchor the Australian code takes.
    /// </summary>
    public enum AnchorTensileCalculationAUS
    {
        BreakoutAndSteel,
        Compression
    }
}
