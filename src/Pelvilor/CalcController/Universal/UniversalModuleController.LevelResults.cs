/*
 * Builds the per-level check results for a universal calculation. For each member, it gathers,
 * combines and checks each load combination's section-force extremes against the member's profile,
 * optionally per braced segment and under fire, and keeps the governing result as that member's
 * BeamChecks. Members are walked group by group from the last group to the first. Level-one
 * members whose checks are already stored in the ChecksMapper are reused rather than recomputed,
 * and newly computed level-one checks are stored there. The CheckedConditions flags in the
 * calculation settings are shared state that segment checks may raise for one check and then put
 * back. Connection results are computed last, from the LevelResults holding every beam check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using PurlinChecks;

namespace Pelvilor.CalcController.Universal
{
    public partial class UniversalModuleController : CalculationController
    {
        /// <summary>
        /// Returns one LevelResults holding a BeamChecks per processed member and a connection
        /// result per connection. memberImportantPoints and profiles are read by member Id, so a
        /// missing Id throws. crossSectionForcesResults is read by Id minus one, and its
        /// LoadCaseCombiResults by each combination's position in combinations, so both must follow
        /// the same order. The method writes to inputData.CalculationSettings.CheckedConditions
        /// during segment checks and adds level-one checks to checksMapper.
        /// </summary>
        private static LevelResults BuildLevelResults(UniversalData inputData, CalcContext context,
            ProfileCheckCalculator3 calculator, List<IGrouping<int, MemberData>> memberGroups,
            IList<CombinationCritical> combinations,
            IDictionary<int, List<MemberImportantPoint>> memberImportantPoints,
            IDictionary<int, IDictionary<string, BeamResults>> resultsChecks,
            List<BeamResults> crossSectionForcesResults, ChecksMapper checksMapper,
            Dictionary<int, ProfileChars> profiles)
        {
            // UpperDeflectionLimits is not created here; only the two result lists start empty.
            var levelResults = new LevelResults();
            levelResults.BeamChecks = new List<BeamChecks>();
            levelResults.LoadingResults = new List<LoadingResult>();

            // Both deflection-limit inputs come from the first member of the geometry (null when
            // there is none), and the pair is recorded once for the whole level, not once per
            // member.
            var ipX = GetInputParams(inputData, inputData.Geometry.Members.FirstOrDefault(), combinations);
            var ipY = GetInputParamsFR(inputData, inputData.Geometry.Members.FirstOrDefault(), combinations);
            levelResults.UpperDeflectionLimits.Add(
                (ipX, ipY));
            // Groups run from the last index down to the first. Within a group, members run in
            // ascending LevelOfCalculation, so level-one members are checked and stored before
            // higher levels of the same group.
            var i = memberGroups.Count - 1;
            while (i >= 0)
            {
                foreach (var memberData in memberGroups[i].OrderBy(s => s.LevelOfCalculation))
                {
                    ProfileChars seuprofilerCalculation;
                    var seuprofiler = profiles[memberData.Id];

                    // A level-one member whose profile name already has a stored check is not
                    // recalculated. The stored BeamChecks is added as is, and everything else for
                    // that member, including the combination loop and the final storing, is
                    // skipped.
                    if (memberData.LevelOfCalculation == 1)
                    {
                        BeamChecks existingChecks = null;
                        var exists = checksMapper.TryGetCheck(memberData, profiles[memberData.Id].Name, out existingChecks);
                        if (exists)
                        {
                            levelResults.BeamChecks.Add(existingChecks);
                            continue;
                        }
                    }

                    // The bay length is the span for the unsegmented check and the reference each
                    // segment length is compared against for the Lcr reduction.
                    var memberBayLength = MemberDataHelper.GetBayLength(inputData, memberData);

                    //kontrola lokální stability
                    if (memberData.DoubleProfile)
                    {
                        // A double profile is checked on a clone that keeps the stored profile's
                        // name, so the name used when storing the check below matches the name
                        // looked up above. Only the clone's value at index 11 is halved.
                        seuprofilerCalculation = seuprofiler.Clone();
                        seuprofilerCalculation.Name = profiles[memberData.Id].Name;
                        seuprofilerCalculation.Values[11] /= 2.0;
                    }
                    else
                    {
                        seuprofilerCalculation = seuprofiler;
                    }

                    // Stiffness is chosen from the profile actually checked (the halved clone for
                    // double profiles) per the deflection setting, and goes with the calculator's
                    // elastic modulus into each SumWithCoeff call below.
                    var stiff = ProfileCheckBase.SelectStiffness(seuprofilerCalculation, inputData.CalculationSettings.StiffForDefl);
                    var zkprof = calculator.ElasticModulus;

                    // Each entry pairs a combination's ProfileResult with that combination; the
                    // deflection info and both flange load values are added as null. A checked
                    // fire combination is added to both lists.
                    var profileResult = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?,
                        CombinationCritical)>();
                    var profileResultFire = new List<(ProfileResult, NegativeDeflectionInfo, double?, double?,
                        CombinationCritical)>();

                    // Running maxima over all combinations of this member. They start at zero, so
                    // a member with no matching combination reports zero. The Tx values hold
                    // moment and shear sizes; the Lx values hold the largest section positions
                    // seen.
                    double maxLoadedTopFlangeLPosCsn = 0;
                    double maxLoadedBotFlangeLPosWind = 0;
                    double maxLoadedTopFlangeLNegCsn = 0;
                    double maxLoadedBotFlangeLNegWind = 0;
                    double maxLxTopPos = 0;
                    double maxLxTopNeg = 0;
                    double maxLxBotPos = 0;
                    double maxLxBotNeg = 0;

                    // Čtení extrémů z profilu nosníku a tvorba extremů na členech
                    var importantPointsMembers = memberImportantPoints[memberData.Id];
                    // Keeps one point per start position and drops the point at position zero.
                    // This list feeds the segment extremes calculation, while GetSegments below
                    // receives its own list filtered on FromPointForces instead.
                    var importantPointsMembersDistinct = importantPointsMembers
                        .Distinct((x, y) => x.BeginPos == y.BeginPos).Where(p => p.BeginPos != 0).ToList();

                    // One extremes collector per member. Only the SAFIR86 paths fill it, and it is
                    // attached to the member's BeamChecks at the end.
                    var extremesPurlin = ExtremesWallForces.GetExtremeWallForces();
                    int k = -1;

                    foreach (var purlinZP in combinations) // jednotliva kombinace
                    {
                        // k is the position of purlinZP in combinations and selects
                        // LoadCaseCombiResults. It is advanced before the fire filter, so skipped
                        // fire combinations still keep it aligned with the results list.
                        k++;
                        // přeskočení posouzení na kombinace zatížení ohně, pokud není refrance 
                        if (!purlinZP.LoadSituation.IsFire() || (inputData.FireResistanceData != null && inputData.FireResistanceData.IsFireResistance()))
                        {
                            // The three extremes are created by cc just below; if TryGetResult
                            // fails, the method throws before any of them is used.
                            CombinationResultsExtremeSectionForces optWindExtreme = null;
                            CombinationResultsExtremeSectionForces tmpExtreme = null;
                            CombinationResultsExtremeSectionForces txCsnExtreme = null;

                            // Force results of this member under combination k; member Id 1 maps
                            // to the first entry of the list.
                            var model = crossSectionForcesResults[memberData.Id - 1].LoadCaseCombiResults[k];
                            // získání dat o únosnosti pro jednotlivé kombinace zatížení z extrémů ON  dle kritického systému
                            if (checksMapper.TryGetResult(memberData, 0, purlinZP.Index, out var cc))
                            {
                                // A missing critical-system result for this member and combination
                                // index aborts the whole level with InvalidOperationException.
                                // tmpExtreme is initialised and then loaded with the combination's
                                // results, while optWindExtreme and txCsnExtreme are only
                                // initialised here.
                                cc.InitSectionForces(out tmpExtreme);
                                cc.Init(ref tmpExtreme, model.Results);
                                cc.InitSectionForces(out optWindExtreme);
                                cc.InitSectionForces(out txCsnExtreme);
                            }
                            else
                            {
                                throw new InvalidOperationException();
                            }

                            // nastavení kritických parametrů ON do kombinací zatížení
                            UpdateAllResultsByReactionsFromSW(inputData,
                                            memberData,
                                            cc,
                                            txCsnExtreme,
                                            resultsChecks,
                                            profiles,
                                            memberImportantPoints
                                            );
                            // optWindExtreme is set from txCsnExtreme after
                            // UpdateAllResultsByReactionsFromSW has run with it, so these two
                            // calls must stay in this order.
                            optWindExtreme.SetMinMax(txCsnExtreme);
                            tmpExtreme.SetMinMax(tmpExtreme);
                            // The coefficient comes from the first load case with a non-zero
                            // coefficient and is narrowed to float. When no load case has one,
                            // zero is passed instead.
                            var stifnesStabilizer = purlinZP.LoadCase.FirstOrDefault(s => s.Coeff != 0);
                            if (stifnesStabilizer != null)
                            {
                                cc.SumWithCoeff(tmpExtreme, optWindExtreme, (float) stifnesStabilizer.Coeff, zkprof, stiff);
                            }
                            else
                            {
                                cc.SumWithCoeff(tmpExtreme, optWindExtreme, 0, zkprof, stiff);
                            }

                            List<SectionForces3D> tksMax = null;
                            // When the combined extremes hold no section forces, this combination
                            // adds no ProfileResult and leaves every running maximum untouched.
                            tksMax = tmpExtreme.ToList();
                            if (tksMax.Any())
                            {
                                // TKDZ holds one entry per section position, sorted along the
                                // member; the full-bay check, the SAFIR86 collection and the fire
                                // check use it.
                                var TKDZ = tksMax.Distinct((x, y) => x.SectionId == y.SectionId).OrderBy(t => t.SectionId).ToArray();

                                NegativeDeflectionInfo info = null;
                                double? topFlangeSpotWestLoads = null;
                                double? botFlangeSpotWestLoads = null;
                                double deltaUOs = 0;
                                double deltaOther = 0;
                                double deltaUWind = 0;

                                // Only SST combinations get the uplift and load-situation deltas;
                                // for every other combination both stay zero, and deltaOther is
                                // zero for every combination.
                                if (purlinZP.CombinationType == CombinationType.SST)
                                {
                                    deltaUOs = ComputeLoadSituationUpliftValue(inputData, purlinZP, memberData, seuprofilerCalculation);
                                    deltaUWind = ComputeLoadSituationValue(inputData, purlinZP, memberData, seuprofilerCalculation);
                                }

                                // TKS drops sections at position zero and TKD drops sections at or
                                // beyond the bay length, both sorted by position. For sections at
                                // 0, 1.5 and 3.0 on a 3.0 bay, TKS is 1.5 and 3.0 while TKD is 0
                                // and 1.5, so the top maximum becomes 3.0 and the bottom one 1.5.
                                var TKS = tksMax.Where(t => t.SectionId > 0).OrderBy(t => t.SectionId).ToArray();
                                var TKD = tksMax.Where(t => t.SectionId < memberBayLength).OrderBy(t => t.SectionId).ToArray();

                                // Load0_H updates the two Pos values and Load1_V the two Neg
                                // values; each keeps the greatest position seen over all
                                // combinations.
                                if (purlinZP.LoadSituation == LoadSituationType.Ohyb_kladny_Load0_H)
                                {
                                    if (TKS.Any())
                                    {
                                        maxLxTopPos =
                                            MathHelper.Max(new[]
                                            {
                                                TKS.Max(t => t.SectionId),
                                                maxLxTopPos
                                            });
                                    }
                                }

                                if (purlinZP.LoadSituation == LoadSituationType.Ohyb_kladny_Load1_V)
                                {
                                    if (TKS.Any())
                                    {
                                        maxLxTopNeg =
                                            MathHelper.Max(new[]
                                            {
                                                TKS.Max(t => t.SectionId),
                                                maxLxTopNeg
                                            });
                                    }
                                }

                                if (purlinZP.LoadSituation == LoadSituationType.Ohyb_kladny_Load0_H)
                                {
                                    if (TKD.Any())
                                    {
                                        maxLxBotPos =
                                            MathHelper.Max(new[]
                                            {
                                                TKD.Max(t => t.SectionId), maxLxBotPos
                                            });
                                    }
                                }

                                if (purlinZP.LoadSituation == LoadSituationType.Ohyb_kladny_Load1_V)
                                {
                                    if (TKD.Any())
                                    {
                                        maxLxBotNeg =
                                            MathHelper.Max(new[]
                                            {
                                                TKD.Max(t => t.SectionId), maxLxBotNeg
                                            });
                                    }
                                }

                                // Full-bay check with all section forces. With segments, its C4D
                                // and C4U are replaced below by the largest segment values.
                                var resultsProfile = context.CheckCombinationLoads(memberData, calculator,
                                        TKDZ, deltaUWind, deltaUOs, deltaOther, purlinZP,
                                        null, seuprofilerCalculation, 0, memberBayLength);
                                // The member's gaps as the user's struts are given for them (one
                                // point per position, point loads left out, from the member's
                                // start, as the FEM model and the scene take them), each split by
                                // its struts.
                                var gkkResult = GetSegments(importantPointsMembers
                                    .Distinct((x, y) => x.BeginPos == y.BeginPos).Where(p => !p.FromPointForces).ToList(), memberData);
                                // A member in one unbraced piece keeps its full-bay check.
                                if (gkkResult.Count == 1 && !gkkResult[0].Item3)
                                {
                                    // Clearing the list sends the member down the no-segment paths
                                    // below, including the full-bay SAFIR86 collection.
                                    gkkResult.Clear();
                                }
                                // Critical forces are collected under index 0 over the full bay
                                // only when there are no segments; with segments, each segment
                                // adds its own entry under its index.
                                if (inputData.UniversalDataSystem == UniversalDataSystem.SAFIR86 && !gkkResult.Any())
                                {
                                    CollectCriticalForces(purlinZP, 0, TKDZ, extremesPurlin, deltaUWind, deltaUOs, memberBayLength);
                                }

                                // pokud vidí, tak nereflektovat odklon
                                if (gkkResult.Any())
                                {
                                    // With segments, the full-bay C4D and C4U are reset to zero,
                                    // so after the loop they hold the largest segment values only.
                                    resultsProfile[0].C4D = 0;
                                    resultsProfile[0].C4U = 0;
                                }

                                if (gkkResult.Any())
                                {
                                    for (var j = 0; j < gkkResult.Count; j++)
                                    {
                                        var gkk = gkkResult[j];
                                        double memberBayLengthGkk;
                                        var checkedConditions = inputData.CalculationSettings.CheckedConditions;
                                        SectionForces3D[] tksRed;
                                        // Each segment yields its own length and reduced section
                                        // forces from its two bounds, with j passed as the segment
                                        // index.
                                        CalculateCombinationExtremes(inputData, memberImportantPoints, resultsChecks,
                                            checksMapper, profiles, calculator, memberData, memberBayLength, stiff,
                                            importantPointsMembersDistinct, purlinZP, optWindExtreme, model,
                                            gkk.Item1, gkk.Item2, j, out memberBayLengthGkk, out tksRed);

                                        // snížení Lcr dle výpočtu gkk členů
                                        var changeLAisSafe = false;
                                        // The Lcr-reduction flag is raised only for this segment's
                                        // check and put back afterwards, so it does not reach
                                        // later segments, combinations or members. With a 6.0 bay
                                        // and Comparing_Lcr_L of 0.9, the limit is 5.4: a 3.0
                                        // segment is below it and raises the flag if it is not yet
                                        // set. A segment over 5.4 among several only triggers a
                                        // write-back of the saved flags.
                                        if (gkkResult.Count > 1 && memberBayLengthGkk > (memberBayLength *
                                                                                         inputData.CalculationSettings
                                                                                             .Comparing_Lcr_L))
                                        {
                                            changeLAisSafe = true;
                                        }
                                        else if (memberBayLengthGkk < (memberBayLength *
                                                                       inputData.CalculationSettings
                                                                           .Comparing_Lcr_L))
                                        {
                                            if (!inputData.CalculationSettings.CheckedConditions.HasFlag(CheckedCond
                                                    .Snizit_Lcr_na_0_9_vzdalenosti_prurazu))
                                            {
                                                changeLAisSafe = true;
                                                inputData.CalculationSettings.CheckedConditions |=
                                                    CheckedCond.Snizit_Lcr_na_0_9_vzdalenosti_prurazu;
                                            }
                                        }

                                        // The segment check passes the segment length for both
                                        // length arguments, where the full-bay check passed 0 and
                                        // the bay length.
                                        var resultsProfileRed = context.CalculateUpliftProfileResult(memberData,
                                            calculator, tksRed, deltaUWind,
                                            deltaUOs, deltaOther, purlinZP, null, seuprofilerCalculation, memberBayLengthGkk, memberBayLengthGkk);

                                        if (changeLAisSafe)
                                        {
                                            // Writes back the flags saved before this segment's
                                            // extremes, whether or not this segment raised them.
                                            inputData.CalculationSettings.CheckedConditions = checkedConditions;
                                        }

                                        // The largest C4D and C4U over all segments are kept. With
                                        // segment C4D values 0.4 and 0.7, the result is 0.7, since
                                        // the full-bay values were zeroed first.
                                        resultsProfile[0].C4D = Math.Max(resultsProfile[0].C4D, resultsProfileRed[0].C4D);
                                        resultsProfile[0].C4U = Math.Max(resultsProfile[0].C4U, resultsProfileRed[0].C4U);

                                        if (inputData.UniversalDataSystem == UniversalDataSystem.SAFIR86)
                                        {
                                            if (gkkResult.Any())
                                            {
                                                CollectCriticalForces(purlinZP, j, tksRed, extremesPurlin, deltaUWind, deltaUOs, memberBayLengthGkk);
                                            }
                                        }
                                    }
                                }

                                // Moment and shear maxima come from the combined tmpExtreme and
                                // are gathered for every system except SAFIR86.
                                if (inputData.UniversalDataSystem != UniversalDataSystem.SAFIR86)
                                {
                                    if (purlinZP.LoadSituation == LoadSituationType.Ohyb_kladny_Load0_H ||
                                        purlinZP.LoadSituation == LoadSituationType.Ohyb_zaporny_Load0_H ||
                                        purlinZP.LoadSituation == LoadSituationType.Ohyb_kladny_Load2_H ||
                                        purlinZP.LoadSituation == LoadSituationType.Ohyb_zaporny_Load2_H)
                                    {
                                        var vSResult = tmpExtreme;

                                        // For the horizontal situations, the moment value is the
                                        // larger of the greatest My and the size of the smallest
                                        // My: MaxM.My 12 and MinM.My -15 give 15. The shear value
                                        // is the larger absolute Vz.
                                        double vDelator = Math.Max(vSResult.MaxM.My, Math.Abs(vSResult.MinM.My));
                                        if (maxLoadedTopFlangeLPosCsn < vDelator)
                                            maxLoadedTopFlangeLPosCsn = vDelator;
                                        vDelator = Math.Max(Math.Abs(vSResult.MaxVz.Vz),
                                            Math.Abs(vSResult.MinVz.Vz));
                                        if (maxLoadedTopFlangeLNegCsn < vDelator)
                                            maxLoadedTopFlangeLNegCsn = vDelator;
                                    }

                                    if (purlinZP.LoadSituation == LoadSituationType.Ohyb_kladny_Load1_V ||
                                        purlinZP.LoadSituation == LoadSituationType.Ohyb_zaporny_Load1_V)
                                    {
                                        var vSResult = tmpExtreme;
                                        // For the vertical situations, only the size of the
                                        // smallest My counts: MinM.My -15 gives 15 and MinM.My 3
                                        // gives 3, whatever the maximum is.
                                        double vDelator = Math.Abs(vSResult.MinM.My);
                                        if (maxLoadedBotFlangeLPosWind < vDelator)
                                            maxLoadedBotFlangeLPosWind = vDelator;
                                        vDelator = Math.Max(Math.Abs(vSResult.MaxVz.Vz),
                                            Math.Abs(vSResult.MinVz.Vz));
                                        if (maxLoadedBotFlangeLNegWind < vDelator)
                                            maxLoadedBotFlangeLNegWind = vDelator;
                                    }
                                }

                                // posouzení požární odolnosti
                                if (purlinZP.LoadSituation.IsFire() && inputData.FireResistanceData != null)
                                {
                                    // Fire checks run only for fire combinations when fire
                                    // resistance is requested, the same condition under which the
                                    // outer filter let a fire combination through.
                                    if (inputData.FireResistanceData.IsFireResistance())
                                    {
                                        if (purlinZP.LoadSituation.IsFire())
                                        {
                                            // ApplyFireResistance gets the full-bay forces and
                                            // resultsProfile. The segment code below reads and
                                            // sets resultsProfile[0].FireResistance.ProfileResult,
                                            // so that object must exist when segments are present.
                                            ApplyFireResistance(inputData, memberData, TKDZ, calculator.YieldStrength,
                                                calculator.ElasticModulus, calculator, context, seuprofilerCalculation,
                                                resultsProfile, deltaUWind, deltaUOs, memberBayLength, purlinZP);

                                            if (inputData.UniversalDataSystem == UniversalDataSystem.SAFIR86)
                                            {
                                                if (!gkkResult.Any())
                                                {
                                                    CollectCriticalForcesSpecial(purlinZP, 0, TKDZ, extremesPurlin, deltaUWind, deltaUOs, memberBayLength);
                                                }
                                            }

                                            if (gkkResult.Any())
                                            {
                                                // With segments, fire C4U is reset for every member
                                                // but fire C4D only for restrained members. Other
                                                // members keep their full-bay fire C4D, and the
                                                // segment loop below raises only the reset values.
                                                if (memberData.PurlinStability == StabilityRestriction.Restrained)
                                                    resultsProfile[0].FireResistance.ProfileResult.C4D = 0.0;
                                                resultsProfile[0].FireResistance.ProfileResult.C4U = 0.0;
                                            }

                                            // ripl při požáru bere v potaz M zatížení
                                            if (gkkResult.Any())
                                            {
                                                if (memberData.PurlinStability == StabilityRestriction.Restrained)
                                                {
                                                    resultsProfile[0].FireResistance.ProfileResult.C4D = 0.0;
                                                }

                                                resultsProfile[0].FireResistance.ProfileResult.C4U = 0.0;

                                                for (var j = 0; j < gkkResult.Count; j++)
                                                {
                                                    var gkk = gkkResult[j];
                                                    double memberBayLengthGkk = 0;
                                                    SectionForces3D[] tksRed;
                                                    // Repeats the extremes and Lcr flag handling of the
                                                    // normal segment loop. Here the flags are saved
                                                    // after the extremes are computed and written back
                                                    // only once the fire coefficients and critical
                                                    // forces are done.
                                                    CalculateCombinationExtremes(inputData, memberImportantPoints,
                                                        resultsChecks, checksMapper, profiles, calculator, memberData,
                                                        memberBayLength, stiff, importantPointsMembersDistinct,
                                                        purlinZP, optWindExtreme, model, gkk.Item1, gkk.Item2, j,
                                                        out memberBayLengthGkk, out tksRed);
                                                    var checkedConditions = inputData.CalculationSettings.CheckedConditions;

                                                    var changeLAisSafe = false;
                                                    if (gkkResult.Count > 1 && memberBayLengthGkk > (memberBayLength *
                                                                                                     inputData.CalculationSettings
                                                                                                         .Comparing_Lcr_L))
                                                    {
                                                        changeLAisSafe = true;
                                                    }
                                                    else if (memberBayLengthGkk < (memberBayLength *
                                                                                   inputData.CalculationSettings
                                                                                       .Comparing_Lcr_L))
                                                    {
                                                        if (!inputData.CalculationSettings.CheckedConditions.HasFlag(CheckedCond
                                                                .Snizit_Lcr_na_0_9_vzdalenosti_prurazu))
                                                        {
                                                            changeLAisSafe = true;
                                                            inputData.CalculationSettings.CheckedConditions |=
                                                                CheckedCond.Snizit_Lcr_na_0_9_vzdalenosti_prurazu;
                                                        }
                                                    }

                                                    double redC4D;
                                                    double redC4U;
                                                    (redC4D, redC4U) = GetFireResistanceCoefficients(
                                                       inputData,
                                                       memberData,
                                                       tksRed,
                                                       calculator.YieldStrength,
                                                       calculator.ElasticModulus,
                                                       calculator,
                                                       context,
                                                       seuprofilerCalculation,
                                                       resultsProfile,
                                                       deltaUWind,
                                                       deltaUOs,
                                                       memberBayLengthGkk, memberBayLengthGkk,
                                                       purlinZP
                                                       );

                                                    // Only restrained members take the segment fire C4D;
                                                    // C4U is raised to the largest segment value for
                                                    // every member.
                                                    if (memberData.PurlinStability == StabilityRestriction.Restrained)
                                                    {
                                                        resultsProfile[0].FireResistance.ProfileResult.C4D =
                                                            Math.Max(resultsProfile[0].FireResistance.ProfileResult.C4D, redC4D);
                                                    }

                                                    resultsProfile[0].FireResistance.ProfileResult.C4U =
                                                        Math.Max(resultsProfile[0].FireResistance.ProfileResult.C4U, redC4U);

                                                    if (inputData.UniversalDataSystem == UniversalDataSystem.SAFIR86)
                                                    {
                                                        if (gkkResult.Any())
                                                        {
                                                            // For SAFIR86, fire critical forces go through the
                                                            // special collector, one entry per segment under its
                                                            // index.
                                                            CollectCriticalForcesSpecial(purlinZP, j, tksRed, extremesPurlin, deltaUWind, deltaUOs, memberBayLengthGkk);
                                                        }
                                                    }

                                                    if (changeLAisSafe)
                                                    {
                                                        inputData.CalculationSettings.CheckedConditions = checkedConditions;
                                                    }
                                                }
                                            }

                                            // The fire entry holds the same ProfileResult object
                                            // that is also added to profileResult below, so later
                                            // changes to it show in both lists.
                                            profileResultFire.Add((resultsProfile[0], info, topFlangeSpotWestLoads, botFlangeSpotWestLoads, purlinZP));
                                        }
                                    }
                                }

                                // A missing check result aborts the level with
                                // InvalidOperationException rather than storing a null entry.
                                if (resultsProfile[0] == null)
                                    throw new InvalidOperationException();

                                profileResult.Add((resultsProfile[0], info, topFlangeSpotWestLoads, botFlangeSpotWestLoads, purlinZP));
                            }
                        }
                    }

                    // The governing result is the entry with the highest Check over all checked
                    // combinations of the member, fire ones included.
                    var maxProfileResult = profileResult.MaxBy(p => p.Item1.Check);
                    // Fire results are merged on their own. When the merge carries a
                    // ProfileResult, it replaces the governing result's FireResistance, whichever
                    // combination governed.
                    var maxFire = MergeFireResistanceResults(profileResultFire);

                    if (maxFire.Item1 != null)
                    {
                        if (maxFire.Item1.ProfileResult != null)
                        {
                            maxProfileResult.Item1.FireResistance = maxFire.Item1;
                        }
                    }

                    // Level is stored zero-based. The running maxima are mapped to the output
                    // names, Csn for the horizontal and Wind for the vertical situations, and only
                    // the governing ProfileResult is kept.
                    var beamChecks = new BeamChecks();
                    beamChecks.ProfileResult = new List<ProfileResult>();
                    beamChecks.BeamId = memberData.Id;
                    beamChecks.Level = memberData.LevelOfCalculation - 1;
                    beamChecks.Name = memberData.Name;
                    beamChecks.MaxTxCsn = maxLoadedTopFlangeLPosCsn;
                    beamChecks.MaxTxCsnP = maxLoadedTopFlangeLNegCsn;
                    beamChecks.MaxTxWindP = maxLoadedBotFlangeLPosWind;
                    beamChecks.MaxTxWindN = maxLoadedBotFlangeLNegWind;
                    beamChecks.MaxLxTopPos = maxLxTopPos;
                    beamChecks.MaxLxBotPos = maxLxBotPos;
                    beamChecks.MaxLxTopNeg = maxLxTopNeg;
                    beamChecks.MaxLxBotNeg = maxLxBotNeg;
                    beamChecks.ExtremesWallForces = extremesPurlin;
                    beamChecks.ProfileResult.AddRange(new[] { maxProfileResult.Item1 });

                    levelResults.BeamChecks.Add(beamChecks);

                    // Storing under the checked profile's name, which equals the stored profile's
                    // name even for double profiles, lets a later level-one member with the same
                    // key reuse this BeamChecks through TryGetCheck.
                    if (memberData.LevelOfCalculation == 1)
                    {
                        // uložení výsledku posouzení LOC1 nosníků do controlleru
                        checksMapper.AddCheck(memberData, seuprofilerCalculation.Name, beamChecks);
                    }
                }

                // Moves to the preceding group; the loop ends after the group at index zero.
                i = i - 1;
            }

            levelResults.SimpleConnectionResult = new List<SimpleConnectionResult>();
            foreach (var connection in inputData.Connections)
            {
                // Each connection is computed only after every member's checks, since each call
                // receives the LevelResults built so far. Results are added in the order of
                // inputData.Connections.
                var res = CalculateUniversal(inputData, connection, levelResults);
                levelResults.SimpleConnectionResult.Add(res);
            }

            return levelResults;
        }
    }
}
