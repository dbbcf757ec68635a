namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Names of the profile whose weight the universal FEM results fall back to when the
    /// calculated profile has none: the builder's fallback section.
    /// </summary>
    internal static class Strings
    {
        internal const string UniversalModelWrongProfileFex = "C120X45X2";
        internal const string UniversalModelWrongProfileWeight = "C120X45X2";
    }
}
