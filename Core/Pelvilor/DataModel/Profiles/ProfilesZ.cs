namespace Pelvilor.DataModel.Profiles
{
    /// <summary>
    /// The section table of this catalogue starts empty, with the
    /// steel's E and, for the Brazilian grades, their yield strength, and is filled from the
    /// profile spreadsheet by ProfilesHelper.InitializeProfiles.
    /// </summary>
    public sealed partial class ProfilesZ
    {
        protected override void Initialize() => E = 2.1E+11;
        protected override void InitializeBrS300() { E = 2.1E+11; Fy = 3.0E+08; }
        protected override void InitializeBrS350() { E = 2.1E+11; Fy = 3.5E+08; }
        protected override void InitializeBrS400() { E = 2.1E+11; Fy = 4.0E+08; }
        protected override void InitializeBrS450() { E = 2.1E+11; Fy = 4.5E+08; }
    }
}
