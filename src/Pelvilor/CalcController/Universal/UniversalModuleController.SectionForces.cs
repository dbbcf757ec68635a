/*
 * Prepares the inputs and post-processes the results of a member calculation in the universal
 * module. It places the sections where forces are evaluated, turns load data into input parameters
 * for the normal and fire checks, computes fire utilisation ratios, and splits point loads into
 * support reactions. For each combination it pulls extreme section forces from a results mapper,
 * reusing what is stored there and filling it on first use. The data system chooses which loadings
 * are read, which extremes are gathered and which combination provider is used. The country code
 * decides whether fire input exists and which extra load situations join the combinations.
 */
using Combination = Pelvilor.Common.Results.Combination;
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using PurlinChecks;

namespace Pelvilor.CalcController.Universal
{
    public partial class UniversalModuleController : CalculationController
    {
        #region calc

        /// <summary>
        /// Adds check sections around each important point, then the regular sections, into the
        /// list passed by ref. When important points exist, the ref is replaced by a new sorted
        /// list, so callers must use the updated reference.
        /// </summary>
        private static void BuildSectionForces(List<MemberImportantPoint> importantPoints, double length, ref List<SectionForces3D> sectionForces)
        {
            double position = 0;
            // The spacing always divides the length by 100, whatever SectionCount is; for a length
            // of 6 the regular sections fall at 0, 0.06, 0.12 and so on.
            double step = length / 100;

            foreach (var importantPoint in importantPoints)
            {
                var before = new SectionForces3D();
                // A non-connection point at 2.0 gets three sections, at 1.999999, 2.0 and
                // 2.000001, so forces just left and right of a jump are both sampled. For a point
                // at 0 the left one has a negative position.
                before.SectionId = importantPoint.BeginPos - 1e-6;
                before.CheckSection = true;
                // A connection point gets only the section at its own position, flagged as a
                // connection section; the sections on either side are built but not added.
                if (!importantPoint.ConnectionPoint)
                {
                    sectionForces.Add(before);
                }

                var at = new SectionForces3D();
                at.CheckSection = true;
                if (importantPoint.ConnectionPoint)
                {
                    at.CheckSection = true;
                    at.ConnectionSection = true;
                }

                at.SectionId = importantPoint.BeginPos;
                sectionForces.Add(at);

                var after = new SectionForces3D();
                after.CheckSection = true;
                after.SectionId = importantPoint.BeginPos + 1e-6;
                if (!importantPoint.ConnectionPoint)
                {
                    sectionForces.Add(after);
                }
            }

            // Regular sections receive their loop index here, which holds only until the sort
            // below renumbers everything.
            for (int index = 0; index < SectionCount; index++)
            {
                var section = new SectionForces3D();
                section.SectionId = position;
                section.SectionIndex = index;
                sectionForces.Add(section);
                position += step;
            }

            // Sorting by position and renumbering from 0 interleaves the offset sections with the
            // regular ones. With no important points the list keeps its insertion order and
            // indices are left as set.
            if (importantPoints.Any())
            {
                sectionForces = sectionForces.OrderBy(t => t.SectionId).ToList();
                for (int index = 0; index < sectionForces.Count; index++)
                {
                    sectionForces[index].SectionIndex = index;
                }
            }
        }

        /// <summary>
        /// System2 reads loadings through GetLoadingsZ and every other system through GetLoadings;
        /// the resulting map goes to the factory with the member's two deflection limits and its
        /// snow flag.
        /// </summary>
        public static InputParams GetInputParams(UniversalData data, MemberData memberData, IList<CombinationCritical> combinations)
        {
            IDictionary<TypeOfLoadCase, double> nedMap;
            if (data.UniversalDataSystem == UniversalDataSystem.System2)
            {
                nedMap = GetLoadingsZ(data);
            }
            else
            {
                nedMap = GetLoadings(data);
            }

            return InputParamsFactory.GetInputParams(nedMap, 1, combinations,
                memberData.DeflectionLimit, memberData.DeflectionLimit2, 0, 0, memberData.IsSnowLoadAc);
        }

        /// <summary>
        /// Fire input is not built for GB, BE or CH, so callers get null there and must handle it.
        /// Other countries use the same loading choice as GetInputParams, plus the fire design
        /// force from the fire resistance data and ReducedLoadFactor.
        /// </summary>
        public static InputParams GetInputParamsFR(UniversalData data, MemberData memberData, IList<CombinationCritical> combinations)
        {
            if (data.CountryCode == CountryCode.GB || data.CountryCode == CountryCode.BE || data.CountryCode == CountryCode.CH)
            {
                return null;
            }

            IDictionary<TypeOfLoadCase, double> nedMap;
            if (data.UniversalDataSystem == UniversalDataSystem.System2)
            {
                nedMap = GetLoadingsZ(data);
            }
            else
            {
                nedMap = GetLoadings(data);
            }

            return InputParamsFactory.GetInputParamsFR(nedMap, 1, combinations,
                memberData.DeflectionLimit, memberData.DeflectionLimit2, Pelvilor.Common.FireResistance.FireResistanceHelper.GetNedFR(data.FireResistanceData), ReducedLoadFactor, memberData.IsSnowLoadAc);
        }

        private static double Identity(double value)
        {
            return value;
        }

        /// <summary>
        /// Fire ratio for downward load. With the critical-temperature method it is the largest of 0, the required
        /// resistance time divided by the downward time, and the profile C4D value. For example, a
        /// resistance time of 30 and FR_timeDownLoad of 60 gives 0.5.
        /// </summary>
        private static double GetFireDownLoadCheck(FireResistance fireResistance)
        {
            double check = 0;
            if (fireResistance.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
            {
                double resistanceTime = FireResistanceDataExtensions.GetResistanceTime(fireResistance.FireResistanceType);
                double timeCheck = 0;
                if (fireResistance.FR_timeUplift < 1)
                {
                    // The 1e-6 guard keeps a zero or near-zero downward time from dividing; the
                    // time ratio then stays 0 and the profile value decides.
                    if (fireResistance.FR_timeDownLoad > 1e-6)
                    {
                        timeCheck = resistanceTime / fireResistance.FR_timeDownLoad;
                    }
                }
                else
                {
                    double downLoadCheck = 0;
                    double upliftCheck = 0;
                    if (fireResistance.FR_timeDownLoad > 1e-6)
                    {
                        downLoadCheck = resistanceTime / fireResistance.FR_timeDownLoad;
                    }

                    timeCheck = MathHelper.Max(downLoadCheck, upliftCheck);
                }

                double profileCheck = fireResistance.ProfileResult.C4D;
                check = MathHelper.Max(check, timeCheck, profileCheck);
            }
            else
            {
                // Without the critical-temperature method the profile uplift check is returned, floored at 0.
                check = Math.Max(check, fireResistance.ProfileResult.UpliftCheck);
            }

            return check;
        }

        /// <summary>
        /// Fire ratio for uplift. With the critical-temperature method it is the largest of 0, the
        /// resistance time divided by FR_timeUplift, and the profile C4U value; otherwise the
        /// profile uplift check floored at 0. A resistance time of 30 and FR_timeUplift of 15 gives
        /// 2.0.
        /// </summary>
        private static double GetFireUpliftCheck(FireResistance fireResistance)
        {
            double check = 0;
            if (fireResistance.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
            {
                double resistanceTime = FireResistanceDataExtensions.GetResistanceTime(fireResistance.FireResistanceType);
                double timeCheck = 0;
                // An uplift time below 1 gives a time ratio of 0, leaving C4U and 0 to set the
                // result.
                if (fireResistance.FR_timeUplift < 1)
                {
                    timeCheck = 0;
                }
                else
                {
                    double downLoadCheck = 0;
                    double upliftCheck = 0;
                    if (fireResistance.FR_timeUplift > 1e-6)
                    {
                        upliftCheck = resistanceTime / fireResistance.FR_timeUplift;
                    }

                    timeCheck = MathHelper.Max(downLoadCheck, upliftCheck);
                }

                double profileCheck = fireResistance.ProfileResult.C4U;
                check = MathHelper.Max(check, timeCheck, profileCheck);
            }
            else
            {
                check = Math.Max(check, fireResistance.ProfileResult.UpliftCheck);
            }

            return check;
        }

        /// <summary>
        /// Splits a point load pr at position pos on a simply supported span by the lever rule. For
        /// pr 10, pos 2 and bayLength 8 the begin reaction is 10·6/8 = 7.5 and the end reaction
        /// 2.5. bayLength must be nonzero.
        /// </summary>
        public static (double, double) GetReactionForImpulse(double pr, double pos, double bayLength)
        {
            double reactionBegin = pr * (bayLength - pos) / bayLength;
            double reactionEnd = pr - reactionBegin;
            return (reactionBegin, reactionEnd);
        }

        /// <summary>
        /// Collects extreme section forces of one combination for member span i, within the
        /// deflection span limits. It merges in self-weight reactions and the self-weight
        /// coefficient, then returns the distinct sections ordered by position in tmpList. Results
        /// are stored in checksOne under the key member, i + 1 and combination index.
        /// </summary>
        private static void CalculateCombinationExtremes(UniversalData data, IDictionary<int, List<MemberImportantPoint>> dictionaryImportantPoints, IDictionary<int, IDictionary<string, BeamResults>> dictLoadResultsForTypes, ChecksMapper checksOne, Dictionary<int, ProfileChars> charList, ProfileCheckCalculator3 shearForceType, MemberData memberData, double length, double lTor, List<MemberImportantPoint> importantPoints, CombinationCritical comb, CombinationResultsExtremeSectionForces max, LoadCaseCombiResults results, double deflSpanBeginPom, double deflSpanEndPom, int i, out double beamLength, out SectionForces3D[] tmpList)
        {
            beamLength = 0;
            beamLength = deflSpanEndPom - deflSpanBeginPom;

            CombinationResultsExtremeIndex3D isNew;
            CombinationResultsExtremeSectionForces a = null;
            CombinationResultsExtremeSectionForces b = null;
            // The load effect factor is the profile elastic modulus, except in System2 where it is
            // 1.
            var loadEffect = shearForceType.ElasticModulus;
            if (data.UniversalDataSystem == UniversalDataSystem.System2)
            {
                loadEffect = 1;
            }

            // On a stored entry, a and b start from that entry, and a is also initialised from
            // this combination's section results.
            if (checksOne.TryGetResult(memberData, i + 1, comb.Index, out isNew))
            {
                isNew.InitSectionForces(out a);
                isNew.Init(ref a,
                    results.Results);
                isNew.InitSectionForces(out b);
            }
            else
            {
                // System2 records the sections with the smallest and largest Nx and My inside the
                // span, plus every section inside the span whose My is within 1e-6 of zero.
                if (data.UniversalDataSystem == UniversalDataSystem.System2)
                {
                    var aTmp = new CombinationResultsExtremeSectionForces();
                    a = aTmp;
                    b = new CombinationResultsExtremeSectionForces();

                    results.Results.Where(t => t.SectionId >= deflSpanBeginPom && t.SectionId <= deflSpanEndPom).MinMaxByOrDefault(t => t.Nx, out SectionForces3D minNDistinctA, out SectionForces3D minNDistinctB);
                    results.Results.Where(t => t.SectionId >= deflSpanBeginPom && t.SectionId <= deflSpanEndPom).MinMaxByOrDefault(t => t.My, out SectionForces3D minMyDistinctA, out SectionForces3D minMyDistinctB);

                    a.MinN = minNDistinctA;
                    a.MaxN = minNDistinctB;
                    a.MinM = minMyDistinctA;
                    a.MaxM = minMyDistinctB;

                    // The zero-moment sections are added once per important point of the member,
                    // so repeats are possible; the Distinct step at the end keeps one section per
                    // position.
                    foreach (var importantPointI in dictionaryImportantPoints[memberData.Id])
                    {
                        var minMyDistinctI = results.Results.Where(t => Math.Abs(t.My) < 1e-6);
                        foreach (var minMyDistinct in minMyDistinctI)
                        {
                            if (minMyDistinct.SectionId >= deflSpanBeginPom && minMyDistinct.SectionId <= deflSpanEndPom)
                            {
                                aTmp.Results.Add(minMyDistinct);
                            }
                        }
                    }
                }
                else
                {
                    // Other systems record only the Nx extremes and the zero-moment sections
                    // inside the span.
                    var aTmp = new CombinationResultsExtremeSectionForces();
                    b = new CombinationResultsExtremeSectionForces();

                    results.Results.Where(t => t.SectionId >= deflSpanBeginPom && t.SectionId <= deflSpanEndPom).MinMaxByOrDefault(t => t.Nx, out SectionForces3D minNDistinctA, out SectionForces3D minNDistinctB);

                    aTmp.MinN = minNDistinctA;
                    aTmp.MaxN = minNDistinctB;

                    foreach (var result in results.Results.Where(t => Math.Abs(t.My) < 1e-6))
                    {
                        if (result.SectionId >= deflSpanBeginPom)
                        {
                            if (result.SectionId <= deflSpanEndPom)
                            {
                                aTmp.Results.Add(result);
                            }
                        }
                    }

                    a = aTmp;
                }
                // The local result and the stored result are two separate objects built from the
                // same a, so later changes to isNew do not reach the stored one.
                isNew = new CombinationResultsExtremeIndex3D(a);
                checksOne.AddResult(memberData, i + 1, comb.Index, new CombinationResultsExtremeIndex3D(a));
            }

            UpdateAllResultsByReactionsFromSW(data, memberData, isNew, b, dictLoadResultsForTypes, charList, dictionaryImportantPoints);
            max.Set(b);
            a.Set(a);

            // A self-weight load case in the combination supplies its coefficient, cast to float,
            // for the summation; without one the factor is 1.
            LoadCaseCalc selector = comb.LoadCase.FirstOrDefault(x => x.TypeOfLoadCase == TypeOfLoadCase.SW);

            if (selector != null)
            {
                isNew.SumWithCoeff(a, max, (float)selector.Coeff, loadEffect, lTor);
            }
            else
            {
                isNew.SumWithCoeff(a, max, 1.0f, loadEffect, lTor);
            }

            List<SectionForces3D> tmpList2 = a.ToList();

            // Null entries are dropped, one section per position is kept, and sections at negative
            // positions are removed before ordering by position.
            tmpList = tmpList2.Where(t => t != null).Distinct((x, y) => x.SectionId == y.SectionId).Where(t => t.SectionId >= 0).OrderBy(t => t.SectionId).ToArray();
        }

        /// <summary>
        /// Builds ULS combinations for the EN1993 6_2 situation without snow and with auxiliary
        /// combinations only. Combinations for 6_1_3 are then added to the same list, and GB also
        /// adds 6_1_7 while CH adds 6_1_4.
        /// </summary>
        private static IList<Combination> GetCombinations(UniversalData data)
        {
            CombiProvider.CombiSettings combiSetiings = new CombiProvider.CombiSettings();
            combiSetiings.LoadSituation = LoadSituationType.Stav_EN1993_1_1_6_2;
            combiSetiings.AddSnowAc = false;
            combiSetiings.AuxCombiOnly = true;
            CombiProvider.CombiSettings settingsOriginal = combiSetiings;
            CombiProvider combiProvider = CreateCombiProvider(data.CountryCode, data.UniversalDataSystem);
            IList<Combination> combinations = combiProvider.GetUlsCombinations(settingsOriginal);
            AddCombinations(combiProvider, settingsOriginal, combinations, LoadSituationType.Stav_EN1993_1_1_6_1_3);

            if (data.CountryCode == CountryCode.GB)
            {
                AddCombinations(combiProvider, settingsOriginal, combinations, LoadSituationType.Stav_EN1993_1_1_6_1_7);
            }

            if (data.CountryCode == CountryCode.CH)
            {
                AddCombinations(combiProvider, settingsOriginal, combinations, LoadSituationType.Stav_EN1993_1_1_6_1_4);
            }

            return combinations;
        }

        /// <summary>
        /// System1004 uses the roof provider, System2 the special provider and Grasp the base
        /// provider, each for the given country.
        /// </summary>
        private static CombiProvider CreateCombiProvider(CountryCode countryCode, UniversalDataSystem universalDataSystem)
        {
            switch (universalDataSystem)
            {
                case UniversalDataSystem.System1004:
                    return CombiProvider.GetRoofCombiProvider(countryCode);
                case UniversalDataSystem.System2:
                    return CombiProvider.CreateSpecialProvider(countryCode);
                case UniversalDataSystem.Grasp:
                    return CombiProvider.CreateBaseProvider(countryCode);
                // Any other system throws NotImplementedException, which also stops
                // GetCombinations for that data.
                default:
                    throw new NotImplementedException();
            }
        }
     
        #endregion


    }
}
