namespace Pelvilor.ClimaLoads.Services
{
    /// <summary>
    /// Names of the snow model's properties, as the view model's PropertyChanged hands them to the
    /// snow calculation.
    /// </summary>
    public static class Strings
    {
        public const string SelectedRoofType = nameof(SelectedRoofType);
    }
}
