using System.Collections.Generic;
using System.Linq;

namespace PrideZa.AppLicManCS
{
    /// <summary>
    /// The licence's business models: what each version of the product grants. Stand-in: the
    /// licence manager's table of the small version's operations is not in the first commit, so it
    /// grants none, and a connection holding an operation needs the full version.
    /// </summary>
    public static class BussinessModels
    {
        /// <summary>The ids of the library commands that the small version may use.</summary>
        public static IEnumerable<string> GetEnabledOperationsOfSmallVersion()
        {
            return Enumerable.Empty<string>();
        }
    }
}
