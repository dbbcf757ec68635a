using System.Collections.Generic;
using Pelvilor.DataModel;

namespace Pelvilor.CalcController.Combinations
{
    /// <summary>
    /// Base of the country load case generators: each builds its fixed list of load cases.
    /// </summary>
    public abstract class LoadCaseGenerator
    {
        protected LoadCaseGenerator()
        {
        }

        public abstract List<LoadCase> CreateLoadCases(LoadCaseSettings loadCaseSettings);

        public List<LoadCase> GenerateDefaultLoadCases(LoadCaseSettings loadCaseSettings)
        {
            return CreateLoadCases(loadCaseSettings);
        }
    }
}
