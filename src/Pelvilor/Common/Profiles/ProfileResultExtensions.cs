/*
 * Extension methods that read a profile result: they give the 1-based number of the governing
 * download or uplift check among seven, a text suffix naming the critical combination, and the
 * critical combination indexes, including those of a nested fire-resistance result.
 */
using CI;
using Pelvilor.CalcController.Checks;
using System.Collections.Generic;

namespace Pelvilor.Common.Profiles;

public static class ProfileResultExtensions
{
	private const double C1C4CritEqualityTolerance = 1E-06;

	public static int GetDownloadCrit(this ProfileResult? profileResult)
	{
		if (profileResult == null)
		{
			return 0;
		}
		return GetCrit(new List<double> { profileResult.C1D, profileResult.C2D, profileResult.C3D, profileResult.C4D, profileResult.C5D, profileResult.C6D, profileResult.C7D }, profileResult.DownloadCheck);
	}

	/// <summary>
	/// Returns an empty string for a null result or a missing combination, so the suffix can be
	/// appended without further checks.
	/// </summary>
	public static string CombinationInfoDownLoad(this ProfileResult? profileResult)
	{
		if (profileResult == null)
		{
			return "";
		}
		if (profileResult.CombinationCriticalDownLoad == null)
		{
			return "";
		}
		return " / " + global::Pelvilor.Resources.Properties.Resources.COMBI_EvaluatedFor + " " + Pelvilor.Common.Combinations.CombinationHelper.GetDefaulCombinationName(profileResult.CombinationCriticalDownLoad);
	}

	public static string CombinationInfoUplift(this ProfileResult? profileResult)
	{
		if (profileResult == null)
		{
			return "";
		}
		if (profileResult.CombinationCriticalUplift == null)
		{
			return "";
		}
		return " / " + global::Pelvilor.Resources.Properties.Resources.COMBI_EvaluatedFor + " " + Pelvilor.Common.Combinations.CombinationHelper.GetDefaulCombinationName(profileResult.CombinationCriticalUplift);
	}

	public static int GetUpliftCrit(this ProfileResult? profileResult)
	{
		if (profileResult == null)
		{
			return 0;
		}
		return GetCrit(new List<double> { profileResult.C1U, profileResult.C2U, profileResult.C3U, profileResult.C4U, profileResult.C5U, profileResult.C6U, profileResult.C7U }, profileResult.UpliftCheck);
	}

	/// <summary>
	/// Returns the position plus one, so a critical value that matches no check gives 0.
	/// </summary>
	private static int GetCrit(IList<double> checks, double criticalCheck)
	{
		int checkIndex = checks.IndexOf(criticalCheck);
		// IndexOf needs an exact match, so when C1 and C4 are nearly equal (C1 = 0.8500004, C4 =
		// 0.85, critical 0.85) the index 3 found here is reported as check 1 instead.
		if (checkIndex == 3 && checks[0].IsEqual(checks[3], C1C4CritEqualityTolerance))
		{
			checkIndex = 0;
		}
		return checkIndex + 1;
	}

	/// <summary>
	/// Adds the download, uplift and SLS combination indexes that are set, then recurses into the
	/// fire-resistance result; repeated indexes are not filtered out.
	/// </summary>
	public static void AddCriticalCombinationsIndex(this ProfileResult profileResult, IList<int> criticalCombinationsIndex)
	{
		if (profileResult.CombinationCriticalDownLoad != null)
		{
			criticalCombinationsIndex.Add(profileResult.CombinationCriticalDownLoad.Index);
		}
		if (profileResult.CombinationCriticalUplift != null)
		{
			criticalCombinationsIndex.Add(profileResult.CombinationCriticalUplift.Index);
		}
		if (profileResult.CombinationCriticalSLS != null)
		{
			criticalCombinationsIndex.Add(profileResult.CombinationCriticalSLS.Index);
		}
		if (profileResult.FireResistance != null)
		{
			AddCriticalCombinationsIndex(profileResult.FireResistance.ProfileResult, criticalCombinationsIndex);
		}
	}
}
