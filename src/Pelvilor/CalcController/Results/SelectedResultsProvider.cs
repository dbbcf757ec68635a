using System;
using System.Linq;
using Pelvilor.DataModel;

namespace Pelvilor.CalcController.Results
{
    /// <summary>
    /// Provider gets Result, ResultIndex, ResultSlope from results (with all metlaps, of one selsalix) for every BayType and returns desired value
    /// </summary>
    public sealed class SelectedResultsProvider : ISelectedResultsProvider
    {
        /// <summary>
        /// Both delegates start null and must be assigned before they are called.
        /// </summary>
        public Func<BayType, object> GetBayResult { get; set; }
        public Func<int, int> GetBayResultIndex { get; set; }
    }
}
