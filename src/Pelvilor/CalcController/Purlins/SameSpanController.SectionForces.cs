/*
 * Turns finite-element results for a four-bay purlin run into per-section forces and folds
 * governing serviceability deflections into profile results. BuildSectionForcesAndDeflections
 * reads one critical combination's bay and support results and lays them out as eleven sections.
 * ApplyCombinations passes each critical combination to ApplyCombination, which updates
 * DeflectionD or DeflectionU in the first three ProfileResult entries in place, so results needs
 * at least three entries and keeps values between combinations. The copy helpers move down-load or
 * uplift values between ProfileResult objects along with the combination behind them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel.Purlins;
using CI;
using Pelvilor.CalcController.Checks;

namespace Pelvilor.CalcController.Purlins
{
	public partial class SameSpanController : CalculationController
	{
		/// <summary>
		/// Uses bays 0 to 3 and supports 1 to 4, with support 0 unread; support k pairs its right
		/// forces with the moment demand at spans[k-1].OverlapEnd and its left forces with the
		/// secondary demand at spans[k].OverlapBeg. A null isUpSideLoadedPairs leaves every bay
		/// flag false, and spans must hold four entries.
		/// </summary>
		internal static (IList<SectionForces> list, IList<NegativeDeflectionInfo> neg6P) BuildSectionForcesAndDeflections(IDangerousCombinationUlsSls globalCombinationCritical, VariableSpanFemResultsService variableSpanFemResults, VariableSpanData variableSpanData, bool[] isUpSideLoadedPairs = null)
		{
			var spans = variableSpanData.GetActualBays();
			var baysResults = variableSpanFemResults.GetResults(globalCombinationCritical) as VariableSpanFemResultsService.ResultsContainer;
			var UseLimitStateForNegFifthPoint = baysResults.Bays;
			var ffh = UseLimitStateForNegFifthPoint[0];
			var fh = UseLimitStateForNegFifthPoint[1];
			var h = UseLimitStateForNegFifthPoint[2];
			var th = UseLimitStateForNegFifthPoint[3];
			var CHUVFS = baysResults.Supports;
			var CHVFS = CHUVFS[1];
			var CSVFS = CHUVFS[2];
			var CTVFS = CHUVFS[3];
			var CWVFS = CHUVFS[4];
			var span1 = spans[0];
			var span2 = spans[1];
			var span3 = spans[2];
			var span4 = spans[3];
			var isUplift1 = false;
			var isUplift2 = false;
			var isUplift3 = false;
			var isUplift4 = false;
			if (isUpSideLoadedPairs != null)
			{
				isUplift1 = isUpSideLoadedPairs[0];
				isUplift2 = isUpSideLoadedPairs[1];
				isUplift3 = isUpSideLoadedPairs[2];
				isUplift4 = isUpSideLoadedPairs[2];
			}

			// Entries run right side of support k, bay k-1, left side of support k, ending with
			// support 4's right side and bay 3; only entry 0 passes true as the third argument.
			var list = new SectionForces[]
			{
				new SectionForces(0, true, true, CHVFS.RightForces[4], CHVFS.RightForces[2], ComputeMomentDemand(CHVFS, span1.OverlapEnd), 0),
				new SectionForces(1, false, true, ResolveMomentValue(ffh, isUplift1), ResolveDominantValue(ffh, isUplift1), 0, 0),
				new SectionForces(2, true, false, CHVFS.LeftForces[4], CHVFS.LeftForces[2], ComputeSecondaryMomentDemand(CHVFS, span2.OverlapBeg), 0),
				new SectionForces(3, true, false, CSVFS.RightForces[4], CSVFS.RightForces[2], ComputeMomentDemand(CSVFS, span2.OverlapEnd), 0),
				new SectionForces(4, false, false, ResolveMomentValue(fh, isUplift2), ResolveDominantValue(fh, isUplift2), 0, 0),
				new SectionForces(5, true, false, CSVFS.LeftForces[4], CSVFS.LeftForces[2], ComputeSecondaryMomentDemand(CSVFS, span3.OverlapBeg), 0),
				new SectionForces(6, true, false, CTVFS.RightForces[4], CTVFS.RightForces[2], ComputeMomentDemand(CTVFS, span3.OverlapEnd), 0),
				new SectionForces(7, false, false, ResolveMomentValue(h, isUplift3), ResolveDominantValue(h, isUplift3), 0, 0),
				new SectionForces(8, true, false, CTVFS.LeftForces[4], CTVFS.LeftForces[2], ComputeSecondaryMomentDemand(CTVFS, span4.OverlapBeg), 0),
				new SectionForces(9, true, false, CWVFS.RightForces[4], CWVFS.RightForces[2], ComputeMomentDemand(CWVFS, span4.OverlapEnd), 0),
				new SectionForces(10, false, false, ResolveMomentValue(th, isUplift4), ResolveDominantValue(th, isUplift4), 0, 0),
			};

			// Only bays 0 to 2 supply negative-deflection info.
			var neg6P = new NegativeDeflectionInfo[]
			{
				baysResults.Bays[0].NegativeDeflection,
				baysResults.Bays[1].NegativeDeflection,
				baysResults.Bays[2].NegativeDeflection
			};

			return (list, neg6P);
		}

		/// <summary>
		/// Copies C1D to C7D and DeflectionD and records the combination as the critical down-load
		/// one.
		/// </summary>
		static void CopyDownLoadResults(ProfileResult source, ProfileResult target, CombinationCritical criticalCombination)
		{
			target.C1D = source.C1D;
			target.C2D = source.C2D;
			target.C3D = source.C3D;
			target.C4D = source.C4D;
			target.C5D = source.C5D;
			target.C6D = source.C6D;
			target.C7D = source.C7D;
			target.DeflectionD = source.DeflectionD;

			// A Deflection2 within 1e-09 of zero leaves the target's existing value in place.
			if (!source.Deflection2.IsZero(1e-09))
			{
				target.Deflection2 = source.Deflection2;
			}

			target.CombinationCriticalDownLoad = criticalCombination;
		}

		/// <summary>
		/// Uplift counterpart of CopyDownLoadResults, with the same zero guard on Deflection2.
		/// </summary>
		static void CopyUpliftResults(ProfileResult source, ProfileResult target, CombinationCritical criticalCombination)
		{
			target.C1U = source.C1U;
			target.C2U = source.C2U;
			target.C3U = source.C3U;
			target.C4U = source.C4U;
			target.C5U = source.C5U;
			target.C6U = source.C6U;
			target.C7U = source.C7U;
			target.DeflectionU = source.DeflectionU;

			if (!source.Deflection2.IsZero(1e-09))
			{
				target.Deflection2 = source.Deflection2;
			}

			target.CombinationCriticalUplift = criticalCombination;
		}

		/// <summary>
		/// Each combination updates the same results entries, so earlier combinations form the
		/// baseline for later ones.
		/// </summary>
		void ApplyCombinations(SameSpanData data, IList<ProfileResult> results, VariableSpanFemResultsService variableSpanFemResults, IList<CombinationCritical> combinationCriticalList)
		{
			foreach (var combination in combinationCriticalList)
			{
				ApplyCombination(data, results, variableSpanFemResults, combination);
			}
		}

		void ApplyCombination(SameSpanData data, IList<ProfileResult> results, VariableSpanFemResultsService variableSpanFemResults, CombinationCritical combinationCritical)
		{
			// Without deformation data the combination is skipped entirely, including the
			// negative-deflection step.
			if (!variableSpanFemResults.HasDeformation(combinationCritical.Index))
			{
				return;
			}

			if (combinationCritical.LoadSituation == LoadSituationType.UDP)
			{
				if (combinationCritical.CombinationType == CombinationType.SLS)
				{
					var bayResults = variableSpanFemResults.GetBaysDeformations(combinationCritical.Index);
					// Each data entry's first four bays are reduced to the minimum and maximum of
					// Values[0][2] over their sections; the loop below then takes, per bay, the
					// extreme across entries, e.g. bay 0 minima of -8 and -11 give -11.
					var minHorizontalDeflectionsDown = bayResults.Data.Select(f => f.DataBay.Take(4).Select(b => b.Sections.Min(s => s.Values[0][2])).ToArray()).ToArray();
					var maxHorizontalDeflectionsUp = bayResults.Data.Select(f => f.DataBay.Take(4).Select(b => b.Sections.Max(s => s.Values[0][2])).ToArray()).ToArray();
					float[] minFinalDeflectionsDown = new float[4];
					float[] maxFinalDeflectionsUp = new float[4];
					for (int i = 0; i < 4; i++)
					{
						minFinalDeflectionsDown[i] = minHorizontalDeflectionsDown.Min(h => h[i]);
						maxFinalDeflectionsUp[i] = maxHorizontalDeflectionsUp.Max(h => h[i]);
					}

					// Bays 0 and 1 update their own entries, while bays 2 and 3 fold into M and go
					// to results[2].
					for (int i = 0; i < 2; i++)
					{
						float sn = MathHelper.MaxAbs(minFinalDeflectionsDown[i], maxFinalDeflectionsUp[i]);
						results[i].DeflectionD = MathHelper.MaxAbs(results[i].DeflectionD, -sn);
					}

					var M = 0.0;
					for (int i = 2; i < minFinalDeflectionsDown.Length; i++)
					{
						float sn = MathHelper.MaxAbs(minFinalDeflectionsDown[i], maxFinalDeflectionsUp[i]);
						M = MathHelper.MaxAbs(M, sn);
					}

					results[2].DeflectionD = MathHelper.MaxAbs(results[2].DeflectionD, -M);
				}
			}

			if (combinationCritical.LoadSituation == LoadSituationType.WUPL)
			{
				if (combinationCritical.CombinationType == CombinationType.SLS)
				{
					var bayResults = variableSpanFemResults.GetBaysDeformations(combinationCritical.Index);
					// SelectMany flattens the first four bays of every data entry into one array,
					// so with two entries fh holds eight values: indices 0 and 1 are the first
					// entry's bays 0 and 1, and indices 2 to 7 all fold into results[2].
					var fh = bayResults.Data.SelectMany(f => f.DataBay.Take(4)).Select(f => f.Sections.Max(s => s.Values[0][2])).ToArray();
					var inhFSNI = bayResults.Data.SelectMany(f => f.DataBay.Take(4)).Select(f => f.Sections.Min(s => s.Values[0][2])).ToArray();
					for (int i = 0; i < 2; i++)
					{
						// The stored value is compared with the new one negated, so the governing
						// deflection builds up across all critical combinations.
						var deflectionStepMinMax = MathHelper.MaxAbs(fh[i], inhFSNI[i]);
						results[i].DeflectionU = MathHelper.MaxAbs(results[i].DeflectionU, -deflectionStepMinMax);
					}

					var M = 0.0;
					for (int i = 2; i < fh.Length; i++)
					{
						var absMaxValue = MathHelper.MaxAbs(fh[i], inhFSNI[i]);
						M = MathHelper.MaxAbs(M, absMaxValue);
					}

					results[2].DeflectionU = MathHelper.MaxAbs(results[2].DeflectionU, -M);
				}
			}

			// Runs for every combination with deformation data, whatever its load situation or
			// type.
			ApplyNegativeDeflections(data, variableSpanFemResults, results, combinationCritical.Index);
		}
	}
}
