/*
 * Builds ProfileCheckCalculator3.StabilityLoadData results (aliased Combi) for a purlin span with
 * a given length and uniform load. Two builders pick fixed coefficients by span case and scale
 * them by load × span². The other four take their values from ComputeOverlapTerms. That method
 * turns the three overlap lengths of an OverlapElongation into span ratios through ComputeRatios,
 * then into seven section moments and three scaled coefficients. BuildSectionForces repeats the
 * same formulas to return one SectionForces per section, and the four GetLoadFactors methods
 * return fixed factor triples keyed by an index.
 */
using System;
using System.Collections.Generic;
using Combi = PurlinChecks.ProfileCheckCalculator3.StabilityLoadData;

namespace PurlinChecks
{
    using Pelvilor.CalcController.Checks;
    using Pelvilor.DataModel.Purlins;
    using Pelvilor.Common.Helpers;

    internal sealed partial class ElongationCalculator : PurlinReportBase
    {
        /// <summary>
        /// Every moment is Q = load × span² times a coefficient chosen by spanCase, so only the
        /// coefficients differ between cases. Example: spanCase 1, load 2, span 6 gives Q 72, Mh0 =
        /// −72/32 = −2.25, Mh1 0 and Ms = 0.017575 × 72 ≈ 1.265. A spanCase outside 0–4 throws
        /// ArgumentOutOfRangeException before any result is made.
        /// </summary>
        private static Combi BuildStandardResult(double span, double load, int spanCase, OverlapElongation elongation)
        {
            // This call still reads the overlap lengths from elongation, so a null elongation
            // throws here even though no output is kept.
            ComputeOverlapTerms(load, span, elongation, out var _, out var _, out var _, out var _, out var _, out var _, out var _, out var _, out var _, out var _);
            double B, Bp, A;
            // Case 0 has no support moments and only the 1/8 span coefficient. Cases 2 and 4 use
            // one value for both support moments.
            switch (spanCase)
            {
                case 0:
                    B = Bp = 0;
                    A = 1.0 / 8;
                    break;
                case 1:
                    B = -1.0 / 32;
                    Bp = 0;
                    A = 0.017575;
                    break;
                case 2:
                    B = Bp = -1d / 90;
                    A = 2d / 720;
                    break;
                case 3:
                    B = -0.0066225165562913907d;
                    Bp = -0.0044625;
                    A = 1.638 / 720;
                    break;
                case 4:
                    B = Bp = -0.003164d;
                    A = 0.001836;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanCase));
            }
            // Lcr is whatever DivideByCount returns for this span and case. The overlap-based
            // builders below store the full span instead.
            var m = ProfileCheckCalculator3.DivideByCount(span, spanCase, null);
            var @internal = new Combi();
            @internal.Lcr = m;
            @internal.Mh0 = B * load * span * span;
            @internal.Mh1 = Bp * load * span * span;
            @internal.Ms = A * load * span * span;
            // Every builder in this file puts the span moment at relative position 0.5.
            @internal.MsRelPos = 0.5;
            return @internal;
        }

        /// <summary>
        /// Same layout and Q scaling as BuildStandardResult, and cases 0 and 1 share its
        /// coefficients. Cases 2–4 set Mh1 to zero and use larger span coefficients; for example,
        /// case 2 uses Ms = 0.00889 × Q against 0.00278 in the standard set.
        /// </summary>
        private static Combi BuildAlternateResult(double span, double load, int spanCase, OverlapElongation elongation)
        {
            ComputeOverlapTerms(load, span, elongation, out var _, out var _, out var _, out var _, out var _, out var _, out var _, out var _, out var _, out var _);
            double B, Bp, A;
            switch (spanCase)
            {
                case 0:
                    B = Bp = 0;
                    A = 1.0 / 8;
                    break;
                case 1:
                    B = -1.0 / 32;
                    Bp = 0;
                    A = 0.017575;
                    break;
                case 2:
                    B = -1d / 90;
                    Bp = 0;
                    A = 0.008888888888888889;
                    break;
                case 3:
                    B = -0.0066938d;
                    Bp = 0;
                    A = 0.004825;
                    break;
                case 4:
                    B = -0.004216d;
                    Bp = 0;
                    A = 0.003112;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spanCase));
            }
            var m = ProfileCheckCalculator3.DivideByCount(span, spanCase, null);
            var @internal = new Combi();
            @internal.Lcr = m;
            @internal.Mh0 = B * load * span * span;
            @internal.Mh1 = Bp * load * span * span;
            @internal.Ms = A * load * span * span;
            @internal.MsRelPos = 0.5;
            return @internal;
        }

        /// <summary>
        /// P and S are the section 5 and 6 moments, M is Q × secondMomentCoefficient and k is Q ×
        /// internalMomentCoefficient. So Mh0 gets the scaled internal coefficient, Mh1 the scaled
        /// second one, Ms the section 6 moment, and MedMkp is MathHelper.MaxAbs of sections 5 and
        /// 6.
        /// </summary>
        private static Combi BuildMomentResult(double span, double load, OverlapElongation elongation)
        {
            ComputeOverlapTerms(load, span, elongation, out var _, out var _, out var _, out var _, out var _, out var P, out var S, out var _, out var M, out var k);
            var kWA = k;
            var MWA = M;
            var DWA = S;
            var @internal = new Combi();
            @internal.Lcr = span;
            @internal.Mh0 = kWA;
            @internal.Mh1 = MWA;
            @internal.Ms = DWA;
            @internal.MsRelPos = 0.5;
            @internal.MedMkp = MathHelper.MaxAbs(P, S);
            return @internal;
        }

        private static Combi BuildShearResult(double span, double load, OverlapElongation elongation)
        {
            var kWPos = -0.08578536501672815 * load * span * span;
            var kWNeg = 0.08578536501672815 * load * span * span;
            // These out arguments overwrite both locals: kWNeg receives the section 4 moment and
            // kWPos receives Q × firstMomentCoefficient. Ms and MedMkp therefore both equal
            // −Q·s²/2, where s is the second coefficient.
            ComputeOverlapTerms(load, span, elongation, out var _, out var _, out var _, out var _, out kWNeg, out var _, out var _, out kWPos, out var _, out var _);
            var m = span;
            var @internal = new Combi();
            @internal.Lcr = m;
            @internal.Mh0 = kWPos;
            @internal.Mh1 = 0.0;
            @internal.Ms = kWNeg;
            @internal.MsRelPos = 0.5;
            @internal.MedMkp = kWNeg;
            return @internal;
        }

        private static Combi BuildAbsoluteResult(double span, double load, double distance, OverlapElongation elongation)
        {
            var kWNeg = 0.08578536501672815 * load * span * span;
            var MWM = (load * span / 2 - kWNeg / span) * (span - distance) - load * (span - distance) * (span - distance) / 2;
            // F is the section 0 moment, k the section 4 moment and M is Q ×
            // firstMomentCoefficient, and these replace the values computed above. The result
            // holds Mh0 = Q × firstMomentCoefficient, Ms = section 4 moment and MedMkp = |section
            // 0 moment|.
            ComputeOverlapTerms(load, span, elongation, out var F, out var _, out var _, out var _, out var k, out var _, out var _, out var M, out var _, out var _);
            MWM = M;
            kWNeg = k;
            var @internal = new Combi();
            @internal.Lcr = span;
            @internal.Mh0 = MWM;
            @internal.Mh1 = 0;
            @internal.Ms = kWNeg;
            @internal.MsRelPos = 0.5;
            @internal.MedMkp = Math.Abs(F);
            return @internal;
        }

        private static Combi BuildSupportResult(double span, double load, double distance, OverlapElongation elongation)
        {
            var kWNeg = 0.16 / 2.56 * load * span * span;
            // f, h and l are the section 1–3 moments, t is the section 6 moment, x is Q ×
            // secondMomentCoefficient and y is Q × internalMomentCoefficient. MedMkp takes
            // MathHelper.MaxAbs over the three section 1–3 moments.
            ComputeOverlapTerms(load, span, elongation, out var _, out var f, out var h, out var l, out var _, out var _, out var t, out var _, out var x, out var y);
            var VWM = y;
            var trU = x;
            kWNeg = t;
            var @internal = new Combi();
            @internal.Lcr = span;
            @internal.Mh1 = trU;
            @internal.Mh0 = VWM;
            @internal.Ms = kWNeg;
            @internal.MsRelPos = 0.5;
            @internal.MedMkp = MathHelper.MaxAbs(f, h, l);
            return @internal;
        }

        /// <summary>
        /// Index 0 gives 1.45 in both of the first two slots. Any other index, including negatives
        /// and values above 4, gives 1.11 then 1.45. The third slot is always 0.0.
        /// </summary>
        internal static (double, double, double) GetLoadFactorsStandard(int fi, bool g, bool G, double Aeff)
        {
            switch (fi)
            {
                case 0: return (1.45, 1.45, 0.0);
                case 1: return (1.11, 1.45, 0.0);
                case 2: return (1.11, 1.45, 0.0);
                case 3: return (1.11, 1.45, 0.0);
                case 4: return (1.11, 1.45, 0.0);
                default: return (1.11, 1.45, 0.0);
            }
        }

        /// <summary>
        /// Same index pattern as GetLoadFactorsStandard, with 1.30 in place of 1.45.
        /// </summary>
        internal static (double, double, double) GetLoadFactorsAlternate(int fi, bool g, bool G, double Aeff)
        {
            switch (fi)
            {
                case 0: return (1.30, 1.30, 0.0);
                case 1: return (1.11, 1.30, 0.0);
                case 2: return (1.11, 1.30, 0.0);
                case 3: return (1.11, 1.30, 0.0);
                case 4: return (1.11, 1.30, 0.0);
                default: return (1.11, 1.30, 0.0);
            }
        }

        /// <summary>
        /// The first two slots match GetLoadFactorsStandard. The third factor is 1.30 for index 0,
        /// 1.42 for index 1 and 1.50 for every other index.
        /// </summary>
        internal static (double, double, double) GetLoadFactorsExtended(int fi, bool g, bool G, double Aeff)
        {
            switch (fi)
            {
                case 0: return (1.45, 1.45, 1.30);
                case 1: return (1.11, 1.45, 1.42);
                case 2: return (1.11, 1.45, 1.50);
                case 3: return (1.11, 1.45, 1.50);
                case 4: return (1.11, 1.45, 1.50);
                default: return (1.11, 1.45, 1.50);
            }
        }

        /// <summary>
        /// Pairs the 1.30 values of GetLoadFactorsAlternate with the third factors of
        /// GetLoadFactorsExtended.
        /// </summary>
        internal static (double, double, double) GetLoadFactorsCombined(int fi, bool g, bool G, double Aeff)
        {
            switch (fi)
            {
                case 0: return (1.30, 1.30, 1.30);
                case 1: return (1.11, 1.30, 1.42);
                case 2: return (1.11, 1.30, 1.50);
                case 3: return (1.11, 1.30, 1.50);
                case 4: return (1.11, 1.30, 1.50);
                default: return (1.11, 1.30, 1.50);
            }
        }

        /// <summary>
        /// Q = load × span² scales every output. The seven section moments are the same expressions
        /// BuildSectionForces passes as its moment values, so changing a formula in one place
        /// without the other makes the two disagree.
        /// </summary>
        private static void ComputeOverlapTerms(double load, double span, OverlapElongation elongation, out double momentSection0, out double momentSection1, out double momentSection2, out double momentSection3, out double momentSection4, out double momentSection5, out double momentSection6, out double scaledFirstCoefficient, out double scaledSecondCoefficient, out double scaledInternalCoefficient)
        {
            var Q = load * span * span;
            // The long first overlap goes through GetSelsalixOverlapLong and the other two through
            // GetSelsalixOverlap. ComputeRatios then divides all three lengths by span.
            var k = SameSpanDataExtensions.GetSelsalixOverlap(span, elongation.FirstInternalSupport);
            var b = SameSpanDataExtensions.GetSelsalixOverlapLong(span, elongation.FirstInternalSupportLong);
            var T = SameSpanDataExtensions.GetSelsalixOverlap(span, elongation.InternalSupport);
            // The out names map as follows: l is the first ratio, N the long ratio, m the internal
            // ratio, L a copy of the long ratio and r = 1 − l. p, s and B are the three
            // coefficients, and C, D and E are the three moment coefficients.
            ComputeRatios(span, k, b, T, Q, out var l, out var N, out var m, out var L, out var r, out var p, out var s, out var B, out var C, out var D, out var E);
            // Example with l 0.1, N 0.2 and Q 72: 0.9 × (0.103 + 0.0128 − 0.0478) = 0.0612, giving
            // about 4.406.
            momentSection0 = Q * ((1 - l) * (0.103 + 0.064 * N - 0.478 * l));
            momentSection1 = Q * (0.103 + 0.064 * N + 0.022 * l - L * p - 0.5 * (L - L * L));
            momentSection2 = Q * (0.103 + 0.064 * N + 0.022 * l - r * p - 0.5 * (r - r * r));
            momentSection3 = Q * (0.0844 + 0.05 * m - 0.5 * (m - m * m));
            // This is −Q·s²/2, so it has the opposite sign of Q unless s is zero. With s 0.382 and
            // Q 72 it is about −5.25.
            momentSection4 = Q * (-s * s / 2);
            momentSection5 = Q * (0.103 + 0.022 * m + 0.064 * N - 0.5 * (B + 0.5) * (B + 0.5));
            momentSection6 = Q * (-0.0406 + 0.05 * m);
            scaledFirstCoefficient = Q * C;
            scaledSecondCoefficient = Q * D;
            scaledInternalCoefficient = Q * E;
        }

        /// <summary>
        /// Returns seven SectionForces indexed 0–6, each moment matching the same-numbered section
        /// moment of ComputeOverlapTerms. The two following values are scaled by g = load × span
        /// and are non-zero only for sections 0–3. Those terms divide by l, N or m, so a zero
        /// overlap gives infinity or NaN there. The first flag is true for sections 0–3, and the
        /// second for sections 0 and 4.
        /// </summary>
        private static IList<SectionForces> BuildSectionForces(double load, double span, OverlapElongation elongation)
        {
            var g = load * span;
            var n = load * span * span;
            var k = SameSpanDataExtensions.GetSelsalixOverlap(span, elongation.FirstInternalSupport);
            var b = SameSpanDataExtensions.GetSelsalixOverlapLong(span, elongation.FirstInternalSupportLong);
            var a = SameSpanDataExtensions.GetSelsalixOverlap(span, elongation.InternalSupport);
            ComputeRatios(span, k, b, a, n, out var l, out var N, out var m, out var L, out var r, out var p, out var s, out var B, out var C, out var D, out var E);
            return new[]
                   {
                       new SectionForces(0d, true, true, n * ((1 - l) * (0.103 + 0.064 * N - 0.478 * l)), g * (C + 0.5 - l), g * ((C - 0.069) / l), 0.0),
                       new SectionForces(1d, true, false, n * (0.103 + 0.064 * N + 0.022 * l - L * p - 0.5 * (L - L * L)), g * (C - D + 0.5 - N), g * 0.069 / N, 0.0),
                       new SectionForces(2d, true, false, n * (0.103 + 0.064 * N + 0.022 * l - r * p - 0.5 * (r - r * r)), g * (0.5 - C + D - l), g * D / (2 * l), 0.0),
                       new SectionForces(3d, true, false, n * (0.0844 + 0.05 * m - 0.5 * (m - m * m)), g * (0.5 - m), g * E / (2 * m), 0.0),
                       new SectionForces(4d, false, true, n * (-s * s / 2), 0.0, 0.0, 0.0),
                       new SectionForces(5d, false, false, n * (0.103 + 0.022 * m + 0.064 * N - 0.5 * (B + 0.5) * (B + 0.5)), 0.0, 0.0, 0.0),
                       new SectionForces(6d, false, false, n * (-0.0406 + 0.05 * m), 0.0, 0.0, 0.0),
                   };
        }

        /// <summary>
        /// Every ratio is an overlap length over span, so a zero span gives infinite or NaN ratios.
        /// Example with span 6 and overlaps 0.6, 1.2 and 0.6: ratios 0.1, 0.2 and 0.1, remaining
        /// 0.9, firstCoefficient 0.0378, secondCoefficient 0.382, firstMomentCoefficient 0.118,
        /// secondMomentCoefficient 0.0802 and internalMomentCoefficient 0.0894.
        /// </summary>
        private static void ComputeRatios(double span, double firstOverlap, double longOverlap, double internalOverlap, double scale, out double firstRatio, out double longRatio, out double internalRatio, out double longRatioCopy, out double remainingRatio, out double firstCoefficient, out double secondCoefficient, out double internalCoefficient, out double firstMomentCoefficient, out double secondMomentCoefficient, out double internalMomentCoefficient)
        {
            firstRatio = firstOverlap / span;
            longRatio = longOverlap / span;
            internalRatio = internalOverlap / span;
            // longRatioCopy always equals longRatio. It is the L in the section 1 moment formula.
            longRatioCopy = longRatio;
            remainingRatio = 1 - firstRatio;
            firstCoefficient = 0.0248 - 0.03 * firstRatio + 0.08 * longRatio;
            secondCoefficient = 0.397 - 0.022 * firstRatio - 0.064 * longRatio;
            internalCoefficient = 0.0248 - 0.03 * internalRatio + 0.08 * longRatio;
            firstMomentCoefficient = 0.103 + 0.022 * firstRatio + 0.064 * longRatio;
            secondMomentCoefficient = 0.0782 + 0.052 * firstRatio - 0.016 * longRatio;
            internalMomentCoefficient = 0.0844 + 0.05 * internalRatio;
        }

        /// <summary>
        /// Plain product of two doubles; NaN and infinity pass through as IEEE arithmetic gives
        /// them.
        /// </summary>
        private static double Multiply(double value, double factor)
        {
            return value * factor;
        }
    }
}
