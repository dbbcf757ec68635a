/*
 * Builds fire-resistance results for a universal-module member, merges them across load
 * combinations, and adds a point load's effects onto combination section forces.
 * ApplyFireResistance and GetFireResistanceCoefficients each run the checks twice: first with the
 * ambient check calculator, then with a ProfileFireCalculation that takes the ambient results as
 * input. While they run they may switch the shared FireResistanceData.FireResistanceMethod to
 * Performance, and they restore it afterwards. MergeFireResistanceResults folds per-combination
 * results into one envelope and records which combination governs. The two Add*SectionForces
 * helpers change a LoadCaseCombiResults in place.
 */
using Pelvilor.Common;
using Pelvilor.CalcController.Checks;
using PrideZa.Diagnostics;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Profiles;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.Common.Results;
using Pelvilor.DataModel.Universal;
using Pelvilor.CalcController;
using PurlinChecks;

namespace Pelvilor.CalcController.Universal;

public partial class UniversalModuleController : CalculationController
{
	/// <summary>
	/// Fills every paired entry of profileResults with a FireResistance. Ambient results must be
	/// computed first because CalculateAllResistances derives the fire resistances from them. The
	/// method override must be in place before that call, since FireResistanceData is passed in and
	/// read there.
	/// </summary>
	private static void ApplyFireResistance(UniversalData universalData, MemberData memberData, SectionForces3D[] sectionForces, double fireParameterA, double fireParameterB, ProfileCheckCalculator3 checkCalculator, CalcContext calcContext, ProfileChars profileChars, ProfileResult[] profileResults, double coefficient1, double coefficient2, double length, CombinationCritical combinationCritical = null)
	{
		ProfileFireCalculation fireCalculation = new ProfileFireCalculation(new SteelTemperatureCalculator(), fireParameterA, fireParameterB);
		ProfileResult[] ambientResults = calcContext.CheckCombinationLoads(memberData, checkCalculator, sectionForces, coefficient1, coefficient2, 0.0, combinationCritical, null, profileChars, 0, length);
		// The method is saved so the end of this method can put it back. universalData is shared,
		// so the Rk0 override would otherwise leak into later members.
		FireResistanceMethod fireResistanceMethod = universalData.FireResistanceData.FireResistanceMethod;
		// Under Rk0 stability the Performance method is forced, unless a particular command-line
		// switch is present.
		if (!CommandLineArgs.Contains(TextResources.GetText(3718)) && memberData.PurlinStability == StabilityRestriction.Rk0)
		{
			universalData.FireResistanceData.FireResistanceMethod = FireResistanceMethod.Performance;
		}
		// A double profile counts as double here only when its type is not OrderRightLeft.
		bool isDoubleProfile = memberData.DoubleProfile && profileChars.Type != ProfileType.OrderRightLeft;
		FireResistance[] fireResistances = fireCalculation.CalculateAllResistances(profileChars, ambientResults, universalData.FireResistanceData, isDoubleProfile, false);
		ProfileResult[] fireResults = calcContext.CheckCombinationLoads(memberData, fireCalculation, sectionForces, coefficient1, coefficient2, 0.0, combinationCritical, null, profileChars, 0, length);
		// The bound is the shorter of the two arrays, so surplus entries in profileResults are
		// left unchanged.
		for (int i = 0; i < fireResistances.Count() && i < profileResults.Count(); i++)
		{
			profileResults[i].SetResultsTo(0.0);
			profileResults[i].FireResistance = fireResistances[i];
			if (universalData.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
			{
				// Critical-temperature method: keep the ambient check results but take C4U from the fire
				// calculation and drop C4D.
				profileResults[i].FireResistance.ProfileResult = ambientResults[i];
				profileResults[i].FireResistance.ProfileResult.C4D = 0.0;
				profileResults[i].FireResistance.ProfileResult.C4U = fireResults[i].C4U;
			}
			else
			{
				// Every method other than CriticalTemperature takes the fire-calculation result
				// whole.
				profileResults[i].FireResistance.ProfileResult = fireResults[i];
			}
		}
		universalData.FireResistanceData.FireResistanceMethod = fireResistanceMethod;
	}

	/// <summary>
	/// Computes the same way as ApplyFireResistance, but through CalculateUpliftProfileResult. It
	/// only raises C4D/C4U on the existing profileResults[0].FireResistance.ProfileResult and
	/// returns that pair. That FireResistance must already be set, or the access throws.
	/// </summary>
	private static (double, double) GetFireResistanceCoefficients(UniversalData universalData, MemberData memberData, SectionForces3D[] sectionForces, double fireParameterA, double fireParameterB, ProfileCheckCalculator3 checkCalculator, CalcContext calcContext, ProfileChars profileChars, ProfileResult[] profileResults, double coefficient1, double coefficient2, double extraValue1, double extraValue2, CombinationCritical combinationCritical = null)
	{
		ProfileFireCalculation fireCalculation = new ProfileFireCalculation(new SteelTemperatureCalculator(), fireParameterA, fireParameterB);
		ProfileResult[] ambientResults = calcContext.CalculateUpliftProfileResult(memberData, checkCalculator, sectionForces, coefficient1, coefficient2, 0.0, combinationCritical, null, profileChars, extraValue1, extraValue2);
		FireResistanceMethod fireResistanceMethod = universalData.FireResistanceData.FireResistanceMethod;
		// Unlike ApplyFireResistance, no command-line switch can prevent the Rk0 override here.
		if (memberData.PurlinStability == StabilityRestriction.Rk0)
		{
			universalData.FireResistanceData.FireResistanceMethod = FireResistanceMethod.Performance;
		}
		bool isDoubleProfile = memberData.DoubleProfile && profileChars.Type != ProfileType.OrderRightLeft;
		FireResistance[] fireResistances = fireCalculation.CalculateAllResistances(profileChars, ambientResults, universalData.FireResistanceData, isDoubleProfile, false);
		ProfileResult[] fireResults = calcContext.CalculateUpliftProfileResult(memberData, fireCalculation, sectionForces, coefficient1, coefficient2, 0.0, combinationCritical, null, profileChars, extraValue1, extraValue2);
		// C4D is forced to 0 and C4U never decreases. For example, a stored C4U of 0.8 and a fire
		// C4U of 0.9 give 0.9.
		if (universalData.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
		{
			profileResults[0].FireResistance.ProfileResult.C4D = 0.0;
			profileResults[0].FireResistance.ProfileResult.C4U = Math.Max(profileResults[0].FireResistance.ProfileResult.C4U, fireResults[0].C4U);
		}
		else
		{
			// Both values take the larger of the stored and fire results, so repeated calls only
			// ever raise them.
			profileResults[0].FireResistance.ProfileResult.C4D = Math.Max(profileResults[0].FireResistance.ProfileResult.C4D, fireResults[0].C4D);
			profileResults[0].FireResistance.ProfileResult.C4U = Math.Max(profileResults[0].FireResistance.ProfileResult.C4U, fireResults[0].C4U);
		}
		universalData.FireResistanceData.FireResistanceMethod = fireResistanceMethod;
		// The pair is read after the method is restored, from the object that now holds the raised
		// values.
		return (profileResults[0].FireResistance.ProfileResult.C4D, profileResults[0].FireResistance.ProfileResult.C4U);
	}

	/// <summary>
	/// Returns CalculateLoadEffect only for Uk1, Uk2, Uk4, Uk5 and Um, and 0.0 for any other load
	/// situation. A null combinationCritical throws.
	/// </summary>
	private static double ComputeLoadSituationValue(UniversalData universalData, CombinationCritical combinationCritical, MemberData member, ProfileChars profileChars)
	{
		double result = 0.0;
		if (combinationCritical.LoadSituation == LoadSituationType.Uk1 || combinationCritical.LoadSituation == LoadSituationType.Uk2 || combinationCritical.LoadSituation == LoadSituationType.Uk4 || combinationCritical.LoadSituation == LoadSituationType.Uk5 || combinationCritical.LoadSituation == LoadSituationType.Um)
		{
			result = CalculateLoadEffect(universalData, profileChars, member, combinationCritical);
		}
		return result;
	}

	/// <summary>
	/// Applies the same situation filter and the same CalculateLoadEffect call as
	/// ComputeLoadSituationValue.
	/// </summary>
	private static double ComputeLoadSituationUpliftValue(UniversalData universalData, CombinationCritical combinationCritical, MemberData member, ProfileChars profileChars)
	{
		double result = 0.0;
		if (combinationCritical.LoadSituation == LoadSituationType.Uk1 || combinationCritical.LoadSituation == LoadSituationType.Uk2 || combinationCritical.LoadSituation == LoadSituationType.Uk4 || combinationCritical.LoadSituation == LoadSituationType.Uk5 || combinationCritical.LoadSituation == LoadSituationType.Um)
		{
			result = CalculateLoadEffect(universalData, profileChars, member, combinationCritical);
		}
		return result;
	}

	/// <summary>
	/// An empty list returns a new FireResistance with null extras. A non-empty list in which no
	/// entry has a FireResistance returns four nulls, so callers can tell the two cases apart.
	/// </summary>
	private static (FireResistance, NegativeDeflectionInfo, double?, double?) MergeFireResistanceResults(List<ValueTuple<ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical>> results)
	{
		if (results.Count > 0)
		{
			FireResistance merged = null;
			NegativeDeflectionInfo res = null;
			double? response = null;
			double? response2 = null;
			for (int i = 0; i < results.Count; i++)
			{
				if (results[i].Item1.FireResistance != null)
				{
					// The first FireResistance found becomes the accumulator object itself. That
					// entry's own result is therefore changed in place by the merge.
					merged = results[i].Item1.FireResistance;
					// Both governing combinations start as the base entry's combination until a
					// later entry exceeds them.
					merged.ProfileResult.CombinationCriticalDownLoad = results[i].Item5;
					merged.ProfileResult.CombinationCriticalUplift = results[i].Item5;
					break;
				}
			}
			if (merged == null)
			{
				return (null, null, null, null);
			}
			// The extras start from results[0] even when that entry had no FireResistance.
			res = results[0].Item2;
			response = results[0].Item3;
			response2 = results[0].Item4;
			for (int j = 1; j < results.Count; j++)
			{
				FireResistance fireResistance = null;
				if (results[j].Item1.FireResistance != null)
				{
					fireResistance = results[j].Item1.FireResistance;
					// The governing combination is chosen before MergeFireResistance changes the
					// merged checks. It updates only on a strictly larger value, so on a tie the
					// earlier combination is kept.
					if (merged.ProfileResult.DownloadCheck < fireResistance.ProfileResult.DownloadCheck)
					{
						merged.ProfileResult.CombinationCriticalDownLoad = results[j].Item5;
					}
					if (merged.ProfileResult.UpliftCheck < fireResistance.ProfileResult.UpliftCheck)
					{
						merged.ProfileResult.CombinationCriticalUplift = results[j].Item5;
					}
					MergeFireResistance(ref merged, fireResistance);
					merged.ProfileResult.C1D = Math.Max(merged.ProfileResult.C1D, fireResistance.ProfileResult.C1D);
					merged.ProfileResult.C2D = Math.Max(merged.ProfileResult.C2D, fireResistance.ProfileResult.C2D);
					merged.ProfileResult.C3D = Math.Max(merged.ProfileResult.C3D, fireResistance.ProfileResult.C3D);
					merged.ProfileResult.C4D = Math.Max(merged.ProfileResult.C4D, fireResistance.ProfileResult.C4D);
					// The response is replaced only when this entry's C5D is strictly larger and
					// it carries a value. The test has to come before the Math.Max below, which
					// would otherwise hide the difference. For example, merged 0.6 against entry
					// 0.7 with Item3 12.0 gives a response of 12.0 and a C5D of 0.7.
					if (merged.ProfileResult.C5D < fireResistance.ProfileResult.C5D && results[j].Item3.HasValue)
					{
						response = results[j].Item3;
					}
					merged.ProfileResult.C5D = Math.Max(merged.ProfileResult.C5D, fireResistance.ProfileResult.C5D);
					merged.ProfileResult.C6D = Math.Max(merged.ProfileResult.C6D, fireResistance.ProfileResult.C6D);
					merged.ProfileResult.C7D = Math.Max(merged.ProfileResult.C7D, fireResistance.ProfileResult.C7D);
					// This runs after MergeFireResistance, so it compares against the merged
					// DownloadCheck. A matching entry supplies the forces and deflection info, and
					// on a tie the later entry wins.
					if (merged.ProfileResult.DownloadCheck == fireResistance.ProfileResult.DownloadCheck)
					{
						merged.ProfileResult.DownloadForces = fireResistance.ProfileResult.DownloadForces;
						res = results[j].Item2;
					}
					merged.ProfileResult.C1U = Math.Max(merged.ProfileResult.C1U, fireResistance.ProfileResult.C1U);
					merged.ProfileResult.C2U = Math.Max(merged.ProfileResult.C2U, fireResistance.ProfileResult.C2U);
					merged.ProfileResult.C3U = Math.Max(merged.ProfileResult.C3U, fireResistance.ProfileResult.C3U);
					merged.ProfileResult.C4U = Math.Max(merged.ProfileResult.C4U, fireResistance.ProfileResult.C4U);
					// Applies the C5D rule to the uplift side, tracking Item4 before C5U is
					// raised.
					if (merged.ProfileResult.C5U < fireResistance.ProfileResult.C5U && results[j].Item4.HasValue)
					{
						response2 = results[j].Item4;
					}
					merged.ProfileResult.C5U = Math.Max(merged.ProfileResult.C5U, fireResistance.ProfileResult.C5U);
					merged.ProfileResult.C6U = Math.Max(merged.ProfileResult.C6U, fireResistance.ProfileResult.C6U);
					merged.ProfileResult.C7U = Math.Max(merged.ProfileResult.C7U, fireResistance.ProfileResult.C7U);
					if (merged.ProfileResult.UpliftCheck == fireResistance.ProfileResult.UpliftCheck)
					{
						merged.ProfileResult.UpliftForces = fireResistance.ProfileResult.UpliftForces;
					}
					// Each deflection is copied together with its limit, so the pair always comes
					// from the same combination.
					if (merged.ProfileResult.DeflectionD < fireResistance.ProfileResult.DeflectionD)
					{
						merged.ProfileResult.DeflectionD = fireResistance.ProfileResult.DeflectionD;
						merged.ProfileResult.LimitDeflectionD = fireResistance.ProfileResult.LimitDeflectionD;
					}
					// DeflectionU keeps the smaller value, the opposite comparison to DeflectionD
					// and Deflection2.
					if (merged.ProfileResult.DeflectionU > fireResistance.ProfileResult.DeflectionU)
					{
						merged.ProfileResult.DeflectionU = fireResistance.ProfileResult.DeflectionU;
						merged.ProfileResult.LimitDeflectionU = fireResistance.ProfileResult.LimitDeflectionU;
					}
					if (merged.ProfileResult.Deflection2 < fireResistance.ProfileResult.Deflection2)
					{
						merged.ProfileResult.Deflection2 = fireResistance.ProfileResult.Deflection2;
						merged.ProfileResult.LimitDeflection2 = fireResistance.ProfileResult.LimitDeflection2;
					}
				}
			}
			return (merged, res, response, response2);
		}
		return (new FireResistance(), null, null, null);
	}

	/// <summary>
	/// Superimposes a point load at position along the span onto every section, adding Vz, My, Nx
	/// and the Wz deflection, then adds its support reactions. length must be nonzero, since both
	/// the reaction and the load curves divide by it.
	/// </summary>
	private static void AddZAxisSectionForces(double load, LoadCaseCombiResults combiResults, double position, double length)
	{
		Func<double, SectionForces> pointLoadForces = ProfileCheckCalculator3.CreatePartialLoadForces(load, position, length);
		Func<double, double> pointLoadDeflection = ProfileCheckCalculator3.CreateTriangularLoadCurve(load, position, length, 1.0);
		for (int i = 0; i < combiResults.Results.Count; i++)
		{
			SectionForces3D sectionForces3D = combiResults.Results[i];
			SectionForces sectionPointLoadForces = pointLoadForces(sectionForces3D.SectionId);
			SectionForces3D sectionForces3D2 = new SectionForces3D();
			// M and V are negated before they are added, to match the sign convention of the
			// stored section forces.
			sectionPointLoadForces.M *= -1.0;
			sectionPointLoadForces.V *= -1.0;
			sectionForces3D2.Nx = sectionPointLoadForces.N;
			sectionForces3D2.Vz = sectionPointLoadForces.V;
			sectionForces3D2.My = sectionPointLoadForces.M;
			sectionForces3D2.SectionId = sectionForces3D.SectionId;
			// SectionId and SectionIndex are saved and written back after SumWithCoeff, so each
			// section keeps its own position and index whatever the sum does to them.
			double sectionId = combiResults.Results[i].SectionId;
			int sectionIndex = combiResults.Results[i].SectionIndex;
			Pelvilor.CalcController.Checks.SectionForcesHelper.SumWithCoeff(combiResults.Results[i], sectionForces3D2, 1.0);
			combiResults.Results[i].SectionId = sectionId;
			combiResults.Results[i].SectionIndex = sectionIndex;
			SectionForces3D sectionResult = combiResults.Results[i];
			// Deflection goes in separately because the sum only carries forces.
			sectionResult.Wz += pointLoadDeflection(combiResults.Results[i].SectionId);
		}
		// These are lever-rule reactions. For example, load 10 at position 2 on length 8 gives 7.5
		// at the start and 2.5 at the end.
		double startReaction = load * (length - position) / length;
		combiResults.Rz1 += startReaction;
		combiResults.Rz2 += load - startReaction;
	}

	/// <summary>
	/// Mirrors AddZAxisSectionForces for the other axis, putting the shear into Vy, the moment into
	/// Mz and the deflection into Wy.
	/// </summary>
	private static void AddYAxisSectionForces(double load, LoadCaseCombiResults combiResults, double position, double length)
	{
		Func<double, SectionForces> pointLoadForces = ProfileCheckCalculator3.CreatePartialLoadForces(load, position, length);
		Func<double, double> pointLoadDeflection = ProfileCheckCalculator3.CreateTriangularLoadCurve(load, position, length, 1.0);
		for (int i = 0; i < combiResults.Results.Count; i++)
		{
			SectionForces3D sectionForces3D = combiResults.Results[i];
			SectionForces sectionPointLoadForces = pointLoadForces(sectionForces3D.SectionId);
			SectionForces3D sectionForces3D2 = new SectionForces3D();
			// Negated for the same sign convention as on the Z axis.
			sectionPointLoadForces.M *= -1.0;
			sectionPointLoadForces.V *= -1.0;
			sectionForces3D2.Nx = sectionPointLoadForces.N;
			sectionForces3D2.Vy = sectionPointLoadForces.V;
			sectionForces3D2.Mz = sectionPointLoadForces.M;
			sectionForces3D2.SectionId = sectionForces3D.SectionId;
			// Saved and restored around SumWithCoeff, as in the Z-axis version.
			double sectionId = combiResults.Results[i].SectionId;
			int sectionIndex = combiResults.Results[i].SectionIndex;
			Pelvilor.CalcController.Checks.SectionForcesHelper.SumWithCoeff(combiResults.Results[i], sectionForces3D2, 1.0);
			combiResults.Results[i].SectionId = sectionId;
			combiResults.Results[i].SectionIndex = sectionIndex;
			SectionForces3D sectionResult = combiResults.Results[i];
			sectionResult.Wy += pointLoadDeflection(combiResults.Results[i].SectionId);
		}
		double startReaction = load * (length - position) / length;
		combiResults.Rz1 += startReaction;
		combiResults.Rz2 += load - startReaction;
	}
}
