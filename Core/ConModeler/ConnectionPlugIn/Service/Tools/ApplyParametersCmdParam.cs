using System.Collections.Generic;
using ConModeler.ConnectionPlugIn.Service.PDesign;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// The connection whose parameters are applied to its operations (its data contract), the
    /// pre-design it is sized with, and the records of the operations changed.
    /// </summary>
    public class ApplyParametersCmdParam
    {
        public ApplyParametersCmdParam(IConnItemPersitence persistence, IPreDesignService preDesignService)
        {
            Persistence = persistence;
            PreDesignService = preDesignService;
        }

        public IConnItemPersitence Persistence { get; }

        public IPreDesignService PreDesignService { get; }

        public ConnectionDataContract Data => Persistence.DataWs;

        public List<WsDataRecord> DataRecords { get; } = new List<WsDataRecord>();
    }
}
