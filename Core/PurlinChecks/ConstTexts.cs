namespace PurlinChecks
{
    /// <summary>
    /// Names of the user combination templates: the folder beside the local application data
    /// folder, and the parts of the file name (prefix, limit state, extension).
    /// </summary>
    internal static class ConstTexts
    {
        internal const string IDEA = "ZalveVan";

        internal const string BRARINIX_TO_FORMSOLVER = "Combinations";

        internal const string USER_ULS = "ULS";

        internal const string USER_SLS = "SLS";

        internal const string TEMPLATE = ".xml";
    }
}
