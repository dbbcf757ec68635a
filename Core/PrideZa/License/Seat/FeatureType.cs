namespace PrideZa.License.Seat
{
    /// <summary>
    /// A feature is a module of the program, or a mode the licence runs in (trial, education, ...).
    /// </summary>
    public enum FeatureType
    {
        Module,
        Mode
    }
}
