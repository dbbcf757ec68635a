using System.Collections.Generic;
using ConModeler.ConnectionPlugIn.Service.PDesign;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// The connection whose parameters are applied to its operations (its data contract) and the
    /// records of the operations changed; applying them takes nothing of the pre-design handed in.
    /// </summary>
    public class ApplyParametersCmdParam
    {
        public ApplyParametersCmdParam(IConnItemPersitence persistence, IPreDesignService preDesignService)
        {
            Persistence = persistence;
        }

        public IConnItemPersitence Persistence { get; }

        public ConnectionDataContract Data => Persistence.DataWs;

        public List<WsDataRecord> DataRecords { get; } = new List<WsDataRecord>();
    }
}
