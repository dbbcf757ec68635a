namespace AnalysisModel
{
    /// <summary>
    /// The analysis model's mesh setup. Its members come with the parts that build the analysis model (003).
    /// </summary>
    public interface IMeshSetup
    {
        /// <summary>The service factor of a friction joint's slip force.</summary>
        double ServiceFactor_Mf { get; }
    }
}
