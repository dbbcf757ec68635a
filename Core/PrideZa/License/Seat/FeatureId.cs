namespace PrideZa.License.Seat
{
    /// <summary>
    /// The licensed features a seat is reserved for: the modules, and the trial, education and
    /// development modes; and the connection modeller's two editions (CM_CSFCO, CM_CSFS), which a seat
    /// holds as the server gives them and no setting asks for.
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
        Trial,
        CM_CSFCO,
        CM_CSFS
    }
}
