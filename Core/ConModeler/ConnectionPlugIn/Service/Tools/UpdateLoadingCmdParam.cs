using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// The load cases a connection's loading is made anew from, the connection's data, the records
    /// of the changes, and the forces of its former first load effect (by members and ends), which
    /// the new ones follow.
    /// </summary>
    public class UpdateLoadingCmdParam
    {
        public List<CalcCaseData> LoadCases { get; set; }

        public ConnectionDataContract Data { get; set; }

        public List<WsDataRecord> DataRecords { get; set; }

        public List<InternalForcesData> LoadingPattern { get; set; }

        public List<InternalForcesData> LoadingPercentagePattern { get; set; }
    }
}
