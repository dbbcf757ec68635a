namespace AnalysisModel
{
    /// <summary>
    /// The analysis model's mesh setup. Its members come with the parts that build the analysis model (003).
    /// </summary>
    public interface IMeshSetup
    {
    }
}
