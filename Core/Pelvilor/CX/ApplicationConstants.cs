namespace Pelvilor.CX
{
    /// <summary>
    /// Command-line switches of the program (CommandLineArgs.Contains).
    /// </summary>
    public static class ApplicationConstants
    {
        /// <summary>Offers the sandwich-panel stabilities of the purlin screens whatever the country, and keeps them under fire protection.</summary>
        public const string NBCPurlin = "nbcpurlin";
    }
}
