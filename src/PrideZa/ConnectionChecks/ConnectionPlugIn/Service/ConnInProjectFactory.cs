/*
 * Builds a connection object for one entry of a loaded project. It looks up the connection by id,
 * creates its item from the data contract, and passes that item to ConnectionInProject with the
 * MPRL manager.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.MPRL;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
    public class ConnInProjectFactory:IConnInProjectFactory
    {
        private IMprlManager MprlManager { get; }

        public ConnInProjectFactory(IMprlManager mprlManager)
        {
            MprlManager = mprlManager;
        }

        public IConnectionInProject Create(ConDataContract dataContract, int connectionId)
        {
            // The item is created from the header's own ConnectionID, not from the lookup key
            // passed in.
            var connectionData = dataContract.Connections[connectionId];
            var ws = dataContract.CreateConnectionItem(connectionData.Header.ConnectionID);
            return new ConnectionInProject(MprlManager, ws, connectionId);
        }
    }
}
