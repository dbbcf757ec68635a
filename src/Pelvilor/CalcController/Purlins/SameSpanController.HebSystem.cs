/*
 * Computes purlin check results and support reactions for a same-span system. CalculateResults
 * loops over each span count from the struts and each profile not filtered out. It runs each
 * dangerous combination through PurlinCheck, by either the full combination path or the simple Z/Y
 * path, then reduces the per-combination results to one extreme ULS and one SLS result. It
 * attaches a fire result when one exists and packages everything with reactions into a
 * SameSpanResultsHebSelsalix. The reaction builders create a self-weight case followed by one case
 * per loading, each turned into three nodal vertical reactions; the Selsalix pair follows the same
 * pattern but derives its support terms from overlap-dependent factors instead of fixed
 * coefficients.
 */
using System;
using System.Linq;
using Pelvilor.CalcController.Common;

using Pelvilor.Common;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel;
using System.Collections.Generic;
using PurlinChecks;

namespace Pelvilor.CalcController.Purlins
{
	public partial class SameSpanController : CalculationController
    {
		/// <summary>
		/// Casts the service's results for the combination to SpanResults and reads the bay at
		/// index numberOfLoad; if the results are of another type, the as-cast yields null and the
		/// member access throws a NullReferenceException.
		/// </summary>
		private NegativeDeflectionInfo GetNegativeDeflection(IDangerousCombinationUlsSls dangerousCombination, IFemResultsService femResultsService, int numberOfLoad)
        {
			return (femResultsService.GetResults(dangerousCombination) as SameSpanFemResultsService.SpanResults)
				.Bays[numberOfLoad].NegativeDeflection;
        }

		/// <summary>
		/// Returns the self-weight case first, then one case per loading from GetLoadings, with
		/// nodes numbered from 1 in every case. profileChars must be non-null despite its default,
		/// because it is enumerated unconditionally.
		/// </summary>
		private static IList<LoadCasesReaction3D> BuildReactionsLoadCases(SameSpanData data, int? numberOfLoad = null, IList<ProfileChars> profileChars = null)
		{
			IList<LoadCasesReaction3D> loadCasesReactions3D = new List<LoadCasesReaction3D>();
			LoadCasesReaction3D loadCase = new LoadCasesReaction3D();

			// The SW case itself carries zero-load reactions (every Rz is 0, because all terms
			// scale with loadValue); the actual own weight of each cross-section goes into
			// NodeSWReaction3D below.
			loadCase.NodeReaction3D = BuildSupportReactions(data, 0, 1);
			loadCase.TypeOfLoadCase = TypeOfLoadCase.SW;

			foreach (var profileChar in profileChars)
			{
				var reactionCrossSection = new Reaction3DCrossSection();

				reactionCrossSection.CrossSectionName = profileChar.Name;
				reactionCrossSection.ModelId = 1;

				// Each profile gets its own reaction set from its self-weight, labelled with the
				// profile name so the reactions can be matched to that cross-section.
				var loadValue = PurlinChecks.InputParamsFactory.GetSatelliteSelfWeight(profileChar);

				reactionCrossSection.NodeReaction3D = BuildSupportReactions(data, loadValue, 1);

				loadCase.NodeSWReaction3D.Add(reactionCrossSection);
			}

			loadCasesReactions3D.Add(loadCase);

			foreach (var loadEntry in GetLoadings(data, numberOfLoad))
			{
				var loadCaseReaction = new LoadCasesReaction3D();
				// The loading value is multiplied by LoadWidth before entering the reaction
				// formulas, so the reactions scale linearly with both the loading value and
				// LoadWidth.
				loadCaseReaction.NodeReaction3D = BuildSupportReactions(data, loadEntry.Value * data.LoadWidth, 1);
				loadCaseReaction.TypeOfLoadCase = loadEntry.Key;
				loadCasesReactions3D.Add(loadCaseReaction);
			}

			return loadCasesReactions3D;
		}

		/// <summary>
		/// Returns three reactions for nodes startNodeId, startNodeId + 1 and startNodeId + 2 from
		/// closed-form expressions that are linear in loadValue; each R term is a coefficient × q ×
		/// L² and enters the reactions divided by L. Example with q = 1 and L = 6: qL² = 36, R0 ≈
		/// 3.0883 and R1t2 = R22t3 = 2.25. That gives Ri ≈ 3 − 0.5147 = 2.4853, R1_T2 ≈ 3.5147 +
		/// 3.1397 = 6.6544 and R2_T3 = 3.375 + 2.4853 ≈ 5.8603.
		/// </summary>
		private static List<Reaction3D> BuildSupportReactions(SameSpanData data, double loadValue, int startNodeId)
		{
			var reactions = new List<Reaction3D>();
			Reaction3D loadCaseReactions3D = new Reaction3D();

			double bayLength = data.BayLength;
			double R0 = 0.08578536501672815 * loadValue * bayLength * bayLength;
			// 0.0625 is 1/16; because R1t2 and R22t3 are equal, they cancel in the second term of
			// ReactionR2_T3, leaving qL²/2 − R0 there.
			double R1t2 = 0.0625 * loadValue * bayLength * bayLength;
			double R22t3 = 0.0625 * loadValue * bayLength * bayLength;
			// endMoment is fixed at zero, so it has no effect on ReactionR1_T2.
			int endMoment = 0;

			double ReactionRi = loadValue * bayLength / 2 - R0 / bayLength;
			double ReactionR1_T2 = (loadValue * bayLength * bayLength / 2 + R0) / bayLength
				+ (loadValue * bayLength * bayLength / 2 + R0 - R1t2 - endMoment) / bayLength;
			double ReactionR2_T3 = (loadValue * bayLength * bayLength / 2 + R1t2) / bayLength
				+ (loadValue * bayLength * bayLength / 2 + R1t2 - R22t3 - R0) / bayLength;

			int nodeId = startNodeId;

			loadCaseReactions3D.NodeId = nodeId;
			loadCaseReactions3D.NodeName = nodeId.ToString();
			loadCaseReactions3D.Rz = ReactionRi;
			reactions.Add(loadCaseReactions3D);

			loadCaseReactions3D = new Reaction3D();
			loadCaseReactions3D.NodeId = nodeId + 1;
			loadCaseReactions3D.NodeName = (nodeId + 1).ToString();
			loadCaseReactions3D.Rz = ReactionR1_T2;
			reactions.Add(loadCaseReactions3D);

			loadCaseReactions3D = new Reaction3D();
			loadCaseReactions3D.NodeId = nodeId + 2;
			loadCaseReactions3D.NodeName = (nodeId + 2).ToString();
			loadCaseReactions3D.Rz = ReactionR2_T3;
			reactions.Add(loadCaseReactions3D);

			return reactions;
		}

		/// <summary>
		/// Produces one ULS result (stored as ProfileResultsEnd) and one SLS result (stored as
		/// ProfileResultsInner) per span count and accepted profile, in loop order with spans outer
		/// and profiles inner.
		/// </summary>
		private static SameSpanResultsHebSelsalix CalculateResults(SameSpanData data, InputParams inputs, IList<ProfileChars> profileChars,
			IList<CombinationCritical> dangerousCombinations)
		{
			// Fy and E come from the country's Z-profile data and feed the single calculator
			// passed to every check call below.
			var profile = ProfilesZ.GetInstance(data.CountryCode);

			var profils = new ProfileCheckCalculator3(profile.Fy, profile.E);
			
			double? figureMetRoofDrainage = null;
			double? widthmetRoofDrainage = null;
			NegativeDeflectionInfo negativeDeflectionDataForUlsSls = null;
			// PurlinCheck is disposed at the end of the using block, so all checks and the result
			// assembly happen inside it.
			using (var concreteCalc = new PurlinCheck(data, data.CountryCode))
			{
				var spans = DataTools.GetStrutsCount(data.Struts);

				// The capacity assumes one entry per span count and profile; skipped profiles
				// simply leave part of it unused.
				var combinationsLoadSlu = new List<ProfileResult>(profileChars.Count * spans.Count);
				var combinationsLoadSls = new List<ProfileResult>(profileChars.Count * spans.Count);
				foreach (var item in spans)
				{
					foreach (var profileChar in profileChars)
					{
						// Profiles whose seventh characteristic value exceeds 0.403 are skipped
						// and produce no result entries, so the result lists can be shorter than
						// profiles × spans.
						if (profileChar.Values[6] > 0.403) continue;

						var resultCombinationsUlsSls = new List<(ProfileResult result, NegativeDeflectionInfo negativeDeflectionInfo, double? figure,
							double? width, CombinationCritical dangerousCombination)>();
						var resultCombinationsSls = new List<(ProfileResult result, NegativeDeflectionInfo negativeDeflectionInfo, double? figure,
							double? width, CombinationCritical dangerousCombination)>();
						var fireCombinationsUlsSls = new List<(ProfileResult result, NegativeDeflectionInfo negativeDeflectionInfo, double? figure,
							double? width, CombinationCritical dangerousCombination)>();
						var fireCombinationsSls = new List<(ProfileResult result, NegativeDeflectionInfo negativeDeflectionInfo, double? figure,
							double? width, CombinationCritical dangerousCombination)>();
						foreach (var dang in dangerousCombinations)
						{
							// Fire combinations are evaluated only when fire resistance data
							// exists and reports IsFireResistance; otherwise they are dropped
							// before any calculation.
							if (dang.LoadSituation.IsFire() && (data.FireResistanceData == null || !data.FireResistanceData.IsFireResistance()))
							{
								continue;
							}

							bool fire = dang.LoadSituation.IsFire();

							InputParams inputUlsSls = null;
							InputParams inputSls = null;

							ProfileResult[] resArrayUlsSls = null;
							
							// Extended input or a regular slope uses the combined input and
							// CalculateCombinations; other cases split the input into Z and Y
							// parameter sets and use CalculateSimple. In both paths index 0 of the
							// returned array is taken as the ULS/SLS result and index 1 as the SLS
							// result, so the array must hold at least two entries.
							if (data.IsExtendedInput || data.RoofType == RoofType.RegularSlope)
							{
								inputUlsSls = GetInputParams(data, new List<CombinationCritical> { dang });
								resArrayUlsSls = concreteCalc.CalculateCombinations(profils, inputUlsSls, inputSls, dang, null, profileChar, item);
							}
							else
							{
								inputUlsSls = GetInputParamsZ(data, new List<CombinationCritical> { dang }); 
								inputSls = GetInputParamsY(data, new List<CombinationCritical> { dang }); 
								resArrayUlsSls = concreteCalc.CalculateSimple(profils, inputUlsSls, inputSls, dang, profileChar, item);
							}

							if (data.FireResistanceData != null)
							{
								if (data.FireResistanceData.FireResistanceType != FireResistanceType.None)
								{
									// For a fire combination, ApplyFireResistance receives the
									// same result array, and its entries are then recorded in the
									// fire lists as well as in the ordinary lists below.
									if (fire)
									{
										ApplyFireResistance(
											data,
											null,
											profile,
											profils,
											concreteCalc,
											item,
											profileChar,
											resArrayUlsSls,
											new List<CombinationCritical> { dang },
											dang,
											null,
											null);

										fireCombinationsUlsSls.Add((resArrayUlsSls[0], negativeDeflectionDataForUlsSls, figureMetRoofDrainage, widthmetRoofDrainage, dang));
										fireCombinationsSls.Add((resArrayUlsSls[1], negativeDeflectionDataForUlsSls, figureMetRoofDrainage, widthmetRoofDrainage, dang));
									}
								}
							}

							resultCombinationsUlsSls.Add((resArrayUlsSls[0], negativeDeflectionDataForUlsSls, figureMetRoofDrainage, widthmetRoofDrainage, dang));
							resultCombinationsSls.Add((resArrayUlsSls[1], negativeDeflectionDataForUlsSls, figureMetRoofDrainage, widthmetRoofDrainage, dang));
						}

						//Ze všech kombinací se vybere 1 nejvíce ohrožujicí kombinace a její maximální/minimální výsledky. Takový pro všechny průřezy
						var resMaxUlsSch = CheckResultsHelper.CombineExtremeNew(resultCombinationsUlsSls.ToList());
						var resMaxSls = CheckResultsHelper.CombineExtremeNew(resultCombinationsSls.ToList());

						//Pokud existuje výsledek požární únosnosti, pak se do výsledků nahraje také požární výsledek
						var resultFire = CheckResultsHelper.CombineExtremeFireNew(fireCombinationsUlsSls);
						var resultFireSLs = CheckResultsHelper.CombineExtremeFireNew(fireCombinationsSls);
						// A fire extreme is attached to the matching ordinary extreme only when
						// both the extreme and its ProfileResult are non-null.
						if (resultFire.Item1 != null)
						{
							if (resultFire.Item1.ProfileResult != null)
							{
								resMaxUlsSch.Item1.FireResistance = resultFire.Item1;
							}
						}

						if (resultFireSLs.Item1 != null)
						{
							if (resultFireSLs.Item1.ProfileResult != null)
							{
								resMaxSls.Item1.FireResistance = resultFireSLs.Item1;
							}
						}

						// Only the first item of each extreme tuple is kept in the output lists.
						combinationsLoadSlu.Add(resMaxUlsSch.Item1);
						combinationsLoadSls.Add(resMaxSls.Item1);
					}
				}

				InputParams fireInputs = null;
				// v případě požární únosnosti
				if (data.FireResistanceData != null)
				{
					if (data.FireResistanceData.FireResistanceType != FireResistanceType.None)
					{
						fireInputs = GetInputParamsFR(data, dangerousCombinations);
					}
				}

				var reactions = new LoadCasesModelReaction3D { ReactionsLoadCase = BuildReactionsLoadCases(data, null, profileChars) };

				var results = new SameSpanResultsHebSelsalix();
				
				// ULS extremes become the end results and SLS extremes the inner results; both
				// lists share the same span-then-profile order.
				results.ProfileResultsEnd = combinationsLoadSlu;
				results.ProfileResultsInner = combinationsLoadSls;

				results.Reactions = reactions;
				results.PurlinStability = data.PurlinStability;
				results.System = data.System;
				results.CountryCode = data.CountryCode;
				results.Reactions.ReactionsLoadCase = BuildReactionsLoadCases(data, null, profileChars);
				return results;
			}
		}

		/// <summary>
		/// Mirrors BuildReactionsLoadCases but computes each node set with
		/// BuildSelsalixSupportReactions; profileChars must likewise be non-null.
		/// </summary>
		private static IList<LoadCasesReaction3D> BuildSelsalixReactionsLoadCases(SameSpanData data, int? numberOfLoad = null, IList<ProfileChars> profileChars = null)
		{
			IList<LoadCasesReaction3D> loadCasesReactions3D = new List<LoadCasesReaction3D>();
			var ownWeightCase = new LoadCasesReaction3D
			{
				NodeReaction3D = BuildSelsalixSupportReactions(data, 0, 1),
				TypeOfLoadCase = TypeOfLoadCase.SW
			};

			foreach (var profileChar in profileChars)
			{
				var selfWeight = PurlinChecks.InputParamsFactory.GetSatelliteSelfWeight(profileChar);
				ownWeightCase.NodeSWReaction3D.Add(new Reaction3DCrossSection
				{
					CrossSectionName = profileChar.Name,
					ModelId = 1,
					NodeReaction3D = BuildSelsalixSupportReactions(data, selfWeight, 1)
				});
			}

			loadCasesReactions3D.Add(ownWeightCase);

			foreach (var loadEntry in GetLoadings(data, numberOfLoad))
			{
				loadCasesReactions3D.Add(new LoadCasesReaction3D
				{
					NodeReaction3D = BuildSelsalixSupportReactions(data, loadEntry.Value * data.LoadWidth, 1),
					TypeOfLoadCase = loadEntry.Key
				});
			}

			return loadCasesReactions3D;
		}

		/// <summary>
		/// Follows the same reaction shape as BuildSupportReactions, but the coefficients ME, MF
		/// and MG come from ComputeInfluenceFactors, which is given qL² and the overlap lengths
		/// from CalculationSettings.SelsalixElongation for the first internal support (normal and
		/// long) and the other internal supports. Only ME, MF and MG among its outputs are used
		/// here.
		/// </summary>
		private static List<Reaction3D> BuildSelsalixSupportReactions(SameSpanData data, double loadValue, int startNodeId)
        {
			var reactions = new List<Reaction3D>();
            Reaction3D loadCaseReactions3D = new Reaction3D();

            double bayLength = data.BayLength;
            double uniformLoad = loadValue;
			double uniformLoadBayLength = uniformLoad * bayLength;
			double uniformLoadBayLengthAndLength = uniformLoad * bayLength * bayLength;

			// selsalix overlaps at the supports
			double supportSelsalixSpan = SameSpanDataExtensions.GetSelsalixOverlap(bayLength, data.CalculationSettings.SelsalixElongation.FirstInternalSupport);
			double supportSelsalixSpanLong = SameSpanDataExtensions.GetSelsalixOverlapLong(bayLength, data.CalculationSettings.SelsalixElongation.FirstInternalSupportLong);
			double supportSelsalixSpanTripple = SameSpanDataExtensions.GetSelsalixOverlap(bayLength, data.CalculationSettings.SelsalixElongation.InternalSupport);

			ComputeInfluenceFactors(bayLength, supportSelsalixSpan, supportSelsalixSpanLong, supportSelsalixSpanTripple, uniformLoadBayLengthAndLength,
				out double M1, out double M2b, out double M32min, out double MB, out double MC, out double M3c, out double MD,
				out double M23min, out double ME, out double MF, out double MG);

			double R0 = uniformLoadBayLengthAndLength * ME;
			double R1t2 = uniformLoadBayLengthAndLength * MF;
			double R22t3 = uniformLoadBayLengthAndLength * MG;
			int endMoment = 0;

			double ReactionRi = uniformLoad * bayLength / 2 - R0 / bayLength;
            double ReactionR1_T2 = (uniformLoad * bayLength * bayLength / 2 + R0) / bayLength
				+ (uniformLoad * bayLength * bayLength / 2 + R0 - R1t2 - endMoment) / bayLength;
            // Two variants are computed for the third node: _su subtracts R22t3 and R0 in its
            // second term, while _pr adds R22t3 in its first term and subtracts only R1t2 in its
            // second.
            double ReactionR2_T3_su = (uniformLoad * bayLength * bayLength / 2 + R1t2) / bayLength
				+ (uniformLoad * bayLength * bayLength / 2 + R1t2 - R22t3 - R0) / bayLength;
            double ReactionR2_T3_pr = (uniformLoad * bayLength * bayLength / 2 + R22t3) / bayLength
				+ (uniformLoad * bayLength * bayLength / 2 - R1t2) / bayLength;

            int nodeId = startNodeId;

			loadCaseReactions3D.NodeId = nodeId;
			loadCaseReactions3D.NodeName = nodeId.ToString();
			loadCaseReactions3D.Rz = ReactionRi;
			reactions.Add(loadCaseReactions3D);

            loadCaseReactions3D = new Reaction3D();
			loadCaseReactions3D.NodeId = nodeId+1;
            loadCaseReactions3D.NodeName = (nodeId + 1).ToString();
            loadCaseReactions3D.Rz = ReactionR1_T2;
            reactions.Add(loadCaseReactions3D);

			loadCaseReactions3D = new Reaction3D();
			loadCaseReactions3D.NodeId = nodeId + 2;
            loadCaseReactions3D.NodeName = (nodeId + 2).ToString();

            // For a non-negative _su the larger variant is used, and for a negative _su the
            // smaller one: with _su = 5.0 and _pr = 5.4, Rz is 5.4; with _su = -1.0 and _pr = 0.5,
            // Rz is -1.0.
            if (ReactionR2_T3_su < 0)
                loadCaseReactions3D.Rz = Math.Min(ReactionR2_T3_su, ReactionR2_T3_pr);
            else
                loadCaseReactions3D.Rz = Math.Max(ReactionR2_T3_su, ReactionR2_T3_pr);
			reactions.Add(loadCaseReactions3D);

			return reactions;
		}
	}
}
