/*
 * Computes the internal results of one member for every load case of the universal module, and
 * gathers the critical load combinations. GetAllResultsForLoadcases builds load dictionaries keyed
 * by load case type for two load levels. It then, for each load case, pushes trapezoidal line
 * loads from the member's left and right load widths, plus the matching point forces, onto the
 * member's important points. Two running values from those calls become Rz1 and Rz2. GetLoadValue
 * decides which level a load area uses. GetCriticalCombinations merges the ULS, SLS and accidental
 * combinations and maps the data system to a combination structure before passing everything to
 * the four-argument overload.
 */
using CI;
using PrideZa.Diagnostics;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources;
using PurlinChecks;
using System.Linq;
using UniversalData = Pelvilor.DataModel.Universal.UniversalData;
using FloorArea = Pelvilor.DataModel.MezzanineFloors.LoadingArea;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace Pelvilor.CalcController.Universal
{
    public partial class UniversalModuleController : CalculationController
    {
        private const int SectionCount = 101;
        /// <summary>
        /// Static, so every controller instance shares one logger; its name comes from a text
        /// resource lookup.
        /// </summary>
        private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger(TextResources.GetText(4043), default(LoggerCreationOptions));

        private const float ReducedLoadFactor = 0.2f;
        private CalculationUniversalModuleData calculationUniversalModuleData;

        private CalculationUniversalModuleData CalculationUniversalModuleData
        {
            get { return calculationUniversalModuleData; }
            set { calculationUniversalModuleData = value; }
        }

        /// <summary>
        /// Only forwards the cancellation token, progress sink and working directory to the base
        /// controller.
        /// </summary>
        public UniversalModuleController(CancellationToken ct, IProgress<ProgressChangedEventArgs> progress, string projectWorkingDir)
            : base(ct, progress, projectWorkingDir)
        {
        }

        /// <summary>
        ///     Gets all results for one mamber. Gets result for all load cases on the member. Important points are used. The load
        ///     cases are divided into load cases
        /// </summary>
        /// <returns>BeamResults holding the LoadCaseCombiResults of every load case of the member</returns>
        public static BeamResults GetAllResultsForLoadcases(UniversalData data, MemberData mb, IDictionary<int,
            List<MemberImportantPoint>> pointsOnMember, double? profileWeight = null)
        {
            // BeamId ties these results back to the member, and LoadCaseCombiResults is filled
            // below with one entry per key of lcLoads.
            BeamResults beamResults = new BeamResults {BeamId = mb.Id};

            // Both dictionaries come from the same call: the first passes data.Load in both load
            // slots, the second passes data.Load2 in the second slot. GetLoadValue later takes one
            // of them per load area, and both are indexed by the same load case key, so a key
            // missing from lc2Loads throws KeyNotFoundException.
            IDictionary<TypeOfLoadCase, double> lcLoads = GetLoads(data.UniversalDataSystem, data.Load, data.Load, data.CountryCode, data.LoadingArea);
            IDictionary<TypeOfLoadCase, double> lc2Loads = GetLoads(data.UniversalDataSystem, data.Load, data.Load2, data.CountryCode, data.LoadingArea);
            // Read only in the Limit_State_Universal_Module_Kombi system for generated and
            // additional load cases, where they are indexed by key, so they must hold those two
            // keys.
            IDictionary<TypeOfLoadCase, double> lcLoadsZ = GetLoadingsZ(data);
            IDictionary<TypeOfLoadCase, double> lc2LoadsZ = GetLoadingsZ(data);

            // The user's point loads (MemberEditViewModel writes them through PointForceViewModel.ToPointForce)
            // load the member under the data model's point load cases, a floor's imposed one by its loading
            // area as GetLoads keys it; every member gets every such case, so the members' load cases keep
            // one order (UpdateAllResultsByReactions reads them by position).
            FloorArea? area = data.UniversalDataSystem != UniversalDataSystem.Floor ? null : data.LoadingArea == LoadingArea.StorageArea ? FloorArea.StorageArea : data.LoadingArea == LoadingArea.ShoppingArea ? FloorArea.ShoppingArea : FloorArea.LivingArea;
            // Maps a UI load type to the data model case, using the country code and, for floors,
            // the loading area chosen above.
            TypeOfLoadCase PointCase(TypeOfUILoadCase type) => type.GetTypeOfLoadCase(true, data.CountryCode, area);
            // Point load cases are only added for Roof, Wall and Floor systems, and only when
            // point forces are enabled and the list exists.
            bool pointCases = data.IsLoadForces && data.PointForces != null && (data.UniversalDataSystem == UniversalDataSystem.Roof || data.UniversalDataSystem == UniversalDataSystem.Wall || data.UniversalDataSystem == UniversalDataSystem.Floor);
            // Each point force yields two (value, type) pairs, one per load slot, so one force can
            // open two load cases.
            foreach (var (value, type) in pointCases ? data.PointForces.SelectMany(p => new[] { (p.Value, p.TypeOfLoadCase01), (p.Value2, p.TypeOfLoadCase02) }) : Enumerable.Empty<(double, TypeOfUILoadCase)>())
            {
                // A pair whose value is within 1e-10 of zero adds no case. TryAdd adds a new key
                // with value 0, and the same key then goes into lc2Loads so both dictionaries keep
                // the same keys; Add would throw if lc2Loads already held a key that lcLoads
                // lacked. For example, Value 5 with Value2 0 adds only the first type's case.
                if (!value.IsEqual(0, 1e-10) && lcLoads.TryAdd(PointCase(type), 0))
                {
                    lc2Loads.Add(PointCase(type), 0);
                }
            }

            // A given profile weight replaces whatever GetLoads put under SW, and a double profile
            // doubles it, e.g. 0.3 becomes 0.6.
            if (profileWeight != null)
            {
                lcLoads[TypeOfLoadCase.SW] = (double) profileWeight;
                if (mb.DoubleProfile)
                {
                    lcLoads[TypeOfLoadCase.SW] *= 2;
                }
            }

            // The bay length is passed to every load application below.
            double bayLength = MemberDataHelper.GetBayLength(data, mb);

            // Member end positions are scaled by the geometry, e.g. X1.Position 0.5 with Width 12
            // gives X = 6; both points feed the orientation test and the load area lookups.
            Point point1 = new Point
            {
                X = mb.X1.Position * data.Geometry.Width,
                Y = mb.Y1.Position * data.Geometry.Length
            };

            Point point2 = new Point
            {
                X = mb.X2.Position * data.Geometry.Width,
                Y = mb.Y2.Position * data.Geometry.Length
            };

            // Decides which coordinate GetPosition reads when turning a load width's begin and end
            // points into positions along the member.
            bool isHorizontal = MemberDataHelper.IsHorizontal(point1, point2);


            // Both factors stay 1 here, so the product passed to every trapezoidal call is 1.
            double nLFactor = 1;
            double nLFactor12 = 1;

            //vypocet vlivu zatizeni pro vsechny LoadType
            foreach (var loadType in lcLoads)
            {
                double loadCaseValue = 0;
                // The entry is added to beamResults before it is filled; results is the same list
                // object, so the Apply calls below write straight into it.
                LoadCaseCombiResults loadCaseCalcResults = new LoadCaseCombiResults();
                var results = new List<SectionForces3D>();
                loadCaseCalcResults.Results = results;

                loadCaseCalcResults.TypeOfLoadCase = loadType.Key;
                beamResults.LoadCaseCombiResults.Add(loadCaseCalcResults);

                // n and n12 start at 0 for each load case and collect, through ref, the
                // contributions of every load applied in that case.
                double n = 0;
                double n12 = 0;
                
                // Self-weight ignores load widths and point forces and runs over the whole member
                // from 0 to 1. When it is zero within 1e-9, Rz1, Rz2 and Results stay empty,
                // because BuildSectionForces runs only in the else branch.
                if (loadType.Key == TypeOfLoadCase.SW)
                {
                    if (!loadType.Value.IsZero(1e-9))
                    {
                        ApplyTrapezoidalLoadZ(pointsOnMember[mb.Id], loadType.Value, nLFactor12 * nLFactor, results, ref n, ref n12, 0, 1, bayLength);
                        loadCaseCalcResults.Rz1 = n;
                        loadCaseCalcResults.Rz2 = n12;
                    }
                }
                else
                {
                    // Width entries whose Distance is zero within 1e-9 add nothing. Otherwise
                    // Distance is multiplied by the member's left load width.
                    foreach (var loadWithWidth in mb.LoadWidthLeft)
                    {
                        double loadWidth = 0;
                        if (!loadWithWidth.Distance.IsZero(1e-9))
                        {
                            loadWidth = loadWithWidth.Distance * MemberDataHelper.GetLeftLoadWidth(data, mb, loadWithWidth);
                            // The final true marks the left side. The returned area type picks
                            // level 1, level 2 or zero in GetLoadValue.
                            LoadAreaType loadAreaType = LoadAreasCenterTestProvider.GetLoadAreaType(data.LoadAreas, data.Geometry.Width, data.Geometry.Length, point1,
                                point2, loadWidth, true);
                            // In the Kombi system, generated and additional loads use the Z
                            // dictionaries and go through ApplyTrapezoidalLoadY; continue then
                            // skips the ApplyTrapezoidalLoadZ call for that width entry.
                            if (data.UniversalDataSystem == UniversalDataSystem.Limit_State_Universal_Module_Kombi)
                            {
                                if (loadType.Key == TypeOfLoadCase.LC_Generated_Load ||
                                    loadType.Key == TypeOfLoadCase.LC_Additional_Load)
                                {
                                    loadCaseValue = GetLoadValue(loadAreaType, lcLoadsZ[loadType.Key], lc2LoadsZ[loadType.Key]);
                                    ApplyTrapezoidalLoadY(pointsOnMember[mb.Id], loadCaseValue * loadWidth, nLFactor12 * nLFactor, results,
                                        ref n,
                                        ref n12,
                                        MemberDataHelper.GetPosition(isHorizontal, mb, loadWithWidth.BeginPoint.Position),
                                        MemberDataHelper.GetPosition(isHorizontal, mb, loadWithWidth.EndPoint.Position), bayLength);
                                    continue;
                                }
                            }
                            // The load value times the width gives the line load, e.g. 2 × 1.5 =
                            // 3, applied between the entry's begin and end positions along the
                            // member.
                            loadCaseValue = GetLoadValue(loadAreaType, lcLoads[loadType.Key], lc2Loads[loadType.Key]);
                            ApplyTrapezoidalLoadZ(pointsOnMember[mb.Id], loadCaseValue * loadWidth, nLFactor12 * nLFactor, results, ref n, ref n12, MemberDataHelper.GetPosition(isHorizontal, mb, loadWithWidth.BeginPoint.Position), MemberDataHelper.GetPosition(isHorizontal, mb, loadWithWidth.EndPoint.Position), bayLength);
                        }
                    }

                    // ok for both systems
                    foreach (var loadWithWidth in mb.LoadWidthRight)
                    {
                        // Same steps as the left side, but with the right load width and the side
                        // flag set to false.
                        double loadWidth = 0;

                        if (!loadWithWidth.Distance.IsZero(1e-9))
                        {
                            loadWidth = loadWithWidth.Distance * MemberDataHelper.GetRightLoadWidth(data, mb, loadWithWidth);

                            LoadAreaType loadAreaType = LoadAreasCenterTestProvider.GetLoadAreaType(data.LoadAreas, data.Geometry.Width, data.Geometry.Length, point1, point2, loadWidth, false);

                            if (data.UniversalDataSystem == UniversalDataSystem.Limit_State_Universal_Module_Kombi)
                            {
                                if (loadType.Key == TypeOfLoadCase.LC_Generated_Load ||
                                    loadType.Key == TypeOfLoadCase.LC_Additional_Load)
                                {
                                    loadCaseValue = GetLoadValue(loadAreaType, lcLoadsZ[loadType.Key], lc2LoadsZ[loadType.Key]);
                                    ApplyTrapezoidalLoadY(pointsOnMember[mb.Id], loadCaseValue * loadWidth, nLFactor12 * nLFactor, results,
                                        ref n,
                                        ref n12,
                                        MemberDataHelper.GetPosition(isHorizontal, mb, loadWithWidth.BeginPoint.Position),
                                        MemberDataHelper.GetPosition(isHorizontal, mb, loadWithWidth.EndPoint.Position), bayLength);
                                    continue;
                                }
                            }

                            loadCaseValue = GetLoadValue(loadAreaType, lcLoads[loadType.Key], lc2Loads[loadType.Key]);
                            ApplyTrapezoidalLoadZ(pointsOnMember[mb.Id], loadCaseValue * loadWidth, nLFactor12 * nLFactor, results,
                                ref n, ref n12,
                                MemberDataHelper.GetPosition(isHorizontal, mb, loadWithWidth.BeginPoint.Position),
                                MemberDataHelper.GetPosition(isHorizontal, mb, loadWithWidth.EndPoint.Position), bayLength);
                        }
                    }
                    
                    // The filter drops any force whose first or second type is a generated or
                    // additional load, so those never act as point forces here.
                    if (data.PointForces != null)
                    {
                        if (data.IsLoadForces)
                        {
                            var pointsForces = data.PointForces.Where(p => p.MemberId == mb.Id && p.TypeOfLoadCase01 != TypeOfUILoadCase.GeneratedLoad && p.TypeOfLoadCase01 != TypeOfUILoadCase.AdditionalLoad &&
                                                                          p.TypeOfLoadCase02 != TypeOfUILoadCase.GeneratedLoad && p.TypeOfLoadCase02 != TypeOfUILoadCase.AdditionalLoad);
                            // Positions are chained: each force sits at x + DistanceToPrevious and
                            // x then moves there, so distances 1 and 2 put forces at 1 and 3.
                            double x = 0;
                            foreach(var pf in pointsForces)
                            {
                                // Old system: the first value goes to the gravity or horizontal
                                // case, and a second-slot pressure value goes to all five listed
                                // cases, prestress included.
                                if (data.UniversalDataSystem == UniversalDataSystem.Old_SLS_ULS_EN_1990)
                                {
                                    if (!pf.Value.IsEqual(0, 1e-10))
                                    {
                                        if (pf.TypeOfLoadCase01 == TypeOfUILoadCase.GravityLoad && loadType.Key == TypeOfLoadCase.LC_Gravity_Load ||
                                            pf.TypeOfLoadCase01 == TypeOfUILoadCase.HorizontalLoad && loadType.Key == TypeOfLoadCase.LC_Horizontal_Load)
                                        {
                                            ApplyUniformLoad(pointsOnMember[mb.Id], pf.Value, results, ref n, ref n12, x + pf.DistanceToPrevious, bayLength);
                                        }
                                    }

                                    if (!pf.Value2.IsEqual(0, 1e-10))
                                    {
                                        if (pf.TypeOfLoadCase02 == TypeOfUILoadCase.PreasureLoad)
                                        {
                                            if (loadType.Key == TypeOfLoadCase.LC_Pressure_Load ||
                                                loadType.Key == TypeOfLoadCase.LC_Service ||
                                                loadType.Key == TypeOfLoadCase.LC_Garages_Platforms ||
                                                loadType.Key == TypeOfLoadCase.LC_Balconies ||
                                                loadType.Key == TypeOfLoadCase.LC_Prestress_Load)
                                            {
                                                ApplyUniformLoad(pointsOnMember[mb.Id], pf.Value2, results, ref n, ref n12, x + pf.DistanceToPrevious, bayLength);
                                            }
                                        }
                                    }
                                }

                                // Limit state system: each slot type routes to its own case; here
                                // prestress is not in the pressure list but has its own
                                // PrestressingLoad branch.
                                if (data.UniversalDataSystem == UniversalDataSystem.Limit_State_Universal_Module)
                                {
                                    if (!pf.Value.IsEqual(0, 1e-10))
                                    {
                                        if (pf.TypeOfLoadCase01 == TypeOfUILoadCase.GravityLoad && loadType.Key == TypeOfLoadCase.LC_Gravity_Load ||
                                            pf.TypeOfLoadCase01 == TypeOfUILoadCase.HorizontalLoad && loadType.Key == TypeOfLoadCase.LC_Horizontal_Load)
                                        {
                                            ApplyUniformLoad(pointsOnMember[mb.Id], pf.Value, results, ref n, ref n12, x + pf.DistanceToPrevious, bayLength);
                                        }
                                    }

                                    if (!pf.Value2.IsEqual(0, 1e-10))
                                    {
                                        if (pf.TypeOfLoadCase02 == TypeOfUILoadCase.GravityIcLoad)
                                        {
                                            if (loadType.Key == TypeOfLoadCase.LC_Gravity_Load_Ic)
                                            {
                                                ApplyUniformLoad(pointsOnMember[mb.Id], pf.Value2, results, ref n, ref n12, x + pf.DistanceToPrevious, bayLength);
                                            }
                                        }
                                    }

                                    if (!pf.Value.IsEqual(0, 1e-10))
                                    {
                                        if (pf.TypeOfLoadCase01 == TypeOfUILoadCase.GenServiceLoad)
                                        {
                                            if (loadType.Key == TypeOfLoadCase.LC_Gen_Service)
                                            {
                                                ApplyUniformLoad(pointsOnMember[mb.Id], pf.Value, results, ref n, ref n12, x + pf.DistanceToPrevious, bayLength);
                                            }
                                        }
                                    }

                                    if (!pf.Value2.IsEqual(0, 1e-10))
                                    {
                                        if (pf.TypeOfLoadCase02 == TypeOfUILoadCase.GenServiceOneLoad)
                                        {
                                            if (loadType.Key == TypeOfLoadCase.LC_Gen_Service_One)
                                            {
                                                // The sign is flipped, so the value entered acts
                                                // opposite to the other point loads in this case.
                                                ApplyUniformLoad(pointsOnMember[mb.Id], -pf.Value2, results, ref n, ref n12, x + pf.DistanceToPrevious, bayLength);
                                            }
                                        }
                                    }

                                    if (!pf.Value2.IsEqual(0, 1e-10))
                                    {
                                        if (pf.TypeOfLoadCase02 == TypeOfUILoadCase.PreasureLoad)
                                        {
                                            if (loadType.Key == TypeOfLoadCase.LC_Pressure_Load ||
                                                loadType.Key == TypeOfLoadCase.LC_Service ||
                                                loadType.Key == TypeOfLoadCase.LC_Garages_Platforms ||
                                                loadType.Key == TypeOfLoadCase.LC_Balconies)
                                            {
                                                ApplyUniformLoad(pointsOnMember[mb.Id], pf.Value2, results, ref n, ref n12, x + pf.DistanceToPrevious, bayLength);
                                            }
                                        }
                                    }

                                    if (!pf.Value2.IsEqual(0, 1e-10))
                                    {
                                        if (pf.TypeOfLoadCase02 == TypeOfUILoadCase.PrestressingLoad)
                                        {
                                            if (loadType.Key == TypeOfLoadCase.LC_Prestress_Load)
                                            {
                                                ApplyUniformLoad(pointsOnMember[mb.Id], pf.Value2, results, ref n, ref n12, x + pf.DistanceToPrevious, bayLength);
                                            }
                                        }
                                    }
                                }

                                // pointCases needs Roof, Wall or Floor, so these two branches
                                // never run together with the Old or Limit state branches above. A
                                // force is applied when its mapped case equals the current key.
                                if (pointCases && !pf.Value.IsEqual(0, 1e-10) && PointCase(pf.TypeOfLoadCase01) == loadType.Key)
                                {
                                    ApplyUniformLoad(pointsOnMember[mb.Id], pf.Value, results, ref n, ref n12, x + pf.DistanceToPrevious, bayLength);
                                }

                                // Uplift (WP) acts against the other point loads, as the purlins' point loads do.
                                if (pointCases && !pf.Value2.IsEqual(0, 1e-10) && PointCase(pf.TypeOfLoadCase02) == loadType.Key)
                                {
                                    ApplyUniformLoad(pointsOnMember[mb.Id], pf.TypeOfLoadCase02 == TypeOfUILoadCase.WP ? -pf.Value2 : pf.Value2, results, ref n, ref n12, x + pf.DistanceToPrevious, bayLength);
                                }

                                // Advances even when no branch applied the force, so later
                                // positions keep counting from it.
                                x += pf.DistanceToPrevious;
                            }
                            
                        }
                    }

                    // The running values become the case's results; they stay 0 when nothing was
                    // applied.
                    loadCaseCalcResults.Rz1 = n;
                    loadCaseCalcResults.Rz2 = n12;

                    // When no load wrote section results, BuildSectionForces builds them over the
                    // important points, so each non-self-weight case ends with a results list.
                    if (!loadCaseCalcResults.Results.Any())
                    {
                        BuildSectionForces(pointsOnMember[mb.Id], bayLength, ref results);
                        loadCaseCalcResults.Results = results;
                    }
                }

            }
            return beamResults;
        }

        /// <summary>
        /// Level 1 and level 2 return lc and lc2, ZeroValue returns 0, and any other area type
        /// falls through to 0.
        /// </summary>
        public static double GetLoadValue(LoadAreaType loadAreaType, double lc, double lc2)
        {
            double value = 0;
            switch (loadAreaType)
            {
                case LoadAreaType.ZeroValue:
                    return 0;
                case LoadAreaType.Load1:
                    return lc;
                case LoadAreaType.Load2:
                    return lc2;
            }

            return value;
        }

        /// <summary>
        /// Combinations are merged in ULS, SLS, accidental order into one list.
        /// </summary>
        public static IList<CombinationCritical> GetCriticalCombinations(Pelvilor.DataModel.Universal.UniversalData data)
        {
            List<Pelvilor.DataModel.Combination> combinations = new List<Pelvilor.DataModel.Combination>();
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsULS.Combinations);
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsSLS.Combinations);
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsAccidental.Combinations);

            // Any system not listed in the switch, such as Roof, Wall or Floor, keeps the Old
            // structure.
            DataModel.CombinationStructure combinationStructure = DataModel.CombinationStructure.Old;
            switch (data.UniversalDataSystem)
            {
                case UniversalDataSystem.Limit_State_Universal_Module:
                    combinationStructure = DataModel.CombinationStructure.Ruce;
                    break;
                case UniversalDataSystem.Limit_State_Universal_Module_Kombi:
                    combinationStructure = DataModel.CombinationStructure.Kombi;
                    break;
                case UniversalDataSystem.Old_SLS_ULS_EN_1990:
                    combinationStructure = DataModel.CombinationStructure.Old;
                    break;
            }

            // The merged list is checked against the data's load cases, with the country code and
            // the chosen structure.
            return GetCriticalCombinations(data.CountryCode, combinationStructure, combinations, data.CombinationsAndLoadCases.LoadCases);
        }
    }
}
