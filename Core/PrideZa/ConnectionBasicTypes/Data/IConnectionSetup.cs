namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// The setup of a connection's analysis and checks by its code.
    /// </summary>
    public interface IConnectionSetup
    {
    }
}
