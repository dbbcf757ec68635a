/*
 * Holds the connector, its grid parts and the pin check result data that pin detailing checks
 * read; all three are set once in the constructor and exposed read-only.
 */
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck.Detailing.Data
{
    public class PinDetailingData : IPinDetailingData
    {
        public PinDetailingData(IConnector connector,
            IList<IOpenConnectorGridPart> connectorGridParts,
            IPinCheckResData pinCheckResData)
        {
            Connector = connector;
            ConnectorGridParts = connectorGridParts;
            PinCheckResData = pinCheckResData;
        }

        public IConnector Connector { get; }

        public IList<IOpenConnectorGridPart> ConnectorGridParts { get; }

        public IPinCheckResData PinCheckResData { get; }
    }
}
