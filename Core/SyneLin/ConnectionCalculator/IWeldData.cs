namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// A weld's data in the analysis model: the ultimate strength it is designed with.
    /// </summary>
    public interface IWeldData
    {
        double Fuw { get; }
    }
}
