/*
 * Works out, for one checked bay of a same-span purlin run, the largest interaction value over two
 * pairs of joint arrangements. ComputeSameSpanMaxCapacity builds load checks from the
 * interior-span coefficients and GetLoadFactorsCombined, then compares an unsleeved and a sleeved
 * arrangement. ComputeAlternateSameSpanMaxCapacity builds them from the end-span coefficients and
 * GetLoadFactorsExtended, then compares an unsleeved arrangement with one sized by GetHebOverlap.
 * Each arrangement helper builds a mid-span result, a support result and an elongation or overlap
 * result for each bay end, calls CalculateMaxBiaxialInteraction once per end with the shared
 * checks, and returns the largest of the four values.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Common.Helpers;

namespace PurlinChecks
{
    internal sealed partial class ElongationCalculator : PurlinReportBase
    {
        /// <summary>
        /// Evaluates both the unsleeved and the sleeved arrangement against the same checks array
        /// and returns whichever gives the higher interaction value.
        /// </summary>
        private double ComputeSameSpanMaxCapacity(
            ProfileCheckCalculator3 calculator,
            SameSpanData item,
            ProfileChars sectionData,
            double criticalMomentStart,
            double criticalMomentEnd,
            double criticalMomentMidSpan,
            bool isPositiveMoment,
            int checkedBayIndex,
            double beam,
            OverlapElongation overlapElongation,
            double? loadOutput = null)
        {
            // A new settings object lets Kw be fixed at 1 without assigning to
            // item.CalculationSettings. Every other field is taken over as it stands, so the
            // coefficient lookup and row conversion below see the caller's settings apart from Kw.
            SameSpanDataCalculationSettings thisIteration = new SameSpanDataCalculationSettings
            {
                CustomMcrCoef = item.CalculationSettings.CustomMcrCoef,
                AlphaZg = item.CalculationSettings.AlphaZg,
                Kw = 1,
                CheckedConditions = item.CalculationSettings.CheckedConditions,
                Distorsion = item.CalculationSettings.Distorsion,
                C1i = item.CalculationSettings.C1i,
                C1e = item.CalculationSettings.C1e,
                C2i = item.CalculationSettings.C2i,
                C2e = item.CalculationSettings.C2e,
                C3i = item.CalculationSettings.C3i,
                C3e = item.CalculationSettings.C3e
            };
            // Interior-span coefficients for the checked bay. The alternate entry point uses the
            // end-span set here instead.
            IEnumerable<LoadSet> coefficients = GetInteriorSpanCoefficients(checkedBayIndex, thisIteration);
            // Materialising with ToArray means the objects flagged in the loop below are the same
            // ones handed to both helpers. A deferred sequence could yield fresh objects on each
            // enumeration and lose the flag.
            ProfileCheckCalculator3.CheckParameters[] checks = ConvertRows(coefficients, sectionData, thisIteration, isPositiveMoment, GetLoadFactorsCombined, checkedBayIndex).ToArray();
            foreach (var check in checks)
            {
                // Set on every check before any evaluation runs, so both arrangements are assessed
                // with this option on.
                check.ExLengthForLtb = true;
            }

            // Both helpers receive the identical checks array and critical moments, so the two
            // results can be compared directly.
            double unsleeved = GetUnsleevedSameSpanCapacity(calculator, item, sectionData, criticalMomentStart, criticalMomentEnd, criticalMomentMidSpan, checkedBayIndex, checks, beam, overlapElongation);
            double sleeved = GetSleevedSameSpanCapacity(calculator, item, sectionData, criticalMomentStart, criticalMomentEnd, criticalMomentMidSpan, checkedBayIndex, checks, beam, overlapElongation);
            // The larger ratio governs. For example, unsleeved 0.92 and sleeved 0.85 return 0.92.
            return MathHelper.Max(new[] { unsleeved, sleeved });
        }

        /// <summary>
        /// Sleeved arrangement: mid-span from BuildAlternateResult, supports from
        /// BuildSupportResult offset by half the sleeve overlap, and elongation points at each end.
        /// </summary>
        private double GetSleevedSameSpanCapacity(
            ProfileCheckCalculator3 calculator,
            SameSpanData item,
            ProfileChars sectionData,
            double criticalMomentStart,
            double criticalMomentEnd,
            double criticalMomentMidSpan,
            int checkedBayIndex,
            ProfileCheckCalculator3.CheckParameters[] checks,
            double beam,
            OverlapElongation overlapElongation)
        {
            var midSpan = BuildAlternateResult(item.BayLength, criticalMomentMidSpan, checkedBayIndex, overlapElongation);
            // Half of the overlap goes to each support result. For example, an overlap of 800
            // gives an offset of 400 at the start support and 400 at the end support.
            double overlap = sectionData.GetSleevedOverlap();
            var supportStart = BuildSupportResult(item.BayLength, criticalMomentStart, overlap / 2, overlapElongation);
            // The mid-span moment is recomputed from the structural system with a final argument
            // of 0. Its first entry's M overwrites MedMkp on the result built above, so the
            // returned list must hold at least one entry.
            IList<SectionForces> resultsMidSpan = ProfileCheckCalculator3.CreateSectionForces(item.System, criticalMomentMidSpan, item.BayLength, checkedBayIndex, 0);
            midSpan.MedMkp = resultsMidSpan[0].M;
            var supportEnd = BuildSupportResult(item.BayLength, criticalMomentEnd, overlap / 2, overlapElongation);
            var pointStart = BuildElongationPoint(item.BayLength, criticalMomentStart, checkedBayIndex, overlapElongation);
            // The end side uses BuildElongationPointCopy rather than BuildElongationPoint. Keep
            // this pairing if either builder changes.
            var pointEnd = BuildElongationPointCopy(item.BayLength, criticalMomentEnd, checkedBayIndex, overlapElongation);
            // The start and end interactions share the same mid-span result and differ only in
            // their support and elongation inputs.
            var startInteraction = calculator.CalculateMaxBiaxialInteraction(sectionData, supportStart, midSpan, pointStart, beam, checks);
            var endInteraction = calculator.CalculateMaxBiaxialInteraction(sectionData, supportEnd, midSpan, pointEnd, beam, checks);
            // Item1 and Item2 of both tuples are treated alike, so the helper returns the single
            // largest of the four values.
            return MathHelper.Max(new[] { startInteraction.Item1, endInteraction.Item1, startInteraction.Item2, endInteraction.Item2 });
        }

        /// <summary>
        /// Unsleeved arrangement: mid-span from BuildStandardResult, support-side moments from
        /// BuildMomentResult, which takes no overlap length, and flange-overlap results at each
        /// end.
        /// </summary>
        private double GetUnsleevedSameSpanCapacity(
            ProfileCheckCalculator3 calculator,
            SameSpanData item,
            ProfileChars sectionData,
            double criticalMomentStart,
            double criticalMomentEnd,
            double criticalMomentMidSpan,
            int checkedBayIndex,
            ProfileCheckCalculator3.CheckParameters[] checks,
            double beam,
            OverlapElongation overlapElongation)
        {
            var midSpan = BuildStandardResult(item.BayLength, criticalMomentMidSpan, checkedBayIndex, overlapElongation);
            var momentStart = BuildMomentResult(item.BayLength, criticalMomentStart, overlapElongation);
            IList<SectionForces> resultsMidSpan = ProfileCheckCalculator3.CreateSectionForces(item.System, criticalMomentMidSpan, item.BayLength, checkedBayIndex, 0);
            // As in the sleeved helper, MedMkp is replaced by the first section-force moment at
            // position 0.
            midSpan.MedMkp = resultsMidSpan[0].M;
            var momentEnd = BuildMomentResult(item.BayLength, criticalMomentEnd, overlapElongation);
            var overlapStart = BuildFlangeOverlapResult(item.BayLength, criticalMomentStart, checkedBayIndex, overlapElongation);
            // The end side uses the Alt variant of the flange-overlap builder, matching the
            // start/end split used by the other helpers.
            var overlapEnd = BuildFlangeOverlapResultAlt(item.BayLength, criticalMomentEnd, checkedBayIndex, overlapElongation);
            var startInteraction = calculator.CalculateMaxBiaxialInteraction(sectionData, momentStart, midSpan, overlapStart, beam, checks);
            var endInteraction = calculator.CalculateMaxBiaxialInteraction(sectionData, momentEnd, midSpan, overlapEnd, beam, checks);
            // The largest of the two ends' paired values is this arrangement's capacity figure.
            return MathHelper.Max(new[] { startInteraction.Item1, endInteraction.Item1, startInteraction.Item2, endInteraction.Item2 });
        }

        /// <summary>
        /// Same flow as ComputeSameSpanMaxCapacity, but with end-span coefficients and the extended
        /// load factors. It compares the unsleeved and the Heb-based arrangements.
        /// </summary>
        private double ComputeAlternateSameSpanMaxCapacity(
            ProfileCheckCalculator3 calculator,
            SameSpanData item,
            ProfileChars sectionData,
            double criticalMomentStart,
            double criticalMomentEnd,
            double criticalMomentMidSpan,
            bool isPositiveMoment,
            int checkedBayIndex,
            double beam,
            OverlapElongation overlapElongation,
            double? loadOutput = null)
        {
            SameSpanDataCalculationSettings thisIteration = new SameSpanDataCalculationSettings
            {
                CustomMcrCoef = item.CalculationSettings.CustomMcrCoef,
                AlphaZg = item.CalculationSettings.AlphaZg,
                Kw = 1,
                CheckedConditions = item.CalculationSettings.CheckedConditions,
                Distorsion = item.CalculationSettings.Distorsion,
                C1i = item.CalculationSettings.C1i,
                C1e = item.CalculationSettings.C1e,
                C2i = item.CalculationSettings.C2i,
                C2e = item.CalculationSettings.C2e,
                C3i = item.CalculationSettings.C3i,
                C3e = item.CalculationSettings.C3e
            };
            // End-span coefficients for the checked bay, built with the Kw-fixed settings copy
            // above.
            IEnumerable<LoadSet> coefficients = GetEndSpanCoefficients(checkedBayIndex, thisIteration);
            // GetLoadFactorsExtended replaces the combined factors. Materialising again keeps the
            // flagged objects identical for both helpers.
            ProfileCheckCalculator3.CheckParameters[] checks = ConvertRows(coefficients, sectionData, thisIteration, isPositiveMoment, GetLoadFactorsExtended, checkedBayIndex).ToArray();
            foreach (var check in checks)
            {
                check.ExLengthForLtb = true;
            }

            // Like the first entry point, each helper returns a four-way maximum and this method
            // keeps the larger of the two.
            double unsleeved = GetAlternateUnsleevedCapacity(calculator, item, sectionData, criticalMomentStart, criticalMomentEnd, criticalMomentMidSpan, checkedBayIndex, checks, beam, overlapElongation);
            double heb = GetHebSameSpanCapacity(calculator, item, sectionData, criticalMomentStart, criticalMomentEnd, criticalMomentMidSpan, checkedBayIndex, checks, beam, overlapElongation);
            return MathHelper.Max(new[] { unsleeved, heb });
        }

        /// <summary>
        /// Unsleeved end-span arrangement: supports are represented by shear results instead of
        /// moment results, and the overlap builders differ from the flange-overlap ones.
        /// </summary>
        private double GetAlternateUnsleevedCapacity(
            ProfileCheckCalculator3 calculator,
            SameSpanData item,
            ProfileChars sectionData,
            double criticalMomentStart,
            double criticalMomentEnd,
            double criticalMomentMidSpan,
            int checkedBayIndex,
            ProfileCheckCalculator3.CheckParameters[] checks,
            double beam,
            OverlapElongation overlapElongation)
        {
            var midSpan = BuildStandardResult(item.BayLength, criticalMomentMidSpan, checkedBayIndex, overlapElongation);
            // BuildShearResult takes no overlap length, so nothing is offset at the supports.
            var shearStart = BuildShearResult(item.BayLength, criticalMomentStart, overlapElongation);
            IList<SectionForces> resultsMidSpan = ProfileCheckCalculator3.CreateSectionForces(item.System, criticalMomentMidSpan, item.BayLength, checkedBayIndex, 0);
            // MedMkp again comes from the first section-force entry rather than from the builder.
            midSpan.MedMkp = resultsMidSpan[0].M;
            var shearEnd = BuildShearResult(item.BayLength, criticalMomentEnd, overlapElongation);
            var overlapStart = BuildOverlapResult(item.BayLength, criticalMomentStart, checkedBayIndex, overlapElongation);
            // The start and end overlap results come from separate builders, BuildOverlapResult
            // and BuildOverlapResultAlt.
            var overlapEnd = BuildOverlapResultAlt(item.BayLength, criticalMomentEnd, checkedBayIndex, overlapElongation);
            var startInteraction = calculator.CalculateMaxBiaxialInteraction(sectionData, shearStart, midSpan, overlapStart, beam, checks);
            var endInteraction = calculator.CalculateMaxBiaxialInteraction(sectionData, shearEnd, midSpan, overlapEnd, beam, checks);
            return MathHelper.Max(new[] { startInteraction.Item1, endInteraction.Item1, startInteraction.Item2, endInteraction.Item2 });
        }

        /// <summary>
        /// Heb-based arrangement: like the sleeved helper, but with support results from
        /// BuildAbsoluteResult and the overlap length from GetHebOverlap.
        /// </summary>
        private double GetHebSameSpanCapacity(
            ProfileCheckCalculator3 calculator,
            SameSpanData item,
            ProfileChars sectionData,
            double criticalMomentStart,
            double criticalMomentEnd,
            double criticalMomentMidSpan,
            int checkedBayIndex,
            ProfileCheckCalculator3.CheckParameters[] checks,
            double beam,
            OverlapElongation overlapElongation)
        {
            var midSpan = BuildAlternateResult(item.BayLength, criticalMomentMidSpan, checkedBayIndex, overlapElongation);
            // This overlap length is split evenly between the two supports, just as the sleeved
            // overlap is.
            double overlap = sectionData.GetHebOverlap();
            var supportStart = BuildAbsoluteResult(item.BayLength, criticalMomentStart, overlap / 2, overlapElongation);
            IList<SectionForces> resultsMidSpan = ProfileCheckCalculator3.CreateSectionForces(item.System, criticalMomentMidSpan, item.BayLength, checkedBayIndex, 0);
            // Overwrites the builder's MedMkp with the recomputed mid-span moment.
            midSpan.MedMkp = resultsMidSpan[0].M;
            var supportEnd = BuildAbsoluteResult(item.BayLength, criticalMomentEnd, overlap / 2, overlapElongation);
            var elongationStart = BuildElongationResult(item.BayLength, criticalMomentStart, checkedBayIndex, overlapElongation);
            // The end side uses BuildElongationResultAlt, paired with BuildElongationResult at the
            // start.
            var elongationEnd = BuildElongationResultAlt(item.BayLength, criticalMomentEnd, checkedBayIndex, overlapElongation);
            var startInteraction = calculator.CalculateMaxBiaxialInteraction(sectionData, supportStart, midSpan, elongationStart, beam, checks);
            var endInteraction = calculator.CalculateMaxBiaxialInteraction(sectionData, supportEnd, midSpan, elongationEnd, beam, checks);
            // Returns the largest of the four interaction values from the two ends.
            return MathHelper.Max(new[] { startInteraction.Item1, endInteraction.Item1, startInteraction.Item2, endInteraction.Item2 });
        }
    }
}
