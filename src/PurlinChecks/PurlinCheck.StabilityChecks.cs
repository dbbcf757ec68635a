/*
 * Runs stability checks for a same-span purlin. Two entry methods each copy the span's calculation
 * settings with Kw forced to 1.0. They turn the interior or end load sets into check parameters
 * flagged for buckling length, then return the larger of two sub-checks. Each sub-check builds one
 * StabilityLoadData, sets its MedMkp from the first entry of CreateSectionForces, and calls
 * CalculateMaxBiaxialInteraction once with Sxey-based data and once with Sxez-based data, keeping
 * the largest of the four values returned. BuildMomentDiagram and BuildReversedMomentDiagram give
 * end and span moments for load-case indices 0 to 4 and throw for any other index.
 */
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PurlinChecks {
    internal sealed partial class PurlinCheck : PurlinReportBase {

		/// <summary>
		/// Takes the interior load sets, weights them with GetWebFactors, and returns the larger of
		/// ComputeEndSpanCheck and ComputeLateralTorsionalCheck. Both sub-checks receive the same
		/// momenta array.
		/// </summary>
		private double ComputeGoverningCheck(
            ProfileCheckCalculator3 purlin, 
            SameSpanData sameSpanData, 
            ProfileChars ch, 
            double Sxey, 
            double Sxez, 
            double Iw, 
            bool isLinearInterpolation, 
            int loadCaseIndex,
            double n,
            double? customMcrCoef = null)
		{
			// Builds a new settings object, so sameSpanData's own settings are left unchanged. The
			// listed values are copied, but Kw is always 1.0 whatever the input holds. Properties
			// not listed keep the type's defaults.
			var calculationSettings = new SameSpanDataCalculationSettings
			{
				CustomMcrCoef = sameSpanData.CalculationSettings.CustomMcrCoef,
				AlphaZg = sameSpanData.CalculationSettings.AlphaZg,
				CheckedConditions = sameSpanData.CalculationSettings.CheckedConditions,
				Kw = 1.0,
				Distorsion = sameSpanData.CalculationSettings.Distorsion,
				C1i = sameSpanData.CalculationSettings.C1i,
				C1e = sameSpanData.CalculationSettings.C1e,
				C2i = sameSpanData.CalculationSettings.C2i,
				C2e = sameSpanData.CalculationSettings.C2e,
				C3i = sameSpanData.CalculationSettings.C3i,
				C3e = sameSpanData.CalculationSettings.C3e,
			};

			IEnumerable<PurlinReportBase.LoadSet> esDcoms = GetSameSpanInteriorSets(loadCaseIndex, calculationSettings);

			// These are plain aliases, and the same objects are passed on to ConvertRows.
			// isLinearInterpolation goes in the isZedEffective slot.
			var profileChars = ch;
			var dataWidthCalc = calculationSettings;
			var isZedEffective = isLinearInterpolation;

			// ToArray materialises the rows once, so the flag loop below and both sub-checks work
			// on the same CheckParameters instances.
			ProfileCheckCalculator3.CheckParameters[] momenta = ConvertRows(
				esDcoms,
				profileChars,
				dataWidthCalc,
				isZedEffective,
				GetWebFactors,
				loadCaseIndex
			).ToArray();

			foreach (var m in momenta)
			{
				// Set on every row before either sub-check runs. Because the array is shared, both
				// checks see the flag.
				m.ExLengthForLtb = true;
			}

			var M1 = ComputeEndSpanCheck(purlin, sameSpanData, ch, Sxey, Sxez, Iw, loadCaseIndex, momenta, n);
			var M2 = ComputeLateralTorsionalCheck(purlin, sameSpanData, ch, Sxey, Sxez, Iw, loadCaseIndex, momenta, n);

			return MathHelper.Max(M1, M2);
		}

		private double ComputeLateralTorsionalCheck(
            ProfileCheckCalculator3 purlin, 
            SameSpanData sameSpanData, 
            ProfileChars ch, 
            double Sxey, 
            double Sxez, 
            double Iw, 
            int loadCaseIndex,
            ProfileCheckCalculator3.CheckParameters[] momenta,
			double n)
		{
			// The StabilityLoadData built here is passed to both interaction calls below, so both
			// use the same MedMkp.
			ProfileCheckCalculator3.StabilityLoadData computeData = null;
			computeData = BuildSectionForcesC(sameSpanData.BayLength, Iw, loadCaseIndex);

			var sleevedOverlap = ch.GetSleevedOverlap();
			// Built from Sxey with half of the sleeved overlap. The Sxez counterpart is built the
			// same way further down.
			var safetyFactor = BuildMidspanForces(sameSpanData.BayLength, Sxey, sleevedOverlap / 2.0);

			var sectionForces = ProfileCheckCalculator3.CreateSectionForces(sameSpanData.System, Iw, sameSpanData.BayLength, loadCaseIndex, 0);
			// Set after the builder returns, so any MedMkp the builder left is replaced by the
			// moment of the first section-force entry.
			computeData.MedMkp = sectionForces[0].M;

			var realPosEsAtLastPosition1 = BuildMidspanForces(sameSpanData.BayLength, Sxez, sleevedOverlap / 2.0);

			var realNegEsAtRightDcom1 = BuildMomentDiagram(sameSpanData.BayLength, Sxey, loadCaseIndex);
			var realPosEsAtRightDcom1 = BuildMomentDiagram(sameSpanData.BayLength, Sxez, loadCaseIndex);

			// The Sxey pair and the Sxez pair are checked separately. Item1 and Item2 of each
			// tuple both count towards the result.
			var resM2_N1_Mx11 = purlin.CalculateMaxBiaxialInteraction(ch, safetyFactor, computeData, realNegEsAtRightDcom1, n, momenta);
			var resM3_N1_Mx22 = purlin.CalculateMaxBiaxialInteraction(ch, realPosEsAtLastPosition1, computeData, realPosEsAtRightDcom1, n, momenta);

			// Returns the largest of the four values. Any one governing value decides the outcome.
			return MathHelper.Max(
				resM2_N1_Mx11.Item1,
				resM3_N1_Mx22.Item1,
				resM2_N1_Mx11.Item2,
				resM3_N1_Mx22.Item2
			);
		}

		private double ComputeEndSpanCheck(
            ProfileCheckCalculator3 purlin, 
            SameSpanData sameSpanData, 
            ProfileChars ch, 
            double Sxey, 
            double Sxez, 
            double Iw, 
            int loadCaseIndex,
            ProfileCheckCalculator3.CheckParameters[] momenta,
			double n)
		{
			ProfileCheckCalculator3.StabilityLoadData computeData = null;
			// Uses the B builder and symmetric forces instead of the C builder and midspan forces
			// used in ComputeLateralTorsionalCheck.
			computeData = BuildSectionForcesB(sameSpanData.BayLength, Iw, loadCaseIndex);

			var realNegEsAtRightDcom1 = BuildSymmetricForces(sameSpanData.BayLength, Sxey);

			var sectionForces = ProfileCheckCalculator3.CreateSectionForces(sameSpanData.System, Iw, sameSpanData.BayLength, loadCaseIndex, 0);
			computeData.MedMkp = sectionForces[0].M;

			var realPosEsAtRightDcom1 = BuildSymmetricForces(sameSpanData.BayLength, Sxez);
			// The reversed diagram gives mirrored end moments. Example: for load case 3 it places
			// the span moment at 0.5L in Mh0 and at 0.25L in Mh1.
			var realNegEsAtLeftDcom1 = BuildReversedMomentDiagram(sameSpanData.BayLength, Sxey, loadCaseIndex);
			var realPosEsAtLeftDcom1 = BuildReversedMomentDiagram(sameSpanData.BayLength, Sxez, loadCaseIndex);

			var resM2_N1_Mx11 = purlin.CalculateMaxBiaxialInteraction(ch, realNegEsAtRightDcom1, computeData, realNegEsAtLeftDcom1, n, momenta);
			var resM3_N1_Mx22 = purlin.CalculateMaxBiaxialInteraction(ch, realPosEsAtRightDcom1, computeData, realPosEsAtLeftDcom1, n, momenta);

			return MathHelper.Max(
				resM2_N1_Mx11.Item1,
				resM3_N1_Mx22.Item1,
				resM2_N1_Mx11.Item2,
				resM3_N1_Mx22.Item2
			);
		}

        /// <summary>
        /// Treats q as a line load on span L. Lcr comes from DivideByCount, Ms is always qL²/16 and
        /// MsRelPos is always 0.5. Mh0 is −qL²/16 for every valid case.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildMomentDiagram(double L, double q, int loadCaseIndex)
        {
            // Computed before the switch, so it runs even when the index later throws.
            double d = ProfileCheckCalculator3.DivideByCount(L, loadCaseIndex, null);

            double es1;
            double es2;
            double es4;
            double es5;
            {
                double MsagMax = 0.0625 * q * L * L;
                double R = q * L / 2.0;

                es4 = 0.0625 * q * L * L;

                switch (loadCaseIndex)
                {
                    case 0:
                        es1 = es2 = -MsagMax;
                        es5 = 0.5;
                        break;
                    case 1:
                        es2 = es4;
                        es1 = -0.0625 * q * L * L;
                        es5 = 0.5;
                        break;
                    case 2:
                        es1 = -0.0625 * q * L * L;
                        var x = 0.6666666666666666 * L;
                        // R·x − q·x²/2 equals q·x·(L−x)/2, the simply supported span moment at x,
                        // shifted down by qL²/16. Example with q=1 and L=6: R=3 and x=4, giving 12
                        // − 8 − 2.25 = 1.75, which is about 0.0486qL².
                        es2 = R * x - q * x * x / 2.0 - MsagMax;
                        es5 = 0.5;
                        break;
                    case 3:
                        x = 0.75 * L;
                        // At x=0.75L this gives 0.09375qL² − 0.0625qL² = 0.03125qL².
                        es2 = R * x - q * x * x / 2.0 - MsagMax;
                        es1 = -0.0625 * q * L * L;
                        es5 = 0.5;
                        break;
                    case 4:
                        es1 = -0.0625 * q * L * L;
                        x = 0.8 * L;
                        // At x=0.8L this gives 0.08qL² − 0.0625qL² = 0.0175qL².
                        es2 = R * x - q * x * x / 2.0 - MsagMax;
                        es5 = 0.5;
                        break;
                    default:
                        // Only load-case indices 0 to 4 have a moment pattern. Any other index
                        // stops the whole check.
                        throw new NotImplementedException();
                }
            }

            var res = new ProfileCheckCalculator3.StabilityLoadData();
            res.Lcr = d;
            res.Mh0 = es1;
            res.Mh1 = es2;
            res.Ms = es4;
            res.MsRelPos = es5;
            return res;
        }

		/// <summary>
		/// Same shape as BuildMomentDiagram, but for cases 2 to 4 both end values come from the
		/// shifted span moment instead of a fixed −qL²/16 at Mh0.
		/// </summary>
		private static ProfileCheckCalculator3.StabilityLoadData BuildReversedMomentDiagram(double L, double q, int loadCaseIndex)
		{
			double d = ProfileCheckCalculator3.DivideByCount(L, loadCaseIndex, null);

			double es1;
			double es2;
			double es4;
			double es5;
			{
				double MsagMax = 0.0625 * q * L * L;
				double R = q * L / 2.0;

				es4 = 0.0625 * q * L * L;

				switch (loadCaseIndex)
				{
					case 0:
						es1 = es2 = -MsagMax;
						es5 = 0.5;
						break;
					case 1:
						es2 = 0.0625 * q * L * L;
						es1 = -0.0625 * q * L * L;
						// This reassigns the same qL²/16 value that es4 already holds.
						es4 = MsagMax;
						es5 = 0.5;
						break;
					case 2:
						var x = 0.3333333333333333 * L;
						// At L/3 and 2L/3 the span moment q·x·(L−x)/2 is the same qL²/9, so Mh0
						// and Mh1 are equal, each about 0.0486qL².
						es1 = R * x - q * x * x / 2.0 - MsagMax;
						x = 0.6666666666666666 * L;
						es2 = R * x - q * x * x / 2.0 - MsagMax;
						es5 = 0.5;
						break;
					case 3:
						x = 0.25 * L;
						es2 = R * x - q * x * x / 2.0 - MsagMax;
						x = 0.5 * L;
						// At 0.5L this gives 0.125qL² − 0.0625qL² = 0.0625qL², larger than the
						// 0.03125qL² stored in Mh1.
						es1 = R * x - q * x * x / 2.0 - MsagMax;
						es5 = 0.5;
						break;
					case 4:
						x = 0.6 * L;
						es2 = R * x - q * x * x / 2.0 - MsagMax;
						x = 0.4 * L;
						// 0.4L and 0.6L are symmetric about midspan, so both ends get 0.12qL² −
						// 0.0625qL² = 0.0575qL².
						es1 = R * x - q * x * x / 2.0 - MsagMax;
						es5 = 0.5;
						break;
					default:
						throw new NotImplementedException();
				}
			}

			var res = new ProfileCheckCalculator3.StabilityLoadData();
			res.Lcr = d;
			res.Mh0 = es1;
			res.Mh1 = es2;
			res.Ms = es4;
			res.MsRelPos = es5;
			return res;
		}

		/// <summary>
		/// Mirrors ComputeGoverningCheck but uses the end load sets and GetBucklingFactors. It
		/// returns the larger of ComputeSecondaryLateralCheck and ComputeMaxMoment.
		/// </summary>
		private double ComputeSecondaryCheck(
            ProfileCheckCalculator3 purlin, 
            SameSpanData sameSpanData, 
            ProfileChars ch, 
            double Sxey, 
            double Sxez, 
            double Iw, 
            bool isLinearInterpolation, 
            int loadCaseIndex,
            double n,
            double? customMcrCoef = null)
		{
			var calculationSettings = new SameSpanDataCalculationSettings
			{
				CustomMcrCoef = sameSpanData.CalculationSettings.CustomMcrCoef,
				AlphaZg = sameSpanData.CalculationSettings.AlphaZg,
				Kw = 1.0,
				CheckedConditions = sameSpanData.CalculationSettings.CheckedConditions,
				Distorsion = sameSpanData.CalculationSettings.Distorsion,
				C1i = sameSpanData.CalculationSettings.C1i,
				C1e = sameSpanData.CalculationSettings.C1e,
				C2i = sameSpanData.CalculationSettings.C2i,
				C2e = sameSpanData.CalculationSettings.C2e,
				C3i = sameSpanData.CalculationSettings.C3i,
				C3e = sameSpanData.CalculationSettings.C3e,
			};

			IEnumerable<PurlinReportBase.LoadSet> esDcoms = GetSameSpanEndSets(loadCaseIndex, calculationSettings);

			var profileChars = ch;
			var dataWidthCalc = calculationSettings;
			var isZedEffective = isLinearInterpolation;

			ProfileCheckCalculator3.CheckParameters[] momenta = ConvertRows(
				esDcoms,
				profileChars,
				dataWidthCalc,
				isZedEffective,
				GetBucklingFactors,
				loadCaseIndex
			).ToArray();

			foreach (var m in momenta)
			{
				// As in ComputeGoverningCheck, the flag is set on the shared rows before both
				// sub-checks read them.
				m.ExLengthForLtb = true;
			}

			var M1 = ComputeSecondaryLateralCheck(purlin, sameSpanData, ch, Sxey, Sxez, Iw, loadCaseIndex, momenta, n);
			var M2 = ComputeMaxMoment(purlin, sameSpanData, ch, Sxey, Sxez, Iw, loadCaseIndex, momenta, n);

			return MathHelper.Max(M1, M2);
		}

		private double ComputeSecondaryLateralCheck(
            ProfileCheckCalculator3 purlin, 
            SameSpanData sameSpanData, 
            ProfileChars ch, 
            double Sxey, 
            double Sxez, 
            double Iw, 
            int loadCaseIndex,
            ProfileCheckCalculator3.CheckParameters[] momenta,
			double n)
		{
			ProfileCheckCalculator3.StabilityLoadData computeData = null;
			// The B builder is shared with ComputeEndSpanCheck, while the D and E builders supply
			// the Sxey and Sxez companion data here.
			computeData = BuildSectionForcesB(sameSpanData.BayLength, Iw, loadCaseIndex);
			var realPosEsAtLastPosition1 = BuildSectionForcesD(sameSpanData.BayLength, Sxey);
			var sectionForces = ProfileCheckCalculator3.CreateSectionForces(sameSpanData.System, Iw, sameSpanData.BayLength, loadCaseIndex, 0);
			// Overwrites MedMkp after the builder, as in the other sub-checks, so both interaction
			// calls below use this value.
			computeData.MedMkp = sectionForces[0].M;
			var realPosEsAtLastPosition2 = BuildSectionForcesD(sameSpanData.BayLength, Sxez);

			var realNegEsAtRightDcom1 = BuildSectionForcesE(sameSpanData.BayLength, Sxey, loadCaseIndex);
			var realPosEsAtRightDcom1 = BuildSectionForcesE(sameSpanData.BayLength, Sxez, loadCaseIndex);

			var resM2_N1_Mx11 = purlin.CalculateMaxBiaxialInteraction(ch, realPosEsAtLastPosition1, computeData, realNegEsAtRightDcom1, n, momenta);
			var resM3_N1_Mx22 = purlin.CalculateMaxBiaxialInteraction(ch, realPosEsAtLastPosition2, computeData, realPosEsAtRightDcom1, n, momenta);

			// Takes the largest of both results from the Sxey interaction and both from the Sxez
			// interaction.
			return MathHelper.Max(
				resM2_N1_Mx11.Item1,
				resM3_N1_Mx22.Item1,
				resM2_N1_Mx11.Item2,
				resM3_N1_Mx22.Item2
			);
		}
	}
}
