namespace GALVENO.Results
{
    /// <summary>
    /// Which extremes of results a graph labels.
    /// </summary>
    public enum ResultsExtreme
    {
        Global,
        Local
    }
}
