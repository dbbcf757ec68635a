namespace Pelvilor.Purlins.Settings
{
    /// <summary>
    /// Names of the stored application settings that the purlin screens read.
    /// </summary>
    public static class Set
    {
        public const string CountryCode = nameof(Pelvilor.Common.IApplicationSettings.CountryCode);
    }
}
