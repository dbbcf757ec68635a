namespace Pelvilor.DataModel.Profiles
{
    /// <summary>
    /// The E section catalogue (see SpreadsheetProfiles: filled from the profile spreadsheet).
    /// </summary>
    public sealed class ProfilesE : SpreadsheetProfiles<ProfilesE>
    {
    }
}
