using SyneLin.Connections.Model;

namespace CI.Connections.Data.Detailing
{
    /// <summary>
    /// The detailing rules a bolt breaks.
    /// </summary>
    public class DetailingChecksBolt : DetailingChecks
    {
        public DetailingChecksBolt(IConnector connector)
        {
            Connector = connector;
        }

        public IConnector Connector { get; }
    }
}
