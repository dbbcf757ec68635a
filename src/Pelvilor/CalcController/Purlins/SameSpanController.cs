/*
 * Decides whether a same-span purlin model, or one of its bays, can be calculated the standard
 * way. One check compares wind pressure and uplift across the first three extended-data entries.
 * The others pick the bay indices that matter for the purlin system, then look at named load cases
 * on each of those bays. A load case passes only if its line loads are uniform and cover the whole
 * line, and no point loads sit on the bay. The combination-based variant looks only at load cases
 * whose coefficient in the ULS or characteristic combination is above 0.0001. All helpers are
 * static and keep no shared state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using CI;
using CI.DataModel;
using GALVENO.Services.Common;
using CI.StructModel.Loading;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;

namespace Pelvilor.CalcController.Purlins
{
	/// <summary>
	/// Class represents controller for purlins service models with the same span size.
	/// </summary>
	public partial class SameSpanController : CalculationController
	{
		private const float DefaultFactor = 0.2f;

		#region CONSTRUCTORS

		/// <summary>
		/// Only forwards the cancellation token, progress reporter and working directory to the
		/// base controller.
		/// </summary>
		public SameSpanController(CancellationToken ct, IProgress<ProgressChangedEventArgs> progress, string projectWorkingDir) : base(ct, progress, projectWorkingDir) { }

		#endregion

		#region STATIC METHODS

		/// <summary>
		/// Creates calculation settings from data
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		internal static ProfileCheckCalculator3.ShearCheckParameters BuildDistorsionCalculation(SameSpanData data)
		{
			// Starts from the library defaults and overrides only the distorsion setting, so every
			// other shear-check parameter keeps its default value.
			ProfileCheckCalculator3.ShearCheckParameters calculationSettings = ProfileCheckCalculator3.ShearCheckParameters.Default;
			calculationSettings.Distorsion = data.CalculationSettings.Distorsion;
			return calculationSettings;
		}

		/// <summary>
		/// Checks whether the wind loads of the bays are equivalent enough to calculate the model as standard.
		/// </summary>
		public bool CanCalculateAsStandard2(SameSpanData data, WindValidationType validate = WindValidationType.Both)
		{
			// A model with a reinforcing profile is never treated as standard, whatever its wind
			// loads are.
			if (data.ReinforceProfile != null)
				return false;

			// Reads entries 0, 1 and 2, so ExtendedData must hold at least three items.
			var prWind1 = data.ExtendedData[0].WindPressure;
			var upWind1 = data.ExtendedData[0].WindUplift;
			var prWind2 = data.ExtendedData[1].WindPressure;
			var upWind2 = data.ExtendedData[1].WindUplift;
			var prWind3 = data.ExtendedData[2].WindPressure;
			var upWind3 = data.ExtendedData[2].WindUplift;

			// The default tolerance is 10 percent. A value from the command line replaces it, and
			// a zero or negative value makes the method return false.
			double percentageDifference = 0.1;

			// Support for command line arguments
			double userTestPercentageDifference;
			if (CommandLineArgs.Contains(TextResources.GetText(5294), out userTestPercentageDifference))
				percentageDifference = userTestPercentageDifference;

			if (percentageDifference <= 0)
				return false;

			// With 0.1 the band is 0.9 to 1.1. Pressures of 1.0 and 1.05 give a ratio of about
			// 0.952, which lies inside the band.
			double minPercent = 1.00 - percentageDifference;
			double maxPercent = 1.00 + percentageDifference;

			// Only neighbouring entries are compared (1 with 2, and 2 with 3), so entries 1 and 3
			// are never compared directly.
			if (validate == WindValidationType.PressureOnly)
			{
				return CI.Mathematics.Comparators.InIntervalBoth(minPercent, maxPercent, SafeDivide(prWind1, prWind2), 0.0) &&
				       CI.Mathematics.Comparators.InIntervalBoth(minPercent, maxPercent, SafeDivide(prWind2, prWind3), 0.0);
			}

			if (validate == WindValidationType.UpliftOnly)
			{
				return CI.Mathematics.Comparators.InIntervalBoth(minPercent, maxPercent, SafeDivide(upWind1, upWind2), 0.0) &&
				       CI.Mathematics.Comparators.InIntervalBoth(minPercent, maxPercent, SafeDivide(upWind2, upWind3), 0.0);
			}

			// Both mode requires all four ratios, pressure and uplift, to fall inside the band.
			if (CI.Mathematics.Comparators.InIntervalBoth(minPercent, maxPercent, SafeDivide(prWind1, prWind2), 0.0) &&
				CI.Mathematics.Comparators.InIntervalBoth(minPercent, maxPercent, SafeDivide(prWind2, prWind3), 0.0) &&
				CI.Mathematics.Comparators.InIntervalBoth(minPercent, maxPercent, SafeDivide(upWind1, upWind2), 0.0) &&
				CI.Mathematics.Comparators.InIntervalBoth(minPercent, maxPercent, SafeDivide(upWind2, upWind3), 0.0))
				return true;

			return false;
		}

		/// <summary>
		/// Checks whether model is possible to calculate as standard.
		/// </summary>
		public static bool CanCalculateBaysForCombi_AsStandard(int bayIndex, IDangerousCombinationUlsSls combi, IServiceInputParam serviceInputParam, SameSpanData data)
		{
			// Bay indices are chosen once from the system and reused by every load-case check
			// below.
			IList<int> baysForCpcCalc = GetBayIndices(bayIndex, data);

			// The blocks are not exclusive. If the ULS and characteristic situations match
			// different blocks, every matching block is checked. The first failing load case
			// returns false.
			if (combi.Uls?.LoadSituation == LoadSituationType.CzechUls_G || combi.Char?.LoadSituation == LoadSituationType.CzechUls_G)
			{
				if (!CheckCombiLoadCases(combi, TextResources.GetText(2861), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(2884), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5339), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5346), serviceInputParam, baysForCpcCalc, data.System))
					return false;
			}
			if (combi.Char?.LoadSituation == LoadSituationType.CzechUls_NoWind)
			{
				if (!CheckCombiLoadCases(combi, TextResources.GetText(2861), serviceInputParam, baysForCpcCalc, data.System))
					return false;
			}
			if (combi.Uls?.LoadSituation == LoadSituationType.WindPath_ULS ||
			    combi.Char?.LoadSituation == LoadSituationType.WindPath_ULS ||
			    combi.Uls?.LoadSituation == LoadSituationType.WindPath_Trapez_ULS
			   )
			{
				if (!CheckCombiLoadCases(combi, TextResources.GetText(2834), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(4491), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(2977), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(3021), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(2891), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5353), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5339), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5360), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5367), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5346), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5376), serviceInputParam, baysForCpcCalc, data.System))
					return false;
			}

			#region Y-ULS

			// The Y-ULS and XY-ULS blocks look only at the ULS situation, never at the
			// characteristic one.
			if (combi.Uls?.LoadSituation == LoadSituationType.Y_ULS)
			{
				if (!CheckCombiLoadCases(combi, TextResources.GetText(4510), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(2834), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5339), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(2891), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5346), serviceInputParam, baysForCpcCalc, data.System))
					return false;
			}

			#endregion Y-ULS

			#region XY-ULS

			if (combi.Uls?.LoadSituation == LoadSituationType.XY_ULS)
			{
				if (!CheckCombiLoadCases(combi, TextResources.GetText(4539), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(2834), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5339), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(2891), serviceInputParam, baysForCpcCalc, data.System))
					return false;
				if (!CheckCombiLoadCases(combi, TextResources.GetText(5346), serviceInputParam, baysForCpcCalc, data.System))
					return false;
			}

			#endregion XY-ULS

			// Also reached when no load situation matches any block, so such combinations count as
			// standard.
			return true;
		}

		private static bool CheckCombiLoadCases(IDangerousCombinationUlsSls combi, string internalName, IServiceInputParam inputParam,
			IList<int> baysForCpcCalc, TalvedexSystem system)
		{
			// When Uls is null, the null-conditional chain leaves coeffIndex null, and -1 from
			// FindIndex is turned into null as well.
			int? coeffIndex = combi.Uls?.CombiDescr.CombiRule.FindIndex(p => p.Lc?.Name == internalName);
			if (coeffIndex < 0)
				coeffIndex = null;

			float? loadCoeff = coeffIndex.HasValue ? combi.Uls?.CombiDescr.CombiRule[coeffIndex.Value].LcCoeff : null;

			// The characteristic combination is tried when the ULS rule lacks the load case or
			// gives it a coefficient below 0.0001. The ULS result is then discarded.
			if (!coeffIndex.HasValue || loadCoeff < 0.0001)
			{
				coeffIndex = combi.Char?.CombiDescr.CombiRule.FindIndex(p => p.Lc?.Name == internalName);
				loadCoeff = coeffIndex >= 0 ? combi.Char?.CombiDescr.CombiRule[coeffIndex.Value].LcCoeff : null;
			}

			// Lifted comparisons on null give false. So a missing rule, or a coefficient of 0.0001
			// or less, skips the bay checks, and the method returns true.
			if (coeffIndex >= 0 && loadCoeff > 0.0001)
			{
				// Every load case with the matching name is checked, so duplicate names are all
				// tested against each bay.
				foreach (var loadCase in inputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>())
				{
					if (loadCase.Name == internalName)
					{
						foreach (var bayIndex in baysForCpcCalc)
						{
							if (!CheckLoadCaseOnBay(loadCase, bayIndex, system))
								return false;
						}
					}
				}
			}

			return true;
		}

		private static bool CheckLoadCaseOnBay(ILoadCase loadCase, int lineId, TalvedexSystem system)
		{
			// The bay index is used as the filter's line id. Line loads and point loads are
			// matched through the filter's next-id predicates.
			var filter = new BayLoadFilter();
			filter.LineId = lineId;

			if (!CheckLoadsOnLine(loadCase.LoadsOnLine.Where(filter.MatchesLineLoadNextId).ToList(), filter.LineId, loadCase, system))
				return false;

			// A single point load on the bay is enough to reject it.
			if (loadCase.PointLoadsOnLine.Where(filter.MatchesPointLoadNextId).Any())
				return false;

			// Sleeved systems also reject point loads matched through the second id.
			if (system == TalvedexSystem.Sleeved)
			{
				if (loadCase.PointLoadsOnLine.Where(filter.MatchesPointLoadSecondId).Any())
					return false;
			}

			return true;
		}

		/// <summary>
		/// Checks that loads on line are uniform and cover the whole line.
		/// </summary>
		private static bool CheckLoadsOnLine(IList<ILoadOnLine> loadsOnLine, int lineId, ILoadCase loadCase, TalvedexSystem system)
		{
			// This filter is used only in the Sleeved branch, to collect loads matched by the
			// second id.
			var filter = new LineLoadFilter();
			filter.PointId = lineId;

			// Compares Z values rounded to tens using Math.Round's default midpoint-to-even rule.
			// For example, z = -1234 gives -123; a load at -1231 also gives -123 and passes, while
			// -1238 gives -124 and fails. Coverage is judged only by the first load's begin
			// position and the last load's end position, so the list order matters.
			bool IsUniform(IList<ILoadOnLine> loads, double z)
			{
				for (int i = 0; i < loads.Count; i++)
				{
					if (Math.Round(z / 10.0, 0) != Math.Round(loads[i].Bimp.Z / 10.0, 0) ||
					    Math.Round(z / 10.0, 0) != Math.Round(loads[i].Eimp.Z / 10.0, 0))
						return false;
				}

				if (!CI.Extension.IsEqual(loads[0].RelativeBeginPosition, 0.0, 0.0001))
					return false;
				if (!CI.Extension.IsEqual(loads[loads.Count - 1].RelativeEndPosition, 1.0, 0.0001))
					return false;

				return true;
			}

			// An empty or null list counts as uniform, so a bay without line loads passes.
			if (loadsOnLine == null || !loadsOnLine.Any())
				return true;

			// The first load's begin Z is the reference for every load, including the Sleeved
			// second-id loads.
			double firstZ = loadsOnLine[0].Bimp.Z;
			if (!IsUniform(loadsOnLine, firstZ))
				return false;

			if (system == TalvedexSystem.Sleeved)
			{
				// For Sleeved systems the second-id loads must exist and match the same reference
				// Z.
				loadsOnLine = loadCase.LoadsOnLine.Where(filter.MatchesLoadSecondId).ToList();
				if (!loadsOnLine.Any() || !IsUniform(loadsOnLine, firstZ))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Checks whether bay of the model is possible to calculate as standard.
		/// </summary>
		/// <param name="bayIndexProfile">Index of the checked bay</param>
		/// <param name="serviceInputParam">Input parameters with the structural model</param>
		/// <param name="data">Model data</param>
		/// <param name="validate">Wind validation option</param>
		public static bool CanCalculateBayAsStandard(int bayIndexProfile, IServiceInputParam serviceInputParam, SameSpanData data, WindValidationType validate = WindValidationType.Both)
		{
			// Sleeved bays 1, 3 and 5 are rejected outright. Their even neighbours stand in for
			// them in GetBayIndices.
			if (data.System == TalvedexSystem.Sleeved)
			{
				if (bayIndexProfile == 1 || 
				    bayIndexProfile == 3 || 
					bayIndexProfile == 5)
					return false;
			}

			IList<int> baysForCpcCalc = GetBayIndices(bayIndexProfile, data);

			//load cases which are calculated as standard
			foreach (var loadCase in serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>())
			{
				// Unlike the combination variant, each listed load case is checked whenever it
				// exists in the model, whatever its coefficient in any combination.
				if (loadCase.Name == TextResources.GetText(4491)
					|| loadCase.Name == TextResources.GetText(2861)
					|| loadCase.Name == TextResources.GetText(2834)
					|| loadCase.Name == TextResources.GetText(4510)
					|| loadCase.Name == TextResources.GetText(4539)
					|| loadCase.Name == TextResources.GetText(3021)
					|| loadCase.Name == TextResources.GetText(2977)
					|| loadCase.Name == TextResources.GetText(5346)
					|| loadCase.Name == TextResources.GetText(5339)
					|| loadCase.Name == TextResources.GetText(5360)
					|| loadCase.Name == TextResources.GetText(5367)
					|| loadCase.Name == TextResources.GetText(5353)
					|| loadCase.Name == TextResources.GetText(2884)
					|| loadCase.Name == TextResources.GetText(2891)
					|| loadCase.Name == TextResources.GetText(5376))
				{
					foreach (var bayIndex in baysForCpcCalc)
					{
						if (!CheckLoadCaseOnBay(loadCase, bayIndex, data.System))
							return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Gets bay indexes for certain combination - depend on data;
		/// </summary>
		/// <param name="bayIndex">index of danger bay</param>
		/// <param name="data"></param>
		/// <returns></returns>
		private static IList<int> GetBayIndices(int bayIndex, SameSpanData data)
		{
			// A fresh list is built on each call, so callers may keep or change it.
			IList<int> listBayIndex = new List<int>();
			switch (data.System)
			{
				// Cee/sigma and tapered purlins check all eight bays, 0 to 7, whatever bay is
				// passed in.
				case TalvedexSystem.Cee_Sigma_Purlins:
				case TalvedexSystem.Tapered_Purlins:
					listBayIndex.Add(0);
					listBayIndex.Add(1);
					listBayIndex.Add(2);
					listBayIndex.Add(3);
					listBayIndex.Add(4);
					listBayIndex.Add(5);
					listBayIndex.Add(6);
					listBayIndex.Add(7);
					break;
				case TalvedexSystem.Butt:
					// For butt systems, bay 2 stands for the repeated inner bays 2 to 7. Any other
					// bay is checked on its own.
					if (bayIndex == 2)
					{
						listBayIndex.Add(2);
						listBayIndex.Add(3);
						listBayIndex.Add(4);
						listBayIndex.Add(5);
						listBayIndex.Add(6);
						listBayIndex.Add(7);
					}
					else
					{
						listBayIndex.Add(bayIndex);
					}

					break;
				case TalvedexSystem.Sleeved:
					// Sleeved bays are grouped into pairs that map to the even index. Bays 4 and 5
					// check both 4 and 6.
					if (bayIndex == 0 || bayIndex == 1)
					{
						listBayIndex.Add(0);
					}
					else if (bayIndex == 2 || bayIndex == 3)
					{
						listBayIndex.Add(2);
					}
					else if (bayIndex == 4 || bayIndex == 5)
					{
						listBayIndex.Add(4);
						listBayIndex.Add(6);
					}
					break;
			}

			// Other systems, and Sleeved bays above 5, give an empty list. The callers' loops then
			// check nothing and report the bay as standard.
			return listBayIndex;
		}

		#endregion
	}
}
