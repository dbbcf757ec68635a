/*
 * Turns the country's profile catalogues into candidate cross-section combinations for the members
 * of a module and evaluates each candidate. GetCrossSectionCheckList records self-weight loads for
 * every profile family, gathers the profiles of the selected families sorted by weight and hands
 * them to BuildProfileCombinations. BuildProfileCombinations walks index tuples over that sorted
 * list and keeps those that IsValidCombination accepts. CalculateModuleResults takes each
 * combination from the calculation parameters' list, maps its entries onto member Ids level by
 * level, and adds one LevelResults per combination to the results. GetAllCrossSectionList
 * separately returns the profiles of the families named by a flag value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using PurlinChecks;
namespace Pelvilor.CalcController.Universal
{
    public partial class UniversalModuleController : CalculationController
    {
        /// <summary>
        /// Evaluates every combination in calculationParams.CssList in list order, so
        /// results.LevelResults ends up with one entry per combination, in the same order;
        /// cancellation stops the loop with an OperationCanceledException and leaves the results
        /// added so far.
        /// </summary>
        void CalculateModuleResults(UniversalData data, List<IGrouping<int, MemberData>> memberLevels, UniversalModuleResults results, CalculationUniversalModuleData calculationParams, CalcContext calcContext, ProfileCheckCalculator3 checkCalculator)
        {
            Stopwatch sw = Stopwatch.StartNew();
            int i = 0;
            // Sets the progress step to one hundredth of the list, e.g. 2500 combinations report
            // every 25th one; with fewer than 100 the step is 0 and no progress is reported.
            var countToThousand = calculationParams.CssList.Count / 100;

            // One dictionary is reused across iterations and cleared before each combination, so
            // it only ever holds the current candidate's mapping.
            Dictionary<int, ProfileChars> actMembersProfiles = new Dictionary<int, ProfileChars>();


            foreach (ProfileChars[] combination in calculationParams.CssList)
            {
                i++;

                if (CancellationToken.IsCancellationRequested)
                {
                    CancellationToken.ThrowIfCancellationRequested();
                }

                if (countToThousand != 0 && i % countToThousand == 0)
                {
                    ReportProgress(i, Pelvilor.Resources.Properties.Resources.CalculatingFEM + ": " + combination[0]);
                }

                actMembersProfiles.Clear();

                // combinations must corespond to the cross-section order in List<MemberData>
                for (int j = memberLevels.Count - 1, k = 0; j >= 0; j--, k++)
                {
                    // The levels are walked from last to first while k counts up, so with three
                    // levels, level 2 takes combination[0] and level 0 takes combination[2]; every
                    // member of one level gets the same profile.
                    foreach (var member in memberLevels[j].AsEnumerable().OrderBy(x => x.Id))
                    {
                        // Dictionary.Add throws if a member Id turns up in more than one level or
                        // twice in the same level.
                        actMembersProfiles.Add(member.Id, combination[k]);
                    }
                }

                // The same context, check calculator and parameter tables are passed for every
                // combination; only actMembersProfiles changes between calls.
                LevelResults result = BuildLevelResults(data, calcContext, checkCalculator, memberLevels, calculationParams.Combinations, calculationParams.PointsOnMember, calculationParams.ResultsSWOnMember, calculationParams.MembersResultsCombination, calculationParams.checkMapHelper, actMembersProfiles);
                results.LevelResults.Add(result);
            }


            sw.Stop();
        }


        /// <summary>
        /// The returned list and the weights written into profileWeight are filled independently:
        /// weights cover every family of the country, while the combinations use only the families
        /// in data.ProfileTypes.
        /// </summary>
        public static List<ProfileChars[]> GetCrossSectionCheckList(UniversalData data, ref IDictionary<string, double> profileWeight)
        {
            List<ProfileChars[]> checkList = new List<ProfileChars[]>();
            var crossSectionListSorted = new List<KeyValuePair<string, ProfileChars>>();

            var typeOfProfiles = data.ProfileType;

            // Weights are collected for every profile family of the country regardless of the
            // chosen types, as the line loads of the members' own weight: the catalogue's mass per
            // metre (kg/m) times 10 (N/m), as the facade and the checks take it; Dictionary.Add throws if the passed dictionary already holds a key or
            // two families share one.
            var profilesZ = ProfilesZ.GetInstance(data.CountryCode);
            foreach (var item in profilesZ)
            {
                double argument = item.Value[ProfileChar.Weight] * 10;
                profileWeight.Add(item.Key, argument);
            }

            var profilesC = ProfilesC.GetInstance(data.CountryCode);
            foreach (var item in profilesC)
            {
                double argument = item.Value[ProfileChar.Weight] * 10;
                profileWeight.Add(item.Key, argument);
            }

            var profilesCp = ProfilesCp.GetInstance(data.CountryCode);
            foreach (var item in profilesCp)
            {
                double argument = item.Value[ProfileChar.Weight] * 10;
                profileWeight.Add(item.Key, argument);
            }

            var profilesM = ProfilesM.GetInstance(data.CountryCode);
            foreach (var item in profilesM)
            {
                double argument = item.Value[ProfileChar.Weight] * 10;
                profileWeight.Add(item.Key, argument);
            }

            ProfilesF profilesF = null;
            ProfilesFU profilesFU = null;
            // The F and FU families are neither loaded nor weighted for CEN, so profilesF and
            // profilesFU stay null there; the later F and FU branches repeat this country check
            // before using them.
            if (data.CountryCode != CountryCode.CEN)
            {
                profilesF = ProfilesF.GetInstance(data.CountryCode);
                foreach (var item in profilesF)
                {
                    double argument = item.Value[ProfileChar.Weight] * 10;
                    profileWeight.Add(item.Key, argument);
                }

                profilesFU = ProfilesFU.GetInstance(data.CountryCode);
                foreach (var item in profilesFU)
                {
                    double argument = item.Value[ProfileChar.Weight] * 10;
                    profileWeight.Add(item.Key, argument);
                }
            }

            //Add sections
            if (data.ProfileTypes.Contains(ProfileType.Z))
            {
                // Profiles are appended family by family in a fixed order (Z, C, Cp, M, F, FU);
                // this order only matters for ties in the weight sort below.
                foreach (var item in profilesZ)
                {
                    crossSectionListSorted.Add(item);
                }
            }

            if (data.ProfileTypes.Contains(ProfileType.C))
            {
                foreach (var item in profilesC)
                {
                    crossSectionListSorted.Add(item);
                }
            }

            if (data.ProfileTypes.Contains(ProfileType.Cp))
            {
                foreach (var item in profilesCp)
                {
                    crossSectionListSorted.Add(item);
                }
            }

            if (data.ProfileTypes.Contains(ProfileType.M))
            {
                foreach (var item in profilesM)
                {
                    crossSectionListSorted.Add(item);
                }
            }
            if (data.CountryCode != CountryCode.CEN)
            {
                if (data.ProfileTypes.Contains(ProfileType.F))
                {
                    foreach (var item in profilesF)
                    {
                        crossSectionListSorted.Add(item);
                    }
                }

                if (data.ProfileTypes.Contains(ProfileType.FU))
                {
                    foreach (var item in profilesFU)
                    {
                        crossSectionListSorted.Add(item);
                    }
                }
            }

            // Sorts ascending by catalogue weight; OrderBy is stable, so profiles of equal weight
            // keep the family order above. BuildProfileCombinations relies on index order meaning
            // weight order.
            crossSectionListSorted = crossSectionListSorted.OrderBy(x => x.Value[ProfileChar.Weight]).ToList();

            //Profile check list definition
            var combinations = BuildProfileCombinations(data, crossSectionListSorted, data.ProfileType, data.ProfileTypeSecondary);
            checkList.AddRange(combinations);

            return checkList;
        }
        /// <summary>
        /// Unlike GetCrossSectionCheckList, selection here tests flag bits, so a value combining
        /// several families loads all of them; Dictionary.Add throws if two selected families share
        /// a profile name.
        /// </summary>
        public static Dictionary<string, ProfileChars> GetAllCrossSectionList(CountryCode code, ProfileType ProfileType)
        {
            var allCrossSectionList = new Dictionary<string, ProfileChars>();

            ProfileType typesOfProfile = ProfileType;

            if ((typesOfProfile & ProfileType.Z) != 0 || ProfileType == ProfileType.All)
            {
                foreach (var kvp in ProfilesZ.GetInstance(code))
                {
                    allCrossSectionList.Add(kvp.Key, kvp.Value);
                }
            }

            if ((typesOfProfile & ProfileType.C) != 0 || ProfileType == ProfileType.All)
            {
                foreach (var kvp in ProfilesC.GetInstance(code))
                {
                    allCrossSectionList.Add(kvp.Key, kvp.Value);
                }
            }

            if ((typesOfProfile & ProfileType.Cp) != 0 || ProfileType == ProfileType.All)
            {
                foreach (var kvp in ProfilesCp.GetInstance(code))
                {
                    allCrossSectionList.Add(kvp.Key, kvp.Value);
                }
            }

            if ((typesOfProfile & ProfileType.M) != 0 || ProfileType == ProfileType.All)
            {
                foreach (var kvp in ProfilesM.GetInstance(code))
                {
                    allCrossSectionList.Add(kvp.Key, kvp.Value);
                }
            }

            if (code != CountryCode.CEN)
            {
                if ((typesOfProfile & ProfileType.F) != 0 || ProfileType == ProfileType.All)
                {
                    foreach (var kvp in ProfilesF.GetInstance(code))
                    {
                        allCrossSectionList.Add(kvp.Key, kvp.Value);
                    }
                }

                if ((typesOfProfile & ProfileType.FU) != 0 || ProfileType == ProfileType.All)
                {
                    foreach (var kvp in ProfilesFU.GetInstance(code))
                    {
                        allCrossSectionList.Add(kvp.Key, kvp.Value);
                    }
                }
            }

            return allCrossSectionList;
        }

        /// <summary>
        /// Produces arrays with one profile per distinct member Id group, taken from profileListAll
        /// in its given order; the first array is the type-based preset and is added without
        /// validation.
        /// </summary>
        static List<ProfileChars[]> BuildProfileCombinations(UniversalData data, IEnumerable<KeyValuePair<string, ProfileChars>> profileListAll, ProfileType profileType, ProfileType profileTypeSecondary)
        {
            List<MemberData> elementDatas = data.Geometry.Members;
            // Max throws if the geometry has no members; the largest Id, not the member count, is
            // what IsValidCombination receives.
            var numberOfElements = elementDatas.Max(m => m.Id);

            var profileList = profileListAll.Select(kvp => kvp.Value).ToArray();
            // Holds each distinct weight once, e.g. three profiles weighing 4.2, 4.2 and 5.0 give
            // [4.2, 5.0].
            List<double> weights = profileListAll.Select(kvp => kvp.Value[ProfileChar.Weight]).Distinct().ToList();

            Dictionary<string, ProfileChars> profileListDictionary = new Dictionary<string, ProfileChars>();
            foreach (var kvp in profileListAll)
            {
                profileListDictionary.Add(kvp.Key, kvp.Value);
            }
            IList<GroupOfProfilesDepth> groupOfProfilesDepth = GetGroupOfProfilesDepth(profileListDictionary);

            // Grouping by Id makes one slot per distinct Id, ordered by first appearance in
            // Members; all index arrays have this length.
            var elementGroups = data.Geometry.Members.GroupBy(m => m.Id, m => m).ToList();
            int[] ids = new int[elementGroups.Count];
            List<ProfileChars[]> profilesCombinations = new List<ProfileChars[]>();
            List<int[]> indexCombinations = new List<int[]>();

            // The first group starts at the first profile matching the primary type and every
            // other group at the first matching the secondary type; a group stays at index 0 if
            // nothing matches.
            for (int i = 0; i < elementGroups.Count; i++)
            {
                ids[i] = 0;
                if (i == 0)
                {
                    // preset of profileType
                    // first set usage of primary profile types
                    for (int j = 0; j < profileList.Count(); j++)
                    {
                        if ((profileType & profileList[j].Type) != 0)
                        {
                            ids[i] = j;
                            break;
                        }
                    }
                }
                else
                {
                    // preset of profileTypeSecondary
                    for (int j = 0; j < profileList.Count(); j++)
                    {
                        if ((profileTypeSecondary & profileList[j].Type) != 0)
                        {
                            ids[i] = j;
                            break;
                        }
                    }
                }
            }

            int[] indices = new int[elementGroups.Count];
            for (int i = 0; i < elementGroups.Count; i++)
            {
                indices[i] = ids[i];
            }

            indexCombinations.Add(indices);
            ProfileChars[] newCrossSection = new ProfileChars[elementGroups.Count];
            for (int i = 0; i < elementGroups.Count; i++)
            {
                newCrossSection[i] = profileList[ids[i]];
            }
            profilesCombinations.Add(newCrossSection);

            // Works like an odometer over profile indices: the last group is swept across the
            // list, then an earlier group is advanced and every later group is reset to its new
            // index. With 2 groups and 3 profiles starting at [0,0], the tuples tried are
            // [0,0],[0,1],[0,2], then [1,1],[1,2], then [2,2].
            for (int newsection = elementGroups.Count - 1; newsection >= 0; newsection--)
            {
                // Enumeration ends once the first group has reached the heaviest profile.
                if (ids[0] >= profileList.Count() - 1)
                {
                    break;
                }

                // Only runs when control has stepped back from the last group after a full sweep
                // of it.
                if (newsection < elementGroups.Count - 1)
                {
                    if (ids[newsection] >= profileList.Count() - 1)
                    {
                        // When this group has reached the last profile, the nearest earlier group
                        // that can still move is advanced instead; newsection is then reset so the
                        // for-loop decrement lands on the last group again.
                        newsection--;
                        // Stops at group 0 so it cannot go negative; group 0 is known to have room
                        // because of the check above.
                        while (newsection > 0 && ids[newsection] >= profileList.Count() - 1)
                        {
                            newsection--;
                        }
                        ids[newsection] += 1;
                        for (int i = newsection + 1; i < elementGroups.Count; i++)
                        {
                            ids[i] = ids[newsection];
                        }
                        newsection = elementGroups.Count - 1;
                    }
                    else
                    {
                        // Setting later groups equal to the advanced one means that, after any
                        // advance, indices never drop from one group to the next, so later groups
                        // are never lighter than earlier ones.
                        ids[newsection] += 1;
                        for (int i = newsection + 1; i < elementGroups.Count; i++)
                        {
                            ids[i] = ids[newsection];
                        }
                        newsection = elementGroups.Count - 1;
                    }
                }

                // Moves only the current group from its present index to the end; after this loop
                // it sits at the last index, which the next pass detects.
                for (int sec = ids[newsection]; sec < profileList.Count(); sec++)
                {
                    ids[newsection] = sec;

                    // Each tuple is copied before it is stored, because ids keeps changing as the
                    // enumeration goes on.
                    if (IsValidCombination(numberOfElements, ids, profileList, weights, profileType, profileTypeSecondary, groupOfProfilesDepth))
                    {
                        int[] localIndices = new int[elementGroups.Count];
                        for (int i = 0; i < elementGroups.Count; i++)
                        {
                            localIndices[i] = ids[i];
                        }
                        indexCombinations.Add(localIndices);

                        ProfileChars[] localCrossSection = new ProfileChars[elementGroups.Count];
                        for (int i = 0; i < elementGroups.Count; i++)
                        {
                            localCrossSection[i] = profileList[ids[i]];
                        }
                        profilesCombinations.Add(localCrossSection);
                    }
                }
            }
            return profilesCombinations;
        }
    }
}
