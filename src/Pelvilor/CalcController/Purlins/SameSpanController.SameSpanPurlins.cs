/*
 * Checks a three-profile same-span purlin layout with three parts: the first bay, the second bay,
 * and the repeated inner bays. The method first builds per-profile results with weights and
 * deflection limits, and returns early if any profile fails the slenderness check. Otherwise it
 * builds an eight-bay variable-span model and runs the analysis. The down-load side and the uplift
 * side are each filled either from the standard profile calculation or from the analysis results,
 * and CanCalculateAsStandard decides each side separately. Reactions and load cases are then
 * gathered and the analysis is exported, with the analysis objects closed and disposed in a
 * finally block.
 */
namespace Pelvilor.CalcController.Purlins
{

    #region using directives
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using GALVENO.Services.Common;
    using Common;
    using Checks;
    using DataModel;
    using DataModel.Profiles;
    using DataModel.Purlins;
    using AnalysisModel;
    using CI.StructModel.Structure;
    using PurlinChecks;
    #endregion

    /// <summary>
    /// Same Span Controller
    /// </summary>
    public partial class SameSpanController : CalculationController
    {
        /// <summary>
        /// Calculate the same span purlin results.
        /// </summary>
        /// <param name="calculationType">profile check calculator</param>
        /// <param name="loadConfigType">calculation state</param>
        /// <param name="simpleData">purlin data</param>
        /// <param name="profiles">Profiles</param>
        /// <param name="inputParams">input params</param>
        /// <param name="loadSituationTypes">load situation types</param>
        /// <param name="combinations">combinations</param>
        /// <returns>Profiles results</returns>
        [SuppressMessage(
            "StyleCop.CSharp.MaintainabilityRules",
            "SA1120:CommentsMustContainText",
            Justification = "Reviewed. Suppression is OK here.")]
        private (IList<(ProfileResult result, NegativeDeflectionInfo defl)>, LoadCasesModelReaction3D) CalculateSameSpanPurlins(
            ProfileCheckCalculator3 calculationType,
            ParticleState loadConfigType,
            SameSpanData simpleData,
            IProfiles profiles,
            IList<InputParams> inputParams,
            IList<LoadSituationType> loadSituationTypes,
            IList<CombinationCritical> combinations)
        {
            // Profiles are looked up by the names stored in ExtendedData. Entry 2 is looked up
            // twice, so the array has four entries, but only the first three feed the per-profile
            // results below. The whole array is passed on to the analysis-based calculations.
            var currentProfs =
            new[]
            {
                profiles[simpleData.ExtendedData[0].Profile],
                profiles[simpleData.ExtendedData[1].Profile],
                profiles[simpleData.ExtendedData[2].Profile],
                profiles[simpleData.ExtendedData[2].Profile],
            };

            #region SelsalixLengthLocalVariables
            var bayLength = simpleData.BayLength;

            // Overlap at the end of the first bay, taken from the first internal support setting.
            // It is the first bay's OverlapEnd and also enters the total weight of profiles two
            // and three.
            var beginOverlapLength        = bayLength.GetSelsalixOverlap(simpleData.CalculationSettings.SelsalixElongation.FirstInternalSupport);
            // Long variant of the first internal support overlap. It sets the first profile's
            // total weight and the second bay's OverlapBeg.
            var beginOverlapLengthLong    = bayLength.GetSelsalixOverlapLong(simpleData.CalculationSettings.SelsalixElongation.FirstInternalSupportLong);
            // Overlap used at the internal supports from the end of the second bay onwards, on
            // both ends of every inner bay and the last bay.
            var overlapLength             = bayLength.GetSelsalixOverlap(simpleData.CalculationSettings.SelsalixElongation.InternalSupport);
            #endregion

            #region ResultsData
            // Each profile's Values array is read at fixed positions: index 6 is stored as the
            // profile height and index 15 as the unit weight. The heights feed both the
            // slenderness check and the struts type.
            var height1 = currentProfs[0].Values[6];
            var height2 = currentProfs[1].Values[6];
            var height3 = currentProfs[2].Values[6];

            var w1 = currentProfs[0].Values[15];
            // Only the first profile takes the reinforcement. Its unit weight is added to w1, so
            // the first profile's total weight includes it, and its name gets a suffix further
            // down.
            if (simpleData.ReinforceProfile != null)
            {
                w1 += profiles[simpleData.ReinforceProfile].Values[15];
            }

            var w2 = currentProfs[1].Values[15];
            var w3 = currentProfs[2].Values[15];

            // Each deflection limit is the bay length divided by a ratio. For example, a bay
            // length of 6000 with a DeflectionLimit of 200 gives 30. The downward and upward
            // limits use the same ratio, and the third limit uses the ratio from
            // PurlinReportBase.GetDeflectionLimit.
            var deflLimI = bayLength / simpleData.DeflectionLimit;
            var deflLimIu = bayLength / simpleData.DeflectionLimit;
            var deflLim2 = bayLength / PurlinReportBase.GetDeflectionLimit(simpleData);
            #endregion

            // Holds one slot per profile, all starting as null. Only CalculateSameSpanResults
            // receives this list, so on every other path the returned deflection entries stay
            // null.
            IList<NegativeDeflectionInfo> deflects = new List<NegativeDeflectionInfo>(3) { null, null, null };

            #region result profile input data
            // Three results in profile order: first bay, second bay, inner bays. The first
            // profile's total weight comes from CalculateWeightedLoad with the long begin overlap.
            // The other two use CalculateCombinedLoad with the begin overlap, the internal overlap
            // and the bays count. All three share the same deflection limits, and each struts type
            // comes from that profile's height and the load width.
            IList<ProfileResult> result = new List<ProfileResult>(3)
            {
                new ProfileResult
                {
                    Profile = simpleData.ExtendedData[0].Profile,
                    Name = simpleData.ExtendedData[0].Profile,
                    ProfileHeight = height1,
                    UnitWeight = w1,
                    StrutsCount = simpleData.ExtendedData[0].StrutsCount,
                    TotalWeight = ElongationCalculator.CalculateWeightedLoad(bayLength, beginOverlapLengthLong, w1),
                    LimitDeflectionD = deflLimI,
                    LimitDeflectionU = deflLimIu,
                    LimitDeflection2 = deflLim2,
                    StrutsType = DataTools.GetStrutsType(height1, simpleData.LoadWidth),
                },
                new ProfileResult
                {
                    Profile = simpleData.ExtendedData[1].Profile,
                    Name = simpleData.ExtendedData[1].Profile,
                    ProfileHeight = height2,
                    UnitWeight = w2,
                    StrutsCount = simpleData.ExtendedData[1].StrutsCount,
                    TotalWeight = ElongationCalculator.CalculateCombinedLoad(bayLength, beginOverlapLength,
                        overlapLength, w2, simpleData.BaysCount),
                    LimitDeflectionD = deflLimI,
                    LimitDeflectionU = deflLimIu,
                    LimitDeflection2 = deflLim2,
                    StrutsType = DataTools.GetStrutsType(height2, simpleData.LoadWidth),
                },
                new ProfileResult
                {
                    Profile = simpleData.ExtendedData[2].Profile,
                    Name = simpleData.ExtendedData[2].Profile,
                    ProfileHeight = height3,
                    UnitWeight = w3,
                    StrutsCount = simpleData.ExtendedData[2].StrutsCount,
                    TotalWeight = ElongationCalculator.CalculateCombinedLoad(bayLength, beginOverlapLength,
                        overlapLength, w3, simpleData.BaysCount),
                    LimitDeflectionD = deflLimI,
                    LimitDeflectionU = deflLimIu,
                    LimitDeflection2 = deflLim2,
                    StrutsType = DataTools.GetStrutsType(height3, simpleData.LoadWidth),
                },
            };

            if (simpleData.ReinforceProfile != null)
            {
                // Profile was set to the same string as Name, so Profile keeps the bare profile
                // name while only Name shows the reinforcement.
                result[0].Name += " + " + Pelvilor.Resources.Properties.Resources.VS_Reinforcement;
            }
            #endregion

            // Cleared when any profile fails the slenderness test. The loop still checks every
            // result, so each failing one gets its results set rather than stopping at the first.
            var check = true;

            foreach (var res in result)
            {
                // A true return from ValidateSlenderness marks the profile as failing. Its results
                // are then set by SetResultsTo10, and the analysis is skipped for the whole
                // layout.
                if (
                    ValidateSlenderness(bayLength, res.ProfileHeight, simpleData.CalculationSettings.SlendernessLimLowerSelsalix,
                    simpleData.CalculationSettings.SlendernessLimUpperButt))
                {
                    res.SetResultsTo10();
                    check = false;
                }
            }

            // Early return without analysis. Every deflection entry is still null and the reaction
            // model is null, so the caller receives a null second item on this path.
            if (check == false)
            {
                IList<(ProfileResult result, NegativeDeflectionInfo defl)>
                tupleResult = new List<(ProfileResult result, NegativeDeflectionInfo defl)>();

                for (var index = 0; index < result.Count; index++)
                {
                    tupleResult.Add((result[index], deflects[index]));
                }

                return (tupleResult, null);
            }

            #region Analysis
            // Created before the analysis try block and disposed in its finally. It is the model
            // handed to ComputeProfileResults on the standard paths.
            var famesemodel = new ElongationCalculator(simpleData, simpleData.CountryCode);

            // Analysis input for the layout. Model-wide wind pressure and uplift are zero because
            // wind values are set per bay below. The load situation is fixed to GravityRoof, with
            // second-order analysis and point forces switched on. The first accidental snow flag
            // comes from IsSnowLoadAcc_1 only with extended input, and from IsSnowLoadAc
            // otherwise.
            var inputData = new VariableSpanData
            {
                BayForcesExtremeCoeff = 1.2, // Extreme values factor
                Bays = new List<VariableSpan>(8),
                CountryCode = simpleData.CountryCode,
                DeadLoad = simpleData.DeadLoad,
                DeflectionLimit = simpleData.DeflectionLimit,
                ImposedLoad = simpleData.ImposedLoad,
                ImposedLoad2 = simpleData.ImposedLoad2,
                IsNormalForce = simpleData.IsNormalForce,
                IsPointForce = true,
                IsSecondOrder = true,
                IsSnowAccumulation = false,
                LoadSituation = LoadSituationType.GravityRoof,
                LoadWidth = simpleData.LoadWidth,
                NeglectSelfWeight = false,
                NormalForce = simpleData.NormalForce,
                NumberOfBays = 8,
                OverlapsType = OverlapsType.UserInput,
                PurlinStability = simpleData.PurlinStability,
                RoofAngle = simpleData.RoofAngle,
                SimpleAnalysisModel = false,
                SnowLoad = simpleData.SnowLoad,
                StiffForDefl = simpleData.CalculationSettings.StiffForDefl,
                StrutsInput = StrutsInputType.UserInput, // input of struts number
                SupplementaryLoad = simpleData.SupplementaryLoad,
                WindPressure = 0,
                WindUplift = 0,
                FireResistanceData = simpleData.FireResistanceData,
                IsSnowDriftsLeft = simpleData.IsSnowDrifts,
                SnowDriftsLeft = simpleData.SnowDrifts,
                WindZonesUplift = simpleData.WindZonesUplift,
                WindZonesPressure = simpleData.WindZonesPressure,
                NumberOfWindZonesUplift = simpleData.NumberOfWindZonesUplift,
                NumberOfWindZonesPressure = simpleData.NumberOfWindZonesPressure,
                SnowLoadAcc1 = simpleData.SnowLoadAc,
                SnowLoadAcc2 = simpleData.SnowLoadAcc_2,
                IsSnowDriftsAcc1Left = simpleData.IsSnowDriftsAcc1,
                SnowDriftsAcc1Left = simpleData.SnowDriftsAcc1,
                IsSnowDriftsAcc2Left = simpleData.IsSnowDriftsAcc2,
                SnowDriftsAcc2Left = simpleData.SnowDriftsAcc2,

                IsSnowLoadAcc_1 = simpleData.IsExtendedInput ? simpleData.IsSnowLoadAcc_1 : simpleData.IsSnowLoadAc,
                IsSnowLoadAcc_2 = simpleData.IsSnowLoadAcc_2,

                IsLoadForces = simpleData.IsLoadForces,
                LoadForces = simpleData.LoadForces,
            };

            // SnowLoadAcExsf is set only when IsSnowLoadAc is set. Otherwise it keeps whatever
            // value the initializer above left.
            if (simpleData.IsSnowLoadAc)
            {
                inputData.SnowLoadAcExsf = simpleData.SnowLoadAc;
            }

            #region Overhang and middle bays definition

            var reinforcement = simpleData.ReinforceProfile;

            // The first bay carries the reinforcement and has only an end overlap set; its start
            // has no overlap value.
            inputData.Bays.Add(new VariableSpanFirst
            {
                Length = simpleData.BayLength, Profile = simpleData.ExtendedData[0].Profile, Struts = simpleData.ExtendedData[0].StrutsCount, WindPressure = simpleData.ExtendedData[0].WindPressure,
                WindUplift = simpleData.ExtendedData[0].WindUplift, Reinforcement = reinforcement, OverlapEnd = beginOverlapLength,
            });

            // The second bay starts with the long first-support overlap and ends with the internal
            // overlap.
            inputData.Bays.Add(new VariableSpan
            {
                Length = simpleData.BayLength,
                Profile = simpleData.ExtendedData[1].Profile,
                Struts = simpleData.ExtendedData[1].StrutsCount,
                WindPressure = simpleData.ExtendedData[1].WindPressure,
                WindUplift = simpleData.ExtendedData[1].WindUplift,
                OverlapBeg = beginOverlapLengthLong,
                OverlapEnd = overlapLength,
            });

            // Five inner bays plus the first, second and last bays give the eight bays declared in
            // NumberOfBays (1 + 1 + 5 + 1 = 8). The count here and NumberOfBays have to change
            // together.
            for (int i = 0; i < 5; i++)
            {
                inputData.Bays.Add(new VariableSpan
                {
                    Length = simpleData.BayLength,
                    Profile = simpleData.ExtendedData[2].Profile,
                    Struts = simpleData.ExtendedData[2].StrutsCount,
                    WindPressure = simpleData.ExtendedData[2].WindPressure,
                    WindUplift = simpleData.ExtendedData[2].WindUplift,
                    OverlapBeg = overlapLength,
                    OverlapEnd = overlapLength,
                });
            }

            // The last bay uses the third profile, with the internal overlap on both ends like the
            // inner bays.
            inputData.Bays.Add(new VariableSpanLast
            {
                Length = simpleData.BayLength,
                Profile = simpleData.ExtendedData[2].Profile,
                Struts = simpleData.ExtendedData[2].StrutsCount,
                WindPressure = simpleData.ExtendedData[2].WindPressure,
                WindUplift = simpleData.ExtendedData[2].WindUplift,
                OverlapBeg = overlapLength,
                OverlapEnd = overlapLength,
            });
            #endregion

            try
            {
                // The template folder is emptied before the analysis runs. Any failure here is
                // rethrown as a CalculationException whose message names the folder path.
                DirectoryCleaner.EmptyFolder(new DirectoryInfo(this.PurlinsTemplatePath));
            }
            catch
            {
                throw new CalculationException(string.Format(DataModel.Resources.ErrorMessagesResource.TemplateSearchError, this.PurlinsTemplatePath));
            }

            // Declared outside the try so the finally block can pass it to Close. If the analysis
            // run throws, it is still null at that point.
            IServiceInputParam serviceInputParams = null;
            LoadCasesModelReaction3D retVal = null;
            try
            {
                IDictionary<int, TypeOfLoadCase> idTypeOfLC = null;
                // Runs the analysis on the eight-bay model. It returns the service parameters and,
                // through out parameters, the results service and the map from load case ids to
                // their types, which is used for reactions later.
                serviceInputParams = RunVariableSpanAnalysis(inputData, combinations, out var femResultsService, out idTypeOfLC);

                // Both settings are copied onto the results service before any of the result
                // queries that follow.
                femResultsService.NegativeDeflectionMomentRatioSS = simpleData.CalculationSettings.NegativeDeflectionMomentRatioSS;

                femResultsService.ZeroMomentLimitPositionSS = simpleData.CalculationSettings.ZeroMomentLimitPositionSS;

                // Combinations are applied to the results only when at least one load situation
                // other than GravityRoof is requested. An empty list, or one holding only
                // GravityRoof, skips this step.
                if (loadSituationTypes.Where(st => st != LoadSituationType.GravityRoof).Count() > 0)
                {
                    ApplyCombinations(simpleData, result, femResultsService, combinations);
                }

                // These dangerous combinations are shared by both analysis-based calculations and
                // by the spreadsheet export at the end.
                var dangerousCombinationUlses = femResultsService.GetDangerousCombinationsByType(loadSituationTypes, combinations);

                // Decides the down-load side. When the pressure case cannot be calculated as
                // standard, results come from the analysis; otherwise they come from the standard
                // profile calculation.
                if (!CanCalculateAsStandard(simpleData, WindValidationType.PressureOnly))
                {
                    CalculateSameSpanResults(
                        calculationType,
                        loadConfigType,
                        simpleData,
                        inputParams,
                        currentProfs,
                        bayLength,
                        result,
                        deflects,
                        inputData,
                        femResultsService,
                        dangerousCombinationUlses);
                }
                else
                {
                    // Standard per-profile results. Each entry 0 to 2 is copied into the result
                    // with the same index, together with that profile's critical down-load
                    // combination.
                    var currentProfUplifts = ComputeProfileResults(
                        calculationType,
                        simpleData,
                        profiles,
                        inputParams,
                        famesemodel,
                        combinations);

                    CopyDownLoadResults(
                        currentProfUplifts[0], result[0], inputParams[0].CombinationCriticalDownLoad);
                    CopyDownLoadResults(
                        currentProfUplifts[1], result[1], inputParams[1].CombinationCriticalDownLoad);
                    CopyDownLoadResults(
                        currentProfUplifts[2], result[2], inputParams[2].CombinationCriticalDownLoad);

                    // Fire resistance results are copied only when fire data exists and its type
                    // is not None. The true argument selects the down-load side.
                    if (simpleData.FireResistanceData != null && simpleData.FireResistanceData.FireResistanceType != DataModel.FireResistanceType.None)
                    {
                        CopyFireResistance(
                            currentProfUplifts[0], result[0], true, inputParams[0].CombinationCriticalDownLoad);
                        CopyFireResistance(
                            currentProfUplifts[1], result[1], true, inputParams[1].CombinationCriticalDownLoad);
                        CopyFireResistance(
                            currentProfUplifts[2], result[2], true, inputParams[2].CombinationCriticalDownLoad);
                    }

                    // after fire resistance result fix
                    if (simpleData.PurlinStability.IsSandwichPanel())
                    {
                        // Sandwich panel results are copied per profile, only when the purlin
                        // stability is panel based.
                        CopySandwichPanel(currentProfUplifts[0], result[0]);
                        CopySandwichPanel(currentProfUplifts[1], result[1]);
                        CopySandwichPanel(currentProfUplifts[2], result[2]);
                    }
                }

                // The uplift side is decided independently of the down-load side, so any mix of
                // standard and analysis-based results can occur. When uplift can be calculated as
                // standard, the standard profile calculation runs again for this side.
                if (CanCalculateAsStandard(simpleData, WindValidationType.UpliftOnly))
                {
                    var currentProfUplifts = ComputeProfileResults(
                        calculationType,
                        simpleData,
                        profiles,
                        inputParams,
                        famesemodel,
                        combinations);

                    CopyUpliftResults(
                        currentProfUplifts[0], result[0], inputParams[0].CombinationCriticalUplift);
                    CopyUpliftResults(
                        currentProfUplifts[1], result[1], inputParams[1].CombinationCriticalUplift);
                    CopyUpliftResults(
                        currentProfUplifts[2], result[2], inputParams[2].CombinationCriticalUplift);

                    // Besides the copied uplift values, the critical uplift combination is stored
                    // directly on each result.
                    result[0].CombinationCriticalUplift = inputParams[0].CombinationCriticalUplift;
                    result[1].CombinationCriticalUplift = inputParams[1].CombinationCriticalUplift;
                    result[2].CombinationCriticalUplift = inputParams[2].CombinationCriticalUplift;

                    if (simpleData.FireResistanceData != null)
                    {
                        if (simpleData.FireResistanceData.FireResistanceType != DataModel.FireResistanceType.None)
                        {
                            // The false argument selects the uplift side. The fire result's own
                            // critical uplift combination is then set as well.
                            CopyFireResistance(
                                currentProfUplifts[0], result[0], false, inputParams[0].CombinationCriticalUplift);
                            CopyFireResistance(
                                currentProfUplifts[1], result[1], false, inputParams[1].CombinationCriticalUplift);
                            CopyFireResistance(
                                currentProfUplifts[2], result[2], false, inputParams[2].CombinationCriticalUplift);

                            result[0].FireResistance.ProfileResult.CombinationCriticalUplift = inputParams[0].CombinationCriticalUplift;
                            result[1].FireResistance.ProfileResult.CombinationCriticalUplift = inputParams[1].CombinationCriticalUplift;
                            result[2].FireResistance.ProfileResult.CombinationCriticalUplift = inputParams[2].CombinationCriticalUplift;
                        }
                    }

                    // after fire resistance result fix
                    if (simpleData.PurlinStability.IsSandwichPanel())
                    {
                        CopySandwichPanel(currentProfUplifts[0], result[0]);
                        CopySandwichPanel(currentProfUplifts[1], result[1]);
                        CopySandwichPanel(currentProfUplifts[2], result[2]);
                    }
                }
                else
                {
                    // Uplift results come from the analysis when the standard calculation cannot
                    // be used. Unlike the down-load analysis branch, this call receives no
                    // deflection list.
                    CalculateSameSpanForces(
                        calculationType,
                        loadConfigType,
                        simpleData,
                        inputParams,
                        currentProfs,
                        result,
                        inputData,
                        femResultsService,
                        dangerousCombinationUlses);
                }

                // The 1D members of the structural model. Their count gives the last member index
                // for the self-weight reaction.
                var modelmemberscoll = serviceInputParams.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();

                retVal = new LoadCasesModelReaction3D();

                // Self-weight reaction over member indices from 0 to the last one. For example,
                // eight members give the range 0 to 7.
                retVal.ModelSWReaction3D.Add(femResultsService.GetSWReaction(0, (modelmemberscoll.Count() - 1), 1));
                // Reactions per load case use the id-to-type map from the analysis run.
                retVal.ReactionsLoadCase = femResultsService.GetReaction(idTypeOfLC);
                PrepareLoadCases(retVal, simpleData, serviceInputParams, idTypeOfLC, profiles);

                // The export runs inside the try, so if it fails the analysis is still closed and
                // the calculator still disposed.
                SameSpanXlsExporter.ExportVariableSpanToXls(simpleData, femResultsService, dangerousCombinationUlses, combinations, inputData);
            }
            finally
            {
                // Runs on both success and failure. serviceInputParams can be null here if the
                // analysis run threw.
                Close(serviceInputParams);
                famesemodel.Dispose();
            }

            IList<(ProfileResult result, NegativeDeflectionInfo defl)>
                    retResult = new List<(ProfileResult result, NegativeDeflectionInfo defl)>();

            // Pairs each result with the deflection of the same index; both lists hold three
            // entries.
            for (int i = 0; i < result.Count; i++)
            {
                retResult.Add((result[i], deflects[i]));
            }

            // On this path the reaction model is set whenever no exception was thrown, unlike the
            // early slenderness return.
            return (retResult, retVal);
            #endregion
        }
    }
}
