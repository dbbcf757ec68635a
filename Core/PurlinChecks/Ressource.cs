namespace PurlinChecks
{
    /// <summary>
    /// The strings of PurlinChecks that its files read by name.
    /// </summary>
    internal static class Ressource
    {
        /// <summary>
        /// The label of a combination type's results for a load situation: {0} the upper-cased
        /// type, {1} the situation.
        /// </summary>
        internal const string FemResultsFileTemplate = "{0}_{1}";
    }
}
