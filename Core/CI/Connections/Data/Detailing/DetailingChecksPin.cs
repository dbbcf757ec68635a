using SyneLin.Connections.Model;

namespace CI.Connections.Data.Detailing
{
    /// <summary>
    /// The detailing rules a pin breaks.
    /// </summary>
    public class DetailingChecksPin : DetailingChecks
    {
        public DetailingChecksPin(IConnector connector)
        {
            Connector = connector;
        }

        public IConnector Connector { get; }
    }
}
