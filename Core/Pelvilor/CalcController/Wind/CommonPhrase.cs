namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Converter parameter of the legends' values (the one the shared legend passes).
    /// </summary>
    internal static class CommonPhrase
    {
        internal const string Valid1 = "c";
    }
}
