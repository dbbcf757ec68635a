/*
 * Derives a report class from PurlinReportBase for a given span and country code, fixes its
 * TalvedexType to Heb, and supplies static lookups and a formula. Each Get...Factors method maps
 * an index of 0 to 4 to a fixed pair of doubles, and any other index to (1.0, 1.0).
 * CalculateReductionFactor turns an input value into a ratio whose formula depends on the index
 * parity and a flag. The static members read no instance state, so callers may use them in any
 * order.
 */
using System;

namespace PurlinChecks
{
    internal sealed partial class PurlinCheck : PurlinReportBase
    {
        /// <summary>
        /// Passes both arguments straight to the base constructor and adds no state of its own.
        /// </summary>
        internal PurlinCheck(Pelvilor.DataModel.Purlins.SameSpanData spanData, Pelvilor.DataModel.CountryCode countryCode) : base(spanData, countryCode)
        {
        }

        /// <summary>
        /// This class always reports Heb, whatever span data or country code it was built with.
        /// </summary>
        protected override Pelvilor.DataModel.TalvedexSystem TalvedexType {
            get {
                return Pelvilor.DataModel.TalvedexSystem.Heb;
            }
        }

        /// <summary>
        /// Negative indexes and indexes above 4 fall to the default pair (1.0, 1.0) rather than
        /// throwing.
        /// </summary>
        internal static System.Tuple<double, double> GetUpperFlangeFactors(int index)
        {
            switch (index)
            {
                case 0:
                    return Tuple.Create(1.229, 1.193);
                case 1:
                    return Tuple.Create(1.110, 1.187);
                case 2:
                    return Tuple.Create(1.085, 1.185);
                case 3:
                    return Tuple.Create(1.095, 1.187);
                case 4:
                    return Tuple.Create(1.082, 1.193);
                default:
                    return Tuple.Create(1.0, 1.0);
            }
        }

        /// <summary>
        /// Uses the same index scheme and the same (1.0, 1.0) default as GetUpperFlangeFactors.
        /// </summary>
        internal static System.Tuple<double, double> GetLowerFlangeFactors(int index)
        {
            switch (index)
            {
                case 0:
                    return Tuple.Create(1.232, 1.164);
                case 1:
                    return Tuple.Create(1.159, 1.159);
                case 2:
                    return Tuple.Create(1.093, 1.159);
                case 3:
                    return Tuple.Create(1.095, 1.162);
                case 4:
                    return Tuple.Create(1.090, 1.164);
                default:
                    return Tuple.Create(1.0, 1.0);
            }
        }

        /// <summary>
        /// The table values here are all below 1, so an out-of-range index returns a larger pair
        /// than any listed one.
        /// </summary>
        internal static System.Tuple<double, double> GetWebShearFactors(int index)
        {
            switch (index)
            {
                case 0:
                    return Tuple.Create(0.695, 0.641);
                case 1:
                    return Tuple.Create(0.326, 0.425);
                case 2:
                    return Tuple.Create(0.282, 0.469);
                case 3:
                    return Tuple.Create(0.303, 0.552);
                case 4:
                    return Tuple.Create(0.275, 0.641);
                default:
                    return Tuple.Create(1.0, 1.0);
            }
        }

        /// <summary>
        /// Index 1 is the only entry whose two values are equal.
        /// </summary>
        internal static System.Tuple<double, double> GetWebBearingFactors(int index)
        {
            switch (index)
            {
                case 0:
                    return Tuple.Create(0.986, 0.535);
                case 1:
                    return Tuple.Create(0.433, 0.433);
                case 2:
                    return Tuple.Create(0.316, 0.461);
                case 3:
                    return Tuple.Create(0.319, 0.509);
                case 4:
                    return Tuple.Create(0.305, 0.535);
                default:
                    return Tuple.Create(1.0, 1.0);
            }
        }

        /// <summary>
        /// Index 0 gives (0, 0) but an unmatched index gives (1, 1), so an out-of-range index is
        /// not treated as zero.
        /// </summary>
        internal static System.Tuple<double, double> GetLateralBracingFactors(int index)
        {
            switch (index)
            {
                case 0:
                    return Tuple.Create(0.0, 0.0);
                case 1:
                    return Tuple.Create(0.0, -0.960);
                case 2:
                    return Tuple.Create(0.650, -0.630);
                case 3:
                    return Tuple.Create(0.360, -0.340);
                case 4:
                    return Tuple.Create(0.800, -0.130);
                default:
                    return Tuple.Create(1.0, 1.0);
            }
        }

        /// <summary>
        /// Index 0 and the default branch both give (1.0, 1.0), so the result cannot tell index 0
        /// apart from an out-of-range index.
        /// </summary>
        internal static System.Tuple<double, double> GetRestraintOffsetFactors(int index)
        {
            switch (index)
            {
                case 0:
                    return Tuple.Create(1.0, 1.0);
                case 1:
                    return Tuple.Create(-1.0, -1.0);
                case 2:
                    return Tuple.Create(1.0, -0.780);
                case 3:
                    return Tuple.Create(0.500, -0.500);
                case 4:
                    return Tuple.Create(1.0, -0.280);
                default:
                    return Tuple.Create(1.0, 1.0);
            }
        }

        /// <summary>
        /// For an input of 0.001 the scaled value is 1. An even index then gives 0.9875 / 1.198 ≈
        /// 0.824, an odd index gives 1.0178 / 1.191 ≈ 0.855, and the alternate formula gives 0.9859
        /// / 1.416 ≈ 0.696. A denominator that reaches zero yields infinity or NaN instead of
        /// throwing.
        /// </summary>
        internal static double CalculateReductionFactor(double value, int index, bool useAlternate)
        {
            value *= 1000;
            if (!useAlternate)
            {
                // In C# a negative odd index gives -1 for index % 2, so it takes the odd branch
                // too.
                return (index % 2 == 0) ? (1 - 0.0125 * value) / (1 + 0.198 * value) : (1 + 0.0178 * value) / (1 + 0.191 * value);
            }
            // When useAlternate is true, the index has no effect on the result.
            return (1 - 0.0141 * value) / (1 + 0.416 * value);
        }

    }
}
