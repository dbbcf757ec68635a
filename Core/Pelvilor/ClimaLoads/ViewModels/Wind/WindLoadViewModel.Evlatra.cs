namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadViewModel
    {
        /// <summary>
        /// Set once the user has picked a wind direction on an Evlatra page.
        /// </summary>
        public bool IsAnyEvlatraPicked { get; set; }
    }
}
