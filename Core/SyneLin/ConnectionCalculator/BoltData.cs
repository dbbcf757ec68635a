namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// A bolt's data in the analysis model. Its members come with the parts that build the analysis
    /// model (003).
    /// </summary>
    public class BoltData
    {
    }
}
