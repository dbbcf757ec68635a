using SyneLin.Connections.Model;

namespace CI.Connections.Data.Detailing
{
    /// <summary>
    /// The detailing rules an anchor breaks.
    /// </summary>
    public class DetailingChecksAnchor : DetailingChecks
    {
        public DetailingChecksAnchor(IConnector connector)
        {
            Connector = connector;
        }

        public IConnector Connector { get; }
    }
}
