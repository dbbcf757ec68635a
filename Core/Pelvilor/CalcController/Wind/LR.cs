namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Unit signs of the wind drawings' dimensions: metres and degrees.
    /// </summary>
    internal static class LR
    {
        internal const string m = " m";
        internal const string d = "°";
    }
}
