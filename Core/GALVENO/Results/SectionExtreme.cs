namespace GALVENO.Results
{
    /// <summary>
    /// Which section extremes of results a graph labels.
    /// </summary>
    public enum SectionExtreme
    {
        Global,
        Local
    }
}
