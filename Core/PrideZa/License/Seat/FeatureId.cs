namespace PrideZa.License.Seat
{
    /// <summary>
    /// The licensed features a seat is reserved for: the modules, and the trial, education and
    /// development modes.
    /// </summary>
    public enum FeatureId
    {
        CEx,
        CEn,
        PEx,
        PEn,
        SEx,
        SEn,
        Deve,
        Edu,
        Trial
    }
}
