namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Fill colours of the canopy's zones.
    /// </summary>
    internal static class ColorZones
    {
        internal const string A = "#FFB0B7C6", A_0 = "#FFD6DAE2", A_1 = "#FF8F99AD", A_2 = "#FFC3C9D4", A_3 = "#FF6F7B94";
    }
}
