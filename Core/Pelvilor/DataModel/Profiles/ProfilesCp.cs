namespace Pelvilor.DataModel.Profiles
{
    /// <summary>
    /// The Cp section catalogue (see SpreadsheetProfiles: filled from the profile spreadsheet).
    /// </summary>
    public sealed class ProfilesCp : SpreadsheetProfiles<ProfilesCp>
    {
    }
}
