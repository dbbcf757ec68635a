namespace AnalysisModel
{
    /// <summary>
    /// A bush (spring) element's property in the analysis model. Its members come with the parts that
    /// build the analysis model (003).
    /// </summary>
    public interface IPBush20
    {
    }
}
