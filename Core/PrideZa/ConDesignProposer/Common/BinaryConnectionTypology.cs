using SyneLin.Connections;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The typology factory of the connections.
    /// </summary>
    public static class BinaryConnectionTypology
    {
        public static ConTypologyFactory GetInstance() => new ConTypologyFactory();
    }
}
