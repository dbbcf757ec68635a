/*
 * Builds the ULS load combinations and turns them into member loads and combined beam results for
 * the Universal module. CreateCombinations sets psi0 and snow options by design system and
 * country, then collects primary and secondary load-situation combinations. CalculateLoadEffect
 * and SumBeamResults both weight per-load-case values by a critical combination's coefficients.
 * CalculateUniversal and CalculateGrouped run the same steps: read material values, group members
 * by LevelOfCalculation, and rebuild CalculationUniversalModuleData. They then pass to level-based
 * or module-wide calculation. MergeFireResistance and ValidateLoadCaseNames are helpers that
 * compare fire checks and look up flags.
 */
using Combination = Pelvilor.Common.Results.Combination;
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Common;
using Pelvilor.Common.Properties;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using PurlinChecks;
using System;
using System.Collections.Generic;
using PrideZa.Diagnostics;
using System.Linq;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Controller for Universal module.
    /// </summary>
    public partial class UniversalModuleController : CalculationController
    {
        /// <summary>
        /// Gets list of combinations for ULS, without load areas.
        /// </summary>
        /// <param name="data">Acquired data.</param>
        /// <returns>List of combinations.</returns>
        private static IList<Combination> CreateCombinations(UniversalData data)
        {
            // Every combination this method returns comes from this provider, which is built from
            // the country and the design system.
            CombiProvider combiProv = CreateCombiProvider(data.CountryCode, data.UniversalDataSystem);

            // psi0CombiOn is used for the primary ULS, road and wind-pattern situations, and
            // psi0CombiOff for the two roof patterns. Both start with Psi0 0 and accompanying snow
            // enabled, and the branches below change them.
            var psi0CombiOn = new CombiProvider.CombiSettings();
            psi0CombiOn.LoadSituation = LoadSituationType.Qpsi0;
            psi0CombiOn.Psi0 = 0;
            psi0CombiOn.AddSnowAc = true;

            var psi0CombiOff = new CombiProvider.CombiSettings();
            psi0CombiOff.LoadSituation = LoadSituationType.Qpsi0;
            psi0CombiOff.Psi0 = 0;
            psi0CombiOff.AddSnowAc = true;

            // For EurocodesNB, psi0 defaults to 1 and is looked up by LoadingArea only for the
            // listed countries. BE2 is in the second list only, so its On setting keeps 1 while
            // its Off setting takes the looked-up value.
            if (data.UniversalDataSystem == UniversalDataSystem.EurocodesNB)
            {
                float psi0 = 1f;
                if (data.CountryCode == CountryCode.PL || data.CountryCode == CountryCode.FR || data.CountryCode == CountryCode.BE1)
                {
                    psi0 = DataTools.DataToolsHelper.PsiDictionary[data.LoadingArea];
                }

                psi0CombiOn.Psi0 = psi0;

                // The reset is needed because the block above may already have replaced psi0 with
                // a looked-up value.
                psi0 = 1;
                if (data.CountryCode == CountryCode.PL || data.CountryCode == CountryCode.FR || data.CountryCode == CountryCode.BE1 || data.CountryCode == CountryCode.BE2)
                {
                    psi0 = DataTools.DataToolsHelper.PsiDictionary[data.LoadingArea];
                }

                psi0CombiOff.Psi0 = psi0;
            }

            // Plain Eurocodes and IBC override only the Off setting. The On setting keeps Psi0 0,
            // since EurocodesNB is the only system that changes it.
            if (data.UniversalDataSystem == UniversalDataSystem.Eurocodes || data.UniversalDataSystem == UniversalDataSystem.IBC)
            {
                psi0CombiOff.Psi0 = ReducedLoadFactor;
            }

            // IBC and the RU/RU17 countries turn off accompanying snow in both settings. The two
            // checks are independent, so either one is enough.
            if (data.UniversalDataSystem == UniversalDataSystem.IBC)
            {
                psi0CombiOn.AddSnowAc = false;
                psi0CombiOff.AddSnowAc = false;
            }

            if (data.CountryCode == CountryCode.RU || data.CountryCode == CountryCode.RU17)
            {
                psi0CombiOn.AddSnowAc = false;
                psi0CombiOff.AddSnowAc = false;
            }

            // critCombi is given to every AddCombinationsSecondary call below and is returned
            // afterwards, so the result is the primary list plus whatever those calls leave in it.
            IList<Combination> critCombi = combiProv.GetUlsCombinations(psi0CombiOn);

            // Roof pattern situations use the Off settings and are skipped for RU, RU17 and AE1.
            if (data.CountryCode != CountryCode.RU && data.CountryCode != CountryCode.RU17 && data.CountryCode != CountryCode.AE1)
            {
                AddCombinationsSecondary(combiProv, psi0CombiOff, critCombi, LoadSituationType.QpsiRoofPat1);
                AddCombinationsSecondary(combiProv, psi0CombiOff, critCombi, LoadSituationType.QpsiRoofPat2);
            }

            // The road situation is added for every system and country.
            AddCombinationsSecondary(combiProv, psi0CombiOn, critCombi, LoadSituationType.QPsi0RRoads);

            // Wind patterns are added only for plain Eurocodes and never for RU/RU17, and AE1 gets
            // pattern 1 only. For example, Eurocodes with AE1 yields the primary, road and wind
            // pattern 1 combinations.
            if (data.UniversalDataSystem == UniversalDataSystem.Eurocodes)
            {
                if (data.CountryCode != CountryCode.RU && data.CountryCode != CountryCode.RU17)
                {
                    AddCombinationsSecondary(combiProv, psi0CombiOn, critCombi, LoadSituationType.QPsiWindPat1);
                    if (data.CountryCode != CountryCode.AE1)
                    {
                        AddCombinationsSecondary(combiProv, psi0CombiOn, critCombi, LoadSituationType.QPsiWindPat2);
                    }
                }
            }

            return critCombi;
        }

        /// <summary>
        /// Gets psi coefficient of main load.
        /// </summary>
        /// <param name="data">Data of universal.</param>
        /// <returns>Psi coefficient.</returns>
        public static float GetLoadingAreaPsi(UniversalData data)
        {
            // Only Roof gives 1; CategoryA, CategoryC and any other area give 0.7.
            switch (data.LoadingArea)
            {
                case LoadingArea.CategoryA:
                    return 0.7f;
                case LoadingArea.CategoryC:
                    return 0.7f;
                case LoadingArea.Roof:
                    return 1f;
                default:
                    return 0.7f;
            }
        }

        /// <summary>
        /// Gets FR psi coefficient of main load.
        /// </summary>
        /// <param name="data">Data of universal.</param>
        /// <returns>Psi coefficient.</returns>
        public static float GetLoadingAreaPsiFR(UniversalData data)
        {
            // Each area has its own value here, and any area not listed falls back to 1.
            switch (data.LoadingArea)
            {
                case LoadingArea.CategoryA:
                    return 0.3f;
                case LoadingArea.CategoryC:
                    return 0.6f;
                case LoadingArea.Roof:
                    return 0.8f;
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// Gets load of the member for the critical combination.
        /// </summary>
        private static double CalculateLoadEffect(UniversalData uni, ProfileChars profileChars, MemberData memberData, CombinationCritical critCombi)
        {
            // dictQt1 is built from Load paired with Load, and dictQt2 from Load paired with
            // Load2. GetLoadValue picks between them by load-area type. dictQt2 is indexed with
            // every key of dictQt1 except Q_2a, so it must contain those keys.
            IDictionary<TypeOfLoadCase, double> dictQt1 = GetLoads(uni.UniversalDataSystem, uni.Load, uni.Load, uni.CountryCode, uni.LoadingArea);
            IDictionary<TypeOfLoadCase, double> dictQt2 = GetLoads(uni.UniversalDataSystem, uni.Load, uni.Load2, uni.CountryCode, uni.LoadingArea);

            // Q_2a is set directly, to 0 for IBC and otherwise to the profile Weight times 10. The
            // loop below skips it, so it is not scaled by load widths.
            if (dictQt1.ContainsKey(TypeOfLoadCase.Q_2a))
            {
                if (uni.UniversalDataSystem == UniversalDataSystem.IBC)
                {
                    dictQt1[TypeOfLoadCase.Q_2a] = 0;
                }
                else
                {
                    dictQt1[TypeOfLoadCase.Q_2a] = profileChars[ProfileChar.Weight] * 10;
                }
            }

            // The keys are copied with ToList because the loop writes back into dictQt1, and
            // changing a dictionary while enumerating its Keys throws.
            foreach (TypeOfLoadCase loadCase in dictQt1.Keys.ToList())
            {
                if (loadCase == TypeOfLoadCase.Q_2a)
                {
                    continue;
                }

                // End points are relative positions scaled by the geometry, with X by Width and Y
                // by Length. For example, Position 0.5 with Width 12 gives X = 6.
                Point point1 = new Point() { X = memberData.X1.Position * uni.Geometry.Width, Y = memberData.Y1.Position * uni.Geometry.Length };
                Point point2 = new Point() { X = memberData.X2.Position * uni.Geometry.Width, Y = memberData.Y2.Position * uni.Geometry.Length };
                // The zone with the largest Distance is taken on each side, and it is null when
                // that side has no zones.
                ZoneData zl = memberData.LoadWidthLeft.MaxByOrDefault(p => p.Distance);
                ZoneData zr = memberData.LoadWidthRight.MaxByOrDefault(p => p.Distance);

                double leftLoadWidth = MemberDataHelper.GetLeftLoadWidth(uni, memberData, zl);
                // The final true/false argument selects the left or right side for classification.
                // The area type then decides which of the two dictionary values GetLoadValue uses.
                double loadL = GetLoadValue(LoadAreasCenterTestProvider.GetLoadAreaType(uni.LoadAreas, uni.Geometry.Width, uni.Geometry.Length, point1, point2, leftLoadWidth, true), dictQt1[loadCase], dictQt2[loadCase]); //left

                double loadR = GetLoadValue(LoadAreasCenterTestProvider.GetLoadAreaType(uni.LoadAreas, uni.Geometry.Width, uni.Geometry.Length, point1, point2, MemberDataHelper.GetRightLoadWidth(uni, memberData, zr), false), dictQt1[loadCase], dictQt2[loadCase]);
                // Each side contributes value × zone Distance × load width, and a side with no
                // zone contributes 0. For example, value 2, Distance 3 and width 1.5 give 9.
                if (zl != null)
                {
                    loadL *= zl.Distance * leftLoadWidth;
                }
                else
                {
                    loadL = 0;
                }

                if (zr != null)
                {
                    loadR *= zr.Distance * MemberDataHelper.GetRightLoadWidth(uni, memberData, zr);
                }
                else
                {
                    loadR = 0;
                }

                // The entry now holds the summed line load of both sides in place of the raw load
                // value.
                dictQt1[loadCase] = loadL + loadR;
            }

            double result = 0;

            // Load cases missing from the critical combination add nothing. For example,
            // coefficients 1.35 and 1.5 on loads 2 and 4 give 2.7 + 6 = 8.7.
            foreach (TypeOfLoadCase load in dictQt1.Keys)
            {
                LoadCaseCalc loadCalc = critCombi.LoadCase.FirstOrDefault(p => p.TypeOfLoadCase == load);
                if (loadCalc == null)
                {
                    continue;
                }

                result += loadCalc.Coeff * dictQt1[load];
            }

            return result;
        }

        /// <summary>
        /// Uplift and downward fields are compared and replaced independently, so the merged
        /// fireResistance can mix values from both inputs. On equal check values the existing
        /// fields are kept.
        /// </summary>
        private static void MergeFireResistance(ref FireResistance fireResistance, FireResistance newFireResistance)
        {
            double oldFRR = GetFireUpliftCheck(fireResistance);
            double newFRR = GetFireUpliftCheck(newFireResistance);

            if (oldFRR < newFRR)
            {
                fireResistance.θ_critUplift = newFireResistance.θ_critUplift;
                fireResistance.FR_timeUplift = newFireResistance.FR_timeUplift;
                fireResistance.CheckCriticalTemperatureUplift = newFireResistance.CheckCriticalTemperatureUplift;
            }

            oldFRR = GetFireDownLoadCheck(fireResistance);
            newFRR = GetFireDownLoadCheck(newFireResistance);

            if (oldFRR < newFRR)
            {
                fireResistance.θ_critDownLoad = newFireResistance.θ_critDownLoad;
                fireResistance.FR_timeDownLoad = newFireResistance.FR_timeDownLoad;
                fireResistance.CheckCriticalTemperatureDownLoad = newFireResistance.CheckCriticalTemperatureDownLoad;
            }
        }

        /// <summary>
        /// The output has one BeamResults per input beam, each with one LoadCaseCombiResults per
        /// critical combination in the same order. Every entry sums the beam's load-case results
        /// weighted by that combination's coefficients.
        /// </summary>
        private static List<BeamResults> SumBeamResults(IList<CombinationCritical> criticalCombinations, List<BeamResults> allCombiResult)
        {
            var criticalBeamResultsList = new List<BeamResults>();

            foreach (var beamResults in allCombiResult)
            {
                var criticalBeamResult = new BeamResults() { BeamId = beamResults.BeamId };

                foreach (var criticalCombination in criticalCombinations)
                {
                    var criticalLoadCaseCombiResults = new LoadCaseCombiResults();
                    bool newAllResult = true;

                    // Load cases are walked from last to first, and any load case not present in
                    // the critical combination is skipped.
                    for (int i = beamResults.LoadCaseCombiResults.Count - 1; i >= 0; i--)
                    {
                        LoadCaseCombiResults loadCaseCombiResult = beamResults.LoadCaseCombiResults[i];
                        var combinationType = criticalCombination.LoadCase.FirstOrDefault(p => p.TypeOfLoadCase == loadCaseCombiResult.TypeOfLoadCase);

                        if (combinationType == null)
                        {
                            continue;
                        }

                        // if result list contains any item
                        if (loadCaseCombiResult.Results.Any())
                        {
                            // add every result
                            for (int j = 0; j < loadCaseCombiResult.Results.Count; j++)
                            {
                                var allResItem = loadCaseCombiResult.Results[j];

                                // The first contributing load case creates the SectionForces3D
                                // items and copies their section index and flags. Later load cases
                                // add into the item at the same index j, so they need at least as
                                // many results, in the same section order.
                                if (newAllResult)
                                {
                                    var newResItem = new SectionForces3D();
                                    newResItem.SumWithCoeff(allResItem, Math.Round(combinationType.Coeff, 4));
                                    newResItem.SectionIndex = allResItem.SectionIndex;
                                    newResItem.CheckSection = allResItem.CheckSection;
                                    newResItem.ConnectionSection = allResItem.ConnectionSection;
                                    criticalLoadCaseCombiResults.Results.Add(newResItem);
                                }
                                else
                                {
                                    criticalLoadCaseCombiResults.Results[j].SumWithCoeff(allResItem, combinationType.Coeff);
                                }
                            }

                            // Support values Rz1 and Rz2 are summed with the same coefficient, but
                            // only for load cases that have results.
                            criticalLoadCaseCombiResults.Rz1 += loadCaseCombiResult.Rz1 * combinationType.Coeff;
                            criticalLoadCaseCombiResults.Rz2 += loadCaseCombiResult.Rz2 * combinationType.Coeff;
                            // The flag is cleared only after a load case with results, so a load
                            // case with an empty list does not take the place of the one that
                            // creates the items.
                            newAllResult = false;
                        }
                    }

                    // An entry is added even when no load case matched, leaving empty Results and
                    // zero support values.
                    criticalBeamResult.LoadCaseCombiResults.Add(criticalLoadCaseCombiResults);
                }

                criticalBeamResultsList.Add(criticalBeamResult);
            }

            return criticalBeamResultsList;
        }

        private (UniversalModuleResults, CalculationUniversalModuleData) CalculateUniversal(UniversalData data)
        {
            // Yield strength and elastic modulus come from the profile set for the country, and
            // the check calculator below uses them.
            DataTools.ReadYieldAndModulus(ProfilesM.GetInstance(data.CountryCode), out double yieldStrength, out double elasticModulus);

            // Each group holds the members that share a LevelOfCalculation, and the number of
            // groups is logged.
            var configList = data.Geometry.Members.GroupBy(mm => mm.LevelOfCalculation).ToList();

            Logger.LogDebug(TextResources.GetText(3789), configList.Count);

            var result = new UniversalModuleResults() { LevelResults = new List<LevelResults>() };
            // The property is cleared before GetCalculationData runs and then set to its output.
            // The same data goes to the level calculation and is returned with the results.
            this.CalculationUniversalModuleData = null;
            this.GetCalculationData(data, configList, out CalculationUniversalModuleData calculationData);
            this.CalculationUniversalModuleData = calculationData;

            CalcContext calcContext;
            if (data.UniversalDataSystem == UniversalDataSystem.IBC)
            {
                calcContext = new CalcContext(data, data.CountryCode);
            }
            else
            {
                calcContext = new CalcContext(data, data.CountryCode);
            }

            // One check calculator is shared by all levels.
            var checkCalculator = new ProfileCheckCalculator3(yieldStrength, elasticModulus);
            // CalculateLevels fills result, whose LevelResults list was created empty above.
            CalculateLevels(data, configList, result, calculationData, calcContext, checkCalculator);

            return (result, this.CalculationUniversalModuleData);
        }

        private (UniversalModuleResults, CalculationUniversalModuleData) CalculateGrouped(UniversalData data)
        {
            DataTools.ReadYieldAndModulus(ProfilesM.GetInstance(data.CountryCode), out double yieldStrength, out double elasticModulus);

            var configList = data.Geometry.Members.GroupBy(mm => mm.LevelOfCalculation).ToList();

            Logger.LogDebug(TextResources.GetText(3789), configList.Count);

            var result = new UniversalModuleResults() { LevelResults = new List<LevelResults>() };
            this.CalculationUniversalModuleData = null;
            this.GetCalculationData(data, configList, out CalculationUniversalModuleData calculationData);
            this.CalculationUniversalModuleData = calculationData;

            CalcContext calcContext;
            if (data.UniversalDataSystem == UniversalDataSystem.IBC)
            {
                calcContext = new CalcContext(data, data.CountryCode);
            }
            else
            {
                calcContext = new CalcContext(data, data.CountryCode);
            }

            var checkCalculator = new ProfileCheckCalculator3(yieldStrength, elasticModulus);
            // Progress is measured in combinations, and this is set before CalculateModuleResults
            // runs. CalculateUniversal does not set it.
            this.MaxProgress = calculationData.Combinations.Count;

            CalculateModuleResults(data, configList, result, calculationData, calcContext, checkCalculator);

            return (result, this.CalculationUniversalModuleData);
        }

        /// <summary>
        /// For the first three profile chars, a key is built from the index, a text resource and
        /// the char's Name. The method returns false as soon as checkMapHelper has a flag under any
        /// of these keys and true otherwise. Only the presence of the flag matters, not its value,
        /// and indices above 2 are never checked.
        /// </summary>
        private bool ValidateLoadCaseNames(CalculationUniversalModuleData calculationUniversalModuleData, ProfileMemberWeight configuration)
        {
            bool hasThinnedEdge;
            for (int i = 0; i < configuration.ProfileChars.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        if (calculationUniversalModuleData.checkMapHelper.TryGetFlag(i + TextResources.GetText(3733) + configuration.ProfileChars[0].Name, out hasThinnedEdge))
                        {
                            return false;
                        }

                        break;

                    case 1:
                        if (calculationUniversalModuleData.checkMapHelper.TryGetFlag(i + TextResources.GetText(3733) + configuration.ProfileChars[1].Name, out hasThinnedEdge))
                        {
                            return false;
                        }

                        break;
                    case 2:
                        if (calculationUniversalModuleData.checkMapHelper.TryGetFlag(i + TextResources.GetText(3733) + configuration.ProfileChars[2].Name, out hasThinnedEdge))
                        {
                            return false;
                        }

                        break;
                }
            }

            return true;
        }
    }
}
