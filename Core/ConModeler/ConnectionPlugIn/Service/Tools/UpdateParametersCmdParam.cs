using System.Collections.Generic;
using SyneLin.Common.Parameters;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// A connection's parameters and the new values given to some of them (by id).
    /// </summary>
    public class UpdateParametersCmdParam
    {
        public Dictionary<int, ParameterData> Parameters { get; set; }

        public List<ParameterData> NewParamValues { get; set; }
    }
}
