namespace Pelvilor.ClimaLoads
{
    /// <summary>
    /// Texts of the climate-loads module that its reports show.
    /// </summary>
    public static class Res
    {
        /// <summary>
        /// Title of the module's report pages.
        /// </summary>
        public const string PFModule = "Wind load";
    }
}
