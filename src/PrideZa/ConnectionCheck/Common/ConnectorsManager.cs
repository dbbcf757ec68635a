/*
 * Finds the connectors whose bolt force has zero or negative tension, matching each force to a
 * connector by unique id. Build it with the connector list, then call SetForces before
 * GetConnectorsInCompression, which reads both.
 */
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.Common
{
    public class ConnectorsManager
    {
        private IList<IConnector> connectors;
        private BoltInternalForces boltInternalForces { get; set; }

        public ConnectorsManager()
        {
        }

        public ConnectorsManager(IList<IConnector> connectors)
        {
            this.connectors = connectors;
        }

        public void SetForces(BoltInternalForces boltInternalForces)
        {
            this.boltInternalForces = boltInternalForces;
        }

        public IList<IConnector> GetConnectorsInCompression()
        {
            var connectors = new List<IConnector>();

            foreach (var boltForce in boltInternalForces.BoltsForces)
            {
                if (boltForce.Value.GetTensionForce() <= 0)
                {
                    // A force whose key matches no connector adds null here. RemoveAll below
                    // strips those entries, so the result holds only connectors that were found.
                    connectors.Add(this.connectors.FirstOrDefault(c => c.UniqueId == boltForce.Key));
                }
            }

            connectors.RemoveAll(s => s == null);
            return connectors;
        }
    }
}
