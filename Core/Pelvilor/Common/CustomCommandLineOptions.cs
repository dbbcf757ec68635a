namespace Pelvilor.Common
{
    /// <summary>
    /// Command-line options the shell checks with CommandLineArgs.Contains.
    /// </summary>
    public static class CustomCommandLineOptions
    {
        /// <summary>
        /// Starts the program as the calculator of the talvedex systems (the same option the
        /// settings and the module view models check by its text).
        /// </summary>
        public const string TalveDexCalculatorArg = "talvedex";
    }
}
