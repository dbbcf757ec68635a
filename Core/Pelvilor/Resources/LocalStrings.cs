namespace Pelvilor.Resources
{
    /// <summary>
    /// Fixed strings that are not translated, such as command-line switches.
    /// </summary>
    public static class LocalStrings
    {
        /// <summary>
        /// Switch that shows the optimization buttons of the same span tab.
        /// </summary>
        public const string c_buttonStartOptimization = "startoptimization";
    }
}
