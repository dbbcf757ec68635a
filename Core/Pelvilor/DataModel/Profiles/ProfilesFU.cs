namespace Pelvilor.DataModel.Profiles
{
    /// <summary>
    /// The FU section catalogue (see SpreadsheetProfiles: filled from the profile spreadsheet).
    /// </summary>
    public sealed class ProfilesFU : SpreadsheetProfiles<ProfilesFU>
    {
    }
}
