/*
 * Provides static lookup tables and closed-form formulas for purlin checks. Integer-keyed switches
 * return factor pairs or four-value coefficient rows, where any key outside the listed cases falls
 * to a default. A per-instance method reads those rows and can replace the first value with one
 * from the span's calculation settings. The remaining helpers scale a length, compute moments and
 * loads from plain numbers, or pass their inputs straight to PurlinCheck. Apart from the settings
 * read in GetEta, nothing depends on instance state, so the calls can be made in any order.
 */
using System;
using System.Linq;

using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    internal sealed partial class ElongationCalculator : PurlinReportBase
    {
        /// <summary>
        /// Added inside CalculateWeightedLoad. CalculateCombinedLoad writes the literal 0.064,
        /// which is twice this value, so editing this constant does not change that method.
        /// </summary>
        internal const double ExtraDeadLoad = 0.032;
        // The same row as the bay before it (compare PurlinCheck.GetLtbCoefficients, where bays 1 and 2 share one row).
        internal const double SecondSpanEta = 0.710;

        // ===== CONSTRUCTORS =====
        internal ElongationCalculator(SameSpanData data_, CountryCode country_)
            : base(data_, country_)
        {
        }

        /// <summary>
        /// Fixed for every instance, whatever data and country the constructor receives.
        /// </summary>
        protected override TalvedexSystem TalvedexType => TalvedexSystem.Selsalix;

        // ===== METHODS ===== 

        internal static Tuple<double, double> GetLateralRestraintFactors(int m)
        {
            // Only m from 0 to 4 has its own pair. Every other m, including negatives, gets
            // (1.000, 1.000).
            switch (m)
            {
                case 0: return Tuple.Create(1.665, 1.757);
                case 1: return Tuple.Create(1.109, 1.213);
                case 2: return Tuple.Create(1.090, 1.229);
                case 3: return Tuple.Create(1.098, 1.486);
                case 4: return Tuple.Create(1.084, 1.757);
                default: return Tuple.Create(1.000, 1.000);
            }
        }

        internal static Tuple<double, double> GetTopFlangeFactors(int m)
        {
            switch (m)
            {
                case 0: return Tuple.Create(4.082, 1.192);
                case 1: return Tuple.Create(1.229, 1.177);
                case 2: return Tuple.Create(1.110, 1.177);
                case 3: return Tuple.Create(1.111, 1.185);
                case 4: return Tuple.Create(1.104, 1.192);
                default: return Tuple.Create(1.000, 1.000);
            }
        }
        internal static Tuple<double, double> GetWebFactors(int m)
        {
            switch (m)
            {
                case 0: return Tuple.Create(0.780, 0.825);
                case 1: return Tuple.Create(0.339, 0.449);
                case 2: return Tuple.Create(0.296, 0.570);
                case 3: return Tuple.Create(0.318, 0.694);
                case 4: return Tuple.Create(0.281, 0.825);
                default: return Tuple.Create(1.000, 1.000);
            }
        }
        internal static Tuple<double, double> GetBottomFlangeFactors(int m)
        {
            switch (m)
            {
                case 0: return Tuple.Create(1.929, 0.687);
                case 1: return Tuple.Create(0.570, 0.535);
                case 2: return Tuple.Create(0.382, 0.542);
                case 3: return Tuple.Create(0.382, 0.623);
                case 4: return Tuple.Create(0.359, 0.687);
                default: return Tuple.Create(1.000, 1.000);
            }
        }
        /// <summary>
        /// Keys 0 and 1 give zero offsets, unlike the default of 1.000, which a caller must not
        /// confuse with 'no entry'.
        /// </summary>
        internal static Tuple<double, double> GetSlopeOffsets(int m)
        {
            switch (m)
            {
                case 0: return Tuple.Create(0.000, 0.000);
                case 1: return Tuple.Create(0.000, 0.000);
                case 2: return Tuple.Create(+0.540, -0.390);
                case 3: return Tuple.Create(+0.200, -0.140);
                case 4: return Tuple.Create(+0.730, +0.040);
                default: return Tuple.Create(1.000, 1.000);
            }
        }
        internal static Tuple<double, double> GetEccentricityOffsets(int m)
        {
            switch (m)
            {
                case 0: return Tuple.Create(+0.730, +0.730);
                case 1: return Tuple.Create(-0.320, -0.430);
                case 2: return Tuple.Create(+0.610, -0.310);
                case 3: return Tuple.Create(+0.280, -0.120);
                case 4: return Tuple.Create(+0.820, +0.040);
                default: return Tuple.Create(1.000, 1.000);
            }
        }


        /// <summary>
        /// Each call builds a new four-element array, so callers may modify it freely. m values
        /// from 3 upward share the default row in both branches.
        /// </summary>
        internal static double[] GetSectionCoefficients(int m, bool bIsMainColumn)
        {
            var dRet = new double[4];
            if (bIsMainColumn)
            {
                switch (m)
                {
                    case 0: dRet[0] = 0.414; dRet[1] = 1.72; dRet[2] = 1.11; dRet[3] = -0.178; break;
                    case 1: dRet[0] = 0.515; dRet[1] = 1.26; dRet[2] = 0.868; dRet[3] = -0.242; break;
                    case 2: dRet[0] = 0.596; dRet[1] = 2.33; dRet[2] = 1.150; dRet[3] = -0.192; break;
                    default: dRet[0] = 0.694; dRet[1] = 5.450; dRet[2] = 1.270; dRet[3] = -0.168; break;
                }
            }
            else
            {
                switch (m)
                {
                    case 0: dRet[0] = 0.657; dRet[1] = 8.17; dRet[2] = 2.22; dRet[3] = -0.107; break;
                    // Rows 1 and 2 here are identical to each other and to main-column row 2.
                    case 1: dRet[0] = 0.596; dRet[1] = 2.33; dRet[2] = 1.15; dRet[3] = -0.192; break;
                    case 2: dRet[0] = 0.596; dRet[1] = 2.33; dRet[2] = 1.15; dRet[3] = -0.192; break;
                    default: dRet[0] = 0.694; dRet[1] = 5.450; dRet[2] = 1.270; dRet[3] = -0.168; break;
                }
            }
            return dRet;
        }

        /// <summary>
        /// Starts from GetBaseCoefficients, not GetSectionCoefficients. The array is new on every
        /// call, so overwriting element 0 cannot alter the shared table.
        /// </summary>
        private double[] GetEta(int m, bool bIsMainColumn)
        {
            double[] dRet = GetBaseCoefficients(m, bIsMainColumn);
            // The comparison with true means a null flag leaves the table value in place. When the
            // flag is set, Eta must have an entry at index m, otherwise indexing throws.
            if (this.SpanData.CalculationSettings.IsEta == true)
            {
                dRet[0] = this.SpanData.CalculationSettings.Eta[m];
            }
            return dRet;
        }

        /// <summary>
        /// Element 0 is the value GetEta may override. Elements 1 to 3 always come from the table.
        /// </summary>
        internal static double[] GetBaseCoefficients(int m, bool bIsMainColumn)
        {
            var dRet = new double[4];
            if (bIsMainColumn)
            {
                switch (m)
                {
                    case 0: dRet[0] = +0.610; dRet[1] = 1.26; dRet[2] = 0.868; dRet[3] = -0.242; break;
                    case 1: dRet[0] = +0.710; dRet[1] = 6.75; dRet[2] = 1.490; dRet[3] = -0.155; break;
                    case 2: dRet[0] = SecondSpanEta; dRet[1] = 6.75; dRet[2] = 1.490; dRet[3] = -0.155; break;
                    default: dRet[0] = +0.800; dRet[1] = 8.55; dRet[2] = 2.180; dRet[3] = -0.111; break;
                }
            }
            else
            {
                switch (m)
                {
                    case 0: dRet[0] = +0.450; dRet[1] = 0.232; dRet[2] = 0.742; dRet[3] = -0.279; break;
                    case 1: dRet[0] = +0.565; dRet[1] = 1.26; dRet[2] = 0.868; dRet[3] = -0.242; break;
                    case 2: dRet[0] = +0.710; dRet[1] = 6.75; dRet[2] = 1.490; dRet[3] = -0.155; break;
                    default: dRet[0] = +0.720; dRet[1] = 6.75; dRet[2] = 1.490; dRet[3] = -0.155; break;
                }
            }
            return dRet;
        }

        /// <summary>
        /// Adds no logic of its own and forwards all three arguments to
        /// PurlinCheck.CalculateReductionFactor.
        /// </summary>
        internal static double CalculateCapacity(double dLouJL, int nJL, bool bIsMainColumn)
        {
            return PurlinCheck.CalculateReductionFactor(dLouJL, nJL, bIsMainColumn);
        }

        /// <summary>
        /// Scales db linearly. For example, db = 6 gives 4.98 for a main column and 4.02 otherwise.
        /// </summary>
        internal static double ApplyBracingFactor(double db, bool bIsMainColumn)
        {
            if (bIsMainColumn)
                return 0.83 * db;
            return 0.67 * db;
        }

        /// <summary>
        /// Coefficients are 9/128, 1/12 and 1/24. With dBn = 1 and db = 4: a main column gives
        /// 1.125, an odd nJL gives 1.333 and an even nJL gives 0.667. Negative odd nJL has
        /// remainder -1, so it also takes the 1/12 branch.
        /// </summary>
        internal static double CalculateUniformMoment(double dBn, double db, int nJL, bool bIsMainColumn)
        {
            if (bIsMainColumn)
                return 0.0703125 * dBn * db * db;
            if (!bIsMainColumn)
            {
                if (nJL % 2 != 0)
                    return 0.08333333333333333 * dBn * db * db;
                return 0.041666666666666664 * dBn * db * db;
            }
            return 0.0703125 * dBn * db * db;
        }

        /// <summary>
        /// For example, db = 0.1, dSurIn = 0.2 and dBn = 1.5 give 2 × 0.332 × 1.5 = 0.996.
        /// </summary>
        internal static double CalculateWeightedLoad(double db, double dSurIn, double dBn)
        {
            return 2 * (db + dSurIn + ExtraDeadLoad) * dBn;
        }
        internal static double CalculateCombinedLoad(double dBGo, double db, double dHookIn, double dBn, int dFlatFlyBarLos)
        {
            // Base term, always counted twice, whatever the value of the integer count.
            double d1 = 2 * (db + dBGo + dHookIn + 0.064) * dBn;
            // Only the part of dFlatFlyBarLos above 4 adds load, and in this term dHookIn is
            // doubled instead of db. For example, 6 adds 2 × (dBGo + 2·dHookIn + 0.064) × dBn,
            // while 4 or less adds nothing.
            double d2 = (Math.Max(dFlatFlyBarLos - 4, 0)) * (dBGo + 2 * dHookIn + 0.064) * dBn;
            return d1 + d2;
        }
    }
}
