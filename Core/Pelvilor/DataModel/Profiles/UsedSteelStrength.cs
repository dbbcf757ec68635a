namespace Pelvilor.DataModel.Profiles
{
    /// <summary>Catalogue keys of steel grades that the girder design treats apart.</summary>
    public static class UsedSteelStrength
    {
        public const string fy6000 = "fy6000";
    }
}
