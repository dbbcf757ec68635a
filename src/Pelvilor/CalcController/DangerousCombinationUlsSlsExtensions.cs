/*
 * Returns the critical combination index from whichever result set a combination carries, with Uls
 * taking precedence over Char.
 */
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController
{
    public static class DangerousCombinationUlsSlsExtensions
    {
        public static int IndexOfCombination(this IDangerousCombinationUlsSls combi)
        {
            if( combi.Uls != null )
            {
                return combi.IndexOfCombinationCriticalUls;
            }

            if( combi.Char != null )
            {
                return combi.IndexOfCombinationCriticalChar;
            }

            // When neither Uls nor Char is set, the method falls back to 0 instead of failing.
            return 0;
        }
    }
}
