/*
 * Builds depth groups from the three-character prefixes of profile names, and checks whether an
 * ordered selection of profiles fits those groups. GetGroupOfProfilesDepth takes each dictionary
 * key's first three characters, sorts the distinct prefixes and turns each new one into a group
 * with a Name, Min and Max limits, and the list of prefixes it covers. IsValidCombination takes
 * such a group list and two rules. Each following profile's group Max must not exceed the
 * preceding profile's group Name read as a number. Each profile's type must share a flag with the
 * type allowed at its position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.DataModel.Profiles;
using PurlinChecks;

namespace Pelvilor.CalcController.Universal
{
	public partial class UniversalModuleController : CalculationController
	{
		/// <summary>
		/// Returns false at the first rule that fails and true only when every pair and every
		/// profile passes.
		/// </summary>
		private static bool IsValidCombination(int position, int[] indexes, ProfileChars[] profiles, List<double> values, ProfileType firstType, ProfileType otherType, IList<GroupOfProfilesDepth> groups)
		{
			int index = 0;
			PrefixPair prefixes;
			double startLimit;
			GroupOfProfilesDepth nextGroup;
			// Walks adjacent pairs, stopping one short of the end so indexes[index + 1] stays in
			// range; with zero or one index nothing is compared. Example: for indexes {4, 7}, a
			// group Max of 302 for profile 7 against a parsed Name of 150 for profile 4 returns
			// false.
			while (index < indexes.Count<int>() - 1)
			{
				prefixes = new PrefixPair();
				// Profile names must have at least three characters or Substring throws; this
				// prefix is the only link between a profile and its group.
				prefixes.StartPrefix = profiles[indexes[index]].Name.Substring(0, 3);
				startLimit = Convert.ToDouble(groups.Where(prefixes.MatchesStart).FirstOrDefault<GroupOfProfilesDepth>().Name);
				prefixes.EndPrefix = profiles[indexes[index + 1]].Name.Substring(0, 3);
				nextGroup = groups.Where(prefixes.MatchesEnd).FirstOrDefault<GroupOfProfilesDepth>();
				double nextLimit = nextGroup.Max;
				// An equal limit passes; only a strictly larger Max rejects the pair.
				if (nextLimit > startLimit)
				{
					return false;
				}
				index++;
			}
			int current = 0;
			// position is 1-based. With position 2, the profile at current 1 is tested against
			// firstType and all others against otherType. A position of zero or beyond the count
			// tests every profile against otherType.
			while (current < indexes.Count<int>())
			{
				ProfileChars profile = profiles[indexes[current]];
				if (position == current + 1)
				{
					// The types are combined as bit flags, so a profile passes when it shares at
					// least one flag with the allowed set.
					if ((firstType & profile.Type) == ProfileType.None)
					{
						return false;
					}
				}
				else if ((otherType & profile.Type) == ProfileType.None)
				{
					return false;
				}
				current++;
			}
			return true;
		}
		public static IList<GroupOfProfilesDepth> GetGroupOfProfilesDepth(Dictionary<string, ProfileChars> profiles)
		{
			IList<GroupOfProfilesDepth> groups = new List<GroupOfProfilesDepth>();
			// Keys shorter than three characters make Substring throw.
			IEnumerable<string> prefixes = from x in profiles.Keys
				select x.Substring(0, 3);
			// Duplicates are removed before sorting so each prefix is handled once. Sort uses the
			// default culture-aware string comparison, which fixes the order of the returned list.
			List<string> sortedPrefixes = prefixes.Distinct<string>().ToList<string>();
			sortedPrefixes.Sort();
			foreach (string item in sortedPrefixes)
			{
				GroupKeyFilter filter = new GroupKeyFilter();
				filter.GroupName = item;
				// The filter's Matches predicate decides whether an existing group already covers
				// this prefix; when it finds one, the prefix adds nothing.
				if (groups.FirstOrDefault(filter.Matches) == null)
				{
					GroupOfProfilesDepth group = new UniversalModuleController.GroupOfProfilesDepth();
					string key = filter.GroupName;
					// Several prefixes fold into one group. The group takes the first alias as its
					// Name and lists every alias in ProfileDepths, while Min and Max give its
					// range. A prefix matching none of these texts still reaches groups.Add, with
					// no name, limits or depths set here.
					if (key == TextResources.GetText(3854) || key == TextResources.GetText(3861) || key == TextResources.GetText(3868))
					{
						group.Name = TextResources.GetText(3854);
						group.Min = 100.0;
						group.Max = 150.0;
						group.ProfileDepths.Add(TextResources.GetText(3854));
						group.ProfileDepths.Add(TextResources.GetText(3861));
						group.ProfileDepths.Add(TextResources.GetText(3868));
					}
					else if (key == TextResources.GetText(3875))
					{
						group.Name = TextResources.GetText(3875);
						group.Min = 100.0;
						group.Max = 202.0;
						group.ProfileDepths.Add(TextResources.GetText(3875));
					}
					else if (key == TextResources.GetText(3882))
					{
						group.Name = TextResources.GetText(3882);
						group.Min = 100.0;
						group.Max = 232.0;
						group.ProfileDepths.Add(TextResources.GetText(3882));
					}
					else if (key == TextResources.GetText(3889) || key == TextResources.GetText(3896) || key == TextResources.GetText(3903))
					{
						group.Name = TextResources.GetText(3889);
						group.Min = 100.0;
						group.Max = 234.0;
						group.ProfileDepths.Add(TextResources.GetText(3889));
						group.ProfileDepths.Add(TextResources.GetText(3896));
						group.ProfileDepths.Add(TextResources.GetText(3903));
					}
					else if (key == TextResources.GetText(3910))
					{
						group.Name = TextResources.GetText(3910);
						group.Min = 122.0;
						group.Max = 232.0;
						group.ProfileDepths.Add(TextResources.GetText(3910));
					}
					else if (key == TextResources.GetText(3917))
					{
						group.Name = TextResources.GetText(3917);
						group.Min = 122.0;
						group.Max = 262.0;
						group.ProfileDepths.Add(TextResources.GetText(3917));
					}
					else if (key == TextResources.GetText(3924) || key == TextResources.GetText(3931) || key == TextResources.GetText(3938))
					{
						group.Name = TextResources.GetText(3924);
						group.Min = 122.0;
						group.Max = 300.0;
						group.ProfileDepths.Add(TextResources.GetText(3924));
						group.ProfileDepths.Add(TextResources.GetText(3931));
						group.ProfileDepths.Add(TextResources.GetText(3938));
					}
					else if (key == TextResources.GetText(3945))
					{
						group.Name = TextResources.GetText(3945);
						group.Min = 122.0;
						group.Max = 302.0;
						group.ProfileDepths.Add(TextResources.GetText(3945));
					}
					else if (key == TextResources.GetText(3952))
					{
						group.Name = TextResources.GetText(3952);
						group.Min = 142.0;
						group.Max = 302.0;
						group.ProfileDepths.Add(TextResources.GetText(3952));
					}
					else if (key == TextResources.GetText(3959))
					{
						group.Name = TextResources.GetText(3959);
						group.ProfileDepths.Add(TextResources.GetText(3959));
						group.Min = 142.0;
						group.Max = 342.0;
					}
					else if (key == TextResources.GetText(3966) || key == TextResources.GetText(3973))
					{
						group.Name = TextResources.GetText(3966);
						group.ProfileDepths.Add(TextResources.GetText(3966));
						group.ProfileDepths.Add(TextResources.GetText(3973));
						group.Min = 150.0;
						group.Max = 342.0;
					}
					else if (key == TextResources.GetText(3980))
					{
						group.Name = TextResources.GetText(3980);
						group.ProfileDepths.Add(TextResources.GetText(3980));
						group.Min = 172.0;
						group.Max = 402.0;
					}
					else if (key == TextResources.GetText(3987) || key == TextResources.GetText(3994) || key == TextResources.GetText(4001))
					{
						group.Name = TextResources.GetText(3987);
						group.Min = 200.0;
						group.Max = 402.0;
						group.ProfileDepths.Add(TextResources.GetText(3987));
						group.ProfileDepths.Add(TextResources.GetText(3994));
						group.ProfileDepths.Add(TextResources.GetText(4001));
					}
					else if (key == TextResources.GetText(4008))
					{
						group.Name = TextResources.GetText(4008);
						group.ProfileDepths.Add(TextResources.GetText(4008));
						group.Min = 202.0;
						group.Max = 432.0;
					}
					else if (key == TextResources.GetText(4015))
					{
						group.Name = TextResources.GetText(4015);
						group.ProfileDepths.Add(TextResources.GetText(4015));
						group.Min = 232.0;
						group.Max = 452.0;
					}
					else if (key == TextResources.GetText(4022))
					{
						group.Name = TextResources.GetText(4022);
						group.ProfileDepths.Add(TextResources.GetText(4022));
						group.Min = 262.0;
						group.Max = 452.0;
					}
					else if (key == TextResources.GetText(4029))
					{
						group.Name = TextResources.GetText(4029);
						group.ProfileDepths.Add(TextResources.GetText(4029));
						group.Min = 302.0;
						group.Max = 452.0;
					}
					else if (key == TextResources.GetText(4036))
					{
						group.Name = TextResources.GetText(4036);
						group.ProfileDepths.Add(TextResources.GetText(4036));
						group.Min = 342.0;
						group.Max = 452.0;
					}
					groups.Add(group);
				}
			}
			// Groups appear in the order their first prefix took in the sorted list.
			return groups;
		}
		public partial class GroupOfProfilesDepth
		{
			private string groupName;
			private double minValue;
			private double maxValue;
		}
	}
}
