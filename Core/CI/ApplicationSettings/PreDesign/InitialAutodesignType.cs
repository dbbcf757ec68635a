namespace CI.ApplicationSettings.PreDesign
{
    /// <summary>
    /// Whether a new connection's parts get their initial design automatically.
    /// </summary>
    public enum InitialAutodesignType
    {
        NoIAD,
        IAD
    }
}
