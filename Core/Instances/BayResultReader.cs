using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController;

namespace Instances
{
    /// <summary>
    /// Reads the governing check values of one bay from the variable-span check results.
    /// </summary>
    internal static class BayResultReader
    {
        /// <summary>
        /// The largest ULS ratio of the bay over all combinations; remark is the criterion of the
        /// governing section (empty when it has none), critDetail the governing combination.
        /// </summary>
        internal static double GetUlsRatio(int bay, ICheckResults results, out string remark, out string critDetail)
        {
            remark = null;
            critDetail = null;
            double max = 0;
            foreach (var combi in Combinations(results).Where(c => bay < c.BaysResults.Count))
            {
                double ratio = GetUlsRatio(bay, combi.BaysResults, out var combiRemark, out _);
                if (ratio > max)
                {
                    max = ratio;
                    remark = combiRemark;
                    critDetail = (combi.Combination.Uls ?? combi.Combination.Char)?.CombiDescr?.Description;
                }
            }
            return max;
        }

        /// <summary>
        /// The largest ULS ratio of the bay's lap, field and support sections, and the criterion of
        /// that section.
        /// </summary>
        internal static double GetUlsRatio(int bay, IList<ICheckResultsBay> bays, out string remark, out string criticalCombination)
        {
            var result = bays[bay];
            var governing = new[] { result.LeftLap, result.Span, result.RightLap, result.Support }.Where(s => s != null).OrderByDescending(s => s.RatioUls).FirstOrDefault();
            remark = governing?.Crit;
            criticalCombination = null;
            return governing?.RatioUls ?? 0;
        }

        internal static double GetSlsRatio(int bay, IList<ICheckResultsBay> bays) => bays[bay].RatioSls;

        /// <summary>
        /// The largest SLS ratio of the bay over all combinations.
        /// </summary>
        internal static double GetSlsRatio(int bay, ICheckResults results)
        {
            return Combinations(results).Where(c => bay < c.BaysResults.Count).Select(c => c.BaysResults[bay].RatioSls).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// The deflection of the bay with the largest magnitude over all combinations; inverse when
        /// it points up (negative).
        /// </summary>
        internal static double GetDeformation(int bay, ICheckResults results, out bool inverse)
        {
            double deflection = Combinations(results).Where(c => bay < c.BaysResults.Count).Select(c => (double)c.BaysResults[bay].Deflection)
                .OrderByDescending(d => System.Math.Abs(d)).FirstOrDefault();
            inverse = deflection < 0;
            return System.Math.Abs(deflection);
        }

        private static IEnumerable<ICheckResultsCombi> Combinations(ICheckResults results)
        {
            return (results as ICheckResultsVariableSpan)?.CombiResults ?? new List<ICheckResultsCombi>();
        }
    }
}
