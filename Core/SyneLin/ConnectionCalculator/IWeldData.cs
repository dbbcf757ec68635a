namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// A weld's data in the analysis model. Its members come with the parts that build the analysis
    /// model (003).
    /// </summary>
    public interface IWeldData
    {
        /// <summary>The weld metal's ultimate strength (Pa).</summary>
        double Fuw { get; }

        SyneLin.Connections.Model.IOpenWeld Weld { get; }
    }
}
