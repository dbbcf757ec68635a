namespace Pelvilor.DataModel.Profiles
{
    /// <summary>
    /// The F section catalogue (see SpreadsheetProfiles: filled from the profile spreadsheet).
    /// </summary>
    public sealed class ProfilesF : SpreadsheetProfiles<ProfilesF>
    {
    }
}
