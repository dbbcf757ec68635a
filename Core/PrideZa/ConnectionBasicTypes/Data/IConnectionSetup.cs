namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// The setup of a connection's analysis and checks, as the connection item's persistence hands
    /// it to the checks, the analysis and the code setup items: the code's steel setup (its
    /// partial factors, of the code's own setup type) and the values the checks read.
    /// </summary>
    public interface IConnectionSetup
    {
        object SteelSetup { get; }
    }
}
