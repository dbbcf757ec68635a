namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Zone names and captions that the wind drawings write.
    /// </summary>
    internal static class L
    {
        internal const string E = "E", F = "F", G = "G", H = "H", I = "I", J = "J";
        internal const string LstWindZones = "e = ";
        internal const string Zonation = "Zonation";
    }
}
