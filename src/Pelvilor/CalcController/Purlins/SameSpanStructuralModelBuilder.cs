/*
 * Builds the finite-element model of a continuous purlin made of eight equal bays, attaches its
 * load cases, and returns the model input together with the span layout and the joint stiffnesses.
 * Build first derives the spans from the system type (butt, sleeved or heb). It lays them end to
 * end along the X axis as members, split into elements at overlap and reinforcement boundaries,
 * puts a support at each span end and sets a joint hinge at each later member's start. It then
 * creates load cases in a fixed sequence, fills the caller's map from model load-case id to
 * TypeOfLoadCase, and applies uniform, piecewise or point loads per case. All model edits sit
 * inside one container-storage transaction that is closed in a finally block, and the model is
 * written to JSON only after it.
 */
using CI.Geometry3D;
using CI.DataModel;
using CI.StructModel.Libraries.Material;
using CI.StructModel;
using CI.StructModel.Structure;
using CI.StructModel.Libraries.CrossSection;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using System;
using System.Collections.Generic;
using System.Linq;

using CI.StructModel.Loading;
using GALVENO.Services.Common;
using PurlinChecks;
using Pelvilor.CalcController.Common;
using Pelvilor.Resources.Languages;
using Pelvilor.CalcController.Purlins.Extensions;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Only the tuple-returning Build overload produces a model; the inherited single-result Build
    /// throws. The static helpers classify combinations by their preload and snow cases and are
    /// independent of any instance state.
    /// </summary>
    public class SameSpanStructuralModelBuilder : StructuralModelBuilder, ISameSpanStructuralModelBuilder
    {
        public SameSpanStructuralModelBuilder()
        {
        }

        /// <summary>
        /// Fraction of a span's length, measured from the span start, at which partial
        /// reinforcement ends; Build treats any value below 1 as partial. With a bay length of 6
        /// the reinforced element runs from the span start to 6 × 1/3 = 2.
        /// </summary>
        public const double PartialReinforcementEndPosition = 1.0 / 3;

        /// <summary>
        /// Checks whether the combination rule contains a climatic load case with a non-zero coefficient.
        /// </summary>
        /// <param name="rule">Coefficients of the combination.</param>
        /// <returns>True if a climatic load case takes part in the combination.</returns>
        public static bool IsClimaticLoad(List<CombiCoefficient> rule)
        {
            // Cases are matched by display name against the same resource strings Build assigns to
            // its cases, so the names used there and here must stay in step. FindIndex returns
            // only the first coefficient with a given name, and a coefficient at or below 0.0001
            // counts as absent, so 0.00005 does not make the combination climatic.
            var index = rule.FindIndex(c => c.Lc.Name == SR.WindUpliftPreload);
            if (index >= 0 && rule[index].LcCoeff > 0.0001)
            {
                return true;
            }

            index = rule.FindIndex(c => c.Lc.Name == SR.WindPressurePreload);
            if (index >= 0 && rule[index].LcCoeff > 0.0001)
            {
                return true;
            }

            // Only the case named SR.SnowLoad is checked for snow; the accidental snow cases built
            // under SR.SnowLoadA and SR.SnowLoadAcc2 are not looked up here.
            index = rule.FindIndex(c => c.Lc.Name == SR.SnowLoad);
            if (index >= 0 && rule[index].LcCoeff > 0.0001)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The inherited signature has no way to return the spans and stiffness table, so callers
        /// must use the overload that takes the load-case map.
        /// </summary>
        public override IServiceInputParam Build(object model, string projectWorkingPath, out IDictionary<IElement1D, ICrossSection> effectiveStiffnesses)
        {
            throw new NotImplementedException();
        }

        #region Implemetation of ISameSpanStructuralModelBuilder

        /// <summary>
        /// Builds the structural model of <see cref="SameSpanData"/>.
        /// </summary>
        /// <param name="model">Instance of <see cref="SameSpanData"/>.</param>
        /// <param name="projectWorkingPath">Path to working folder structure localization.</param>
        /// <param name="loadCaseSM_ToTypeLoadCaseMap">Map of structural model load case id to <see cref="TypeOfLoadCase"/>.</param>      
        public (IServiceInputParam param, IList<VariableSpan> spansVariant, IList<ConnectionStiffness> stiffness) Build(object model, string projectWorkingPath, ref IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            // A null model and a model of any other type both end here with ArgumentNullException,
            // because the as-cast yields null in either case.
            var sameSpanData = model as SameSpanData;
            if (sameSpanData == null)
            {
                throw new ArgumentNullException(WebCalculations.DataModelAtributesIsNullException);
            }


            // These spans carry zero overlaps for the sleeved and heb systems because isY2
            // defaults to false; the overlaps actually modelled come from GetOverlapsForModel
            // below, indexed in step with this list.
            var variableSpans = GetVariableSpans(sameSpanData);
            // Filled by CreateHingeElementZSpUsingConStiffnessPosFlexion while joints are built,
            // and returned as the third tuple item.
            var stiffnessTables =new List<ConnectionStiffness>();

            // The structural model and its geometry, structure and loading factories all come from
            // this one input object, so every item created below belongs to the returned model.
            IServiceInputParam input = CreateServiceInputParam(projectWorkingPath);

            IStructuralModel structModel = input.StructuralModel;
            IGeomItemFactory3D geomFactory = structModel.GeomItemFactory;
            IStructureItemFactory structItemFactory = structModel.StructureItemFactory;
            ILoadingItemFactory ldFactory = structModel.LoadingFactory;

            try
            {
                // Every container edit below happens between BeginTransaction and the
                // EndTransaction in the finally block, which runs even when a step throws.
                structModel.ContainerStorage.BeginTransaction();
                var profileZ = ProfilesZ.GetInstance(sameSpanData.CountryCode);
                // The elastic modulus and yield strength of the country's Z-profile catalogue feed
                // the single steel material that every cross-section in the model shares.
                DataTools.ReadYieldAndModulus(profileZ, out double mNorm, out double fyNorm);
                IMatSteel steel = CreateMaterial(structModel.MaterialFactory, mNorm, fyNorm);
                // Cache used by GetOrAddCrossSection so that identical plain or joined profiles
                // reuse one cross-section; reinforced sections are requested with null instead of
                // this cache.
                var tempCrossSetions = new Dictionary<string, ICrossSection>();
                // beg is the running start point. Each element ends at end, and beg is then moved
                // to end, so consecutive elements share a node and the chain stays connected
                // across spans.
                IPoint3D beg = geomFactory.CreatePoint(0, 0, 0);
                IPoint3D end = null;

                ISegment3D geomLineSegment;
                IElement1D element;
                // tempBegPosX is the X at which the current span starts, and span point
                // coordinates are measured from it; the two bias offsets start at zero and are
                // added to those coordinates.
                var tempBegPosX = 0d;
                var varSpansCount = variableSpans.Count;
                // Per-span overlap lengths at the span's start and end, at the same index as
                // variableSpans.
                var variableSpansForModel = SameSpanOverlapsHelpers.GetOverlapsForModel(variableSpans, OverlapsType.Standard);
                var varSpanBiasOverlapEnd = 0.0d;
                var varSpanBiasOverlapBeg = 0.0d;

                for (int varSpanIdx = 0; varSpanIdx < varSpansCount;  varSpanIdx++)
                {
                    var variableSpan = variableSpans[varSpanIdx];
                    var variableSpanOverlaps = variableSpansForModel[varSpanIdx];

                    // A span becomes up to three elements: an optional start piece (the joined
                    // overlap or the partly reinforced part), the main part, and an optional end
                    // overlap piece.
                    List<IElement1D> elements = new List<IElement1D>(3);


                    // A first cantilever is a single element over its full length from the current
                    // point, with no overlap pieces.
                    if (variableSpan is VariableSpanFirstCantilever varSpToCnt)
                    {
                        #region cantilever
                        //create cantilever element {type}

                        end = geomFactory.CreatePoint(beg.X + variableSpan.Length + varSpanBiasOverlapEnd, 0, 0);
                        geomLineSegment = geomFactory.CreateLineSegment(beg, end);

                        element = structItemFactory.CreateElement1D();
                        // Element geometry is the straight segment between the two points, so the
                        // element length equals the X difference.
                        element.LineSegment = geomLineSegment;

                        // A reinforced section is built without the cache; otherwise the plain
                        // profile section comes from the shared cache.
                        if (varSpToCnt.Reinforcement != null)
                        {
                            element.CrossSectionEnd = element.CrossSectionBegin = GetOrAddCrossSection(variableSpan.Profile, varSpToCnt.Reinforcement, null, steel, false, sameSpanData.CountryCode);
                        }
                        else
                        {
                            element.CrossSectionEnd = element.CrossSectionBegin = GetOrAddCrossSection(variableSpan.Profile, tempCrossSetions, steel, false, sameSpanData.CountryCode);
                        }
                        elements.Add(element);

                        beg = end;
                        #endregion cantilever
                    }
                    else
                    {
                        // A reinforced span whose reinforcement is set takes this path instead of
                        // the start-overlap path, so it never gets a joined start piece.
                        var varS3 = variableSpan as VariableSpanReinforced;
                        if (varS3 != null && varS3.Reinforcement != null)
                        {
                            // Partial reinforcement: the first element runs to
                            // ReinforcementEndPosition × Length from the span start. For example,
                            // tempBegPosX 0, Length 6 and position 1/3 give an element ending at X
                            // = 2. A position of 1 or more is handled on the main element instead.
                            if (varS3.ReinforcementEndPosition < 1.0d)
                            {
                                var toReinfoncementEndPos = varS3.ReinforcementEndPosition * variableSpan.Length;
                                end = geomFactory.CreatePoint(tempBegPosX + toReinfoncementEndPos + varSpanBiasOverlapBeg, 0, 0);
                                geomLineSegment = geomFactory.CreateLineSegment(beg, end);

                                element = structItemFactory.CreateElement1D();
                                element.LineSegment = geomLineSegment;
                                element.CrossSectionEnd = element.CrossSectionBegin = GetOrAddCrossSection(variableSpan.Profile, varS3.Reinforcement, null, steel, false, sameSpanData.CountryCode);
                                elements.Add(element);
                                beg = end;
                            }
                        }
                        else
                        {
                            // Overlaps within 0.009 of zero count as none, so no tiny element is
                            // created. An overlap of 0.005 gives no start piece, while 0.3 on a
                            // span starting at X = 6 gives a piece from 6 to 6.3.
                            var overlapBeg = CI.Extension.IsZero(variableSpanOverlaps.OverlapBeg, 0.009) ? 0 : variableSpanOverlaps.OverlapBeg;
                            if (overlapBeg != 0)
                            {
                                end = geomFactory.CreatePoint(tempBegPosX + variableSpanOverlaps.OverlapBeg  + varSpanBiasOverlapBeg, 0, 0);
                                geomLineSegment = geomFactory.CreateLineSegment(beg, end);

                                element = structItemFactory.CreateElement1D();
                                element.LineSegment = geomLineSegment;
                                // The start piece lies where this span overlaps the previous one,
                                // so its section is built from both profiles; a non-zero start
                                // overlap therefore presumes a previous span.
                                element.CrossSectionEnd = element.CrossSectionBegin = GetOrAddCrossSection(variableSpans[varSpanIdx - 1].Profile, variableSpan.Profile, tempCrossSetions, steel, false, sameSpanData.CountryCode);
                                elements.Add(element);

                                beg = end;
                            }
                        }

                        // The last span has no neighbour to overlap, so its end overlap is dropped
                        // and its main element reaches the full span end.
                        var overlapEnd = CI.Extension.IsZero(variableSpanOverlaps.OverlapEnd, 0.009) ? 0 : variableSpanOverlaps.OverlapEnd;
                        if (varSpanIdx == varSpansCount - 1)
                        {
                            overlapEnd = 0;
                        }

                        // The main element ends Length − overlapEnd after the span start: with
                        // start 6, Length 6 and end overlap 0.3 it ends at 11.7. It begins at the
                        // start piece's end, the reinforcement end, or the span start.
                        end = geomFactory.CreatePoint(tempBegPosX + variableSpan.Length - overlapEnd + varSpanBiasOverlapEnd, 0, 0);
                        geomLineSegment = geomFactory.CreateLineSegment(beg, end);

                        element = structItemFactory.CreateElement1D();
                        element.LineSegment = geomLineSegment;
                        // Full-length reinforcement (position 1 or more) puts the reinforced
                        // section on the main element; partial reinforcement leaves the main
                        // element plain.
                        if (varS3?.Reinforcement != null && varS3.ReinforcementEndPosition >= 1.0d)
                        {
                            element.CrossSectionEnd = element.CrossSectionBegin = GetOrAddCrossSection(variableSpan.Profile, varS3.Reinforcement, null, steel, false, sameSpanData.CountryCode);
                        }
                        else
                        {
                            element.CrossSectionEnd = element.CrossSectionBegin = GetOrAddCrossSection(variableSpan.Profile, tempCrossSetions, steel, false, sameSpanData.CountryCode);
                        }
                        elements.Add(element);
                        beg = end;

                        // The end piece covers the overlap with the next span up to the span end,
                        // for example from 11.7 to 12, with a section joining this profile and the
                        // next one.
                        if (overlapEnd != 0 && varSpanIdx + 1 < varSpansCount)
                        {
                            end = geomFactory.CreatePoint(tempBegPosX + variableSpan.Length + varSpanBiasOverlapBeg, 0, 0);
                            geomLineSegment = geomFactory.CreateLineSegment(beg, end);

                            element = structItemFactory.CreateElement1D();
                            element.LineSegment = geomLineSegment;
                            element.CrossSectionEnd = element.CrossSectionBegin = GetOrAddCrossSection(variableSpan.Profile, variableSpans[varSpanIdx + 1].Profile, tempCrossSetions, steel, false, sameSpanData.CountryCode);
                            elements.Add(element);
                            beg = end;
                        }
                    }

                    // Each span becomes one member named by its 1-based position; its Geometry is
                    // produced here and read later when line loads are placed.
                    var member = structItemFactory.CreateMember1D();
                    member.Elements1D = elements;
                    CreateGeometry(member, geomFactory);
                    member.SetName(SR.MemberName + (varSpanIdx + 1));

                    IPointSupportNode supIn;
                    // The first span gets two supports: the first support at the member start, and
                    // a movable hinge at the end of the span's last element.
                    if (varSpanIdx == 0)
                    {
                        supIn = structItemFactory.CreatePointSupportNode();
                        // The start point of the first element is the purlin's origin, X = 0, for
                        // both cantilever and plain first spans.
                        supIn.GeoPoint = member.Elements1D[0].LineSegment.StartPoint;

                        #region Cantilever support
                        supIn.Name = SR.SupportFreePreload;
                        SetAsFirstSupport(supIn);

                        // Add centric support that is needed for global stiffness calculation and for leaving extra degree of
                        // freedom that would be otherwise lost due to 2-node supports.
                        supIn = structItemFactory.CreatePointSupportNode();


                        supIn.Name = SR.SupportFreePreload + "centric";
                        supIn.GeoPoint = end;
                        SetAsMovableHinge(supIn);
                        #endregion Cantilever support
                    }
                    else
                    {
                        // Every later span is supported by a movable hinge at its end point, named
                        // with the number varSpanIdx + 2, so the second span's support is named 3.
                        supIn = structItemFactory.CreatePointSupportNode();
                        supIn.GeoPoint = end;
                        supIn.Name = (varSpanIdx + 2).ToString();
                        SetAsMovableHinge(supIn);
                    }

                    // Each member after the first gets a begin hinge that describes its joint with
                    // the previous member; the RY behaviour depends on the system and on the joint
                    // index.
                    if (varSpanIdx != 0)
                    {
                        var hingeTypeCorrect = structItemFactory.CreateHingeElement1D();
                        // Butt: every joint is free in RY. Sleeved: odd joints 1, 3, 5 and 7 get a
                        // flexible hinge with computed stiffness, and even joints 2, 4 and 6 are
                        // free. Heb: every joint is flexible. Any other system keeps the hinge as
                        // created. Indices 1 to 7 cover all joints of the eight spans.
                        switch(sameSpanData.System)
                        {
                            case TalvedexSystem.Butt:
                                hingeTypeCorrect.HingeTypeRY = CI.StructModel.Structure.HingeTypeInDirrection.Free;
                                break;
                            case TalvedexSystem.Sleeved:
                                switch (varSpanIdx)
                                {
                                    case 1:
                                    case 3:
                                    case 5:
                                    case 7:
                                        CreateHingeElementZSpUsingConStiffnessPosFlexion(sameSpanData, stiffnessTables, profileZ, varSpanIdx, hingeTypeCorrect);
                                        break;
                                    default:
                                        switch (varSpanIdx)
                                        {
                                            case 2:
                                            case 4:
                                            case 6:
                                                hingeTypeCorrect.HingeTypeRY = CI.StructModel.Structure.HingeTypeInDirrection.Free;
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case TalvedexSystem.Heb:
                                CreateHingeElementZSpUsingConStiffnessPosFlexion(sameSpanData, stiffnessTables, profileZ, varSpanIdx, hingeTypeCorrect);
                                break;
                            default:
                                break;
                        }
                        // The hinge is assigned even when no case changed it, so every member
                        // after the first has a begin hinge object.
                        member.HingeBegin = hingeTypeCorrect;
                    }

                    // The next span starts where this span's last element ended.
                    tempBegPosX = end.X;
                }


                // The containers are read after the span loop, so every member exists. geoMembers
                // keeps container order and is the line geometry on which all line loads below are
                // placed.
                var members = structModel.ContainerStorage.GetContainer<IMember1D>();
                var loadCases = structModel.ContainerStorage.GetContainer<ILoadCase>();
                var geoMembers = members.Select(x => x.Geometry).ToArray();
                var loadGroups = ldFactory.GetLoadGroups();
                // Load cases are created in a fixed sequence, and each id is added to the caller's
                // map with its TypeOfLoadCase; an id already present makes Add throw. The
                // self-weight case gets no line load in this method.
                ILoadCase individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Permanent;
                individualLoad.Type = LoadCaseSubType.DeadLoad_v2;
                individualLoad.Variable = VariableType.Dependent;
                individualLoad.LoadGroup = loadGroups["AG"];
                individualLoad.SetName(SR.DeadLoadCap);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.SW);

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Permanent;
                individualLoad.Type = LoadCaseSubType.DeadLoad_v1;
                individualLoad.Variable = VariableType.Dependent;
                individualLoad.LoadGroup = loadGroups["AG"];
                individualLoad.SetName(SR.DeadLoad);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.DLr);
                // Gravity line loads are negative: the area load times LoadWidth. For example,
                // DeadLoad 0.2 with LoadWidth 1.5 gives −0.3 on every member.
                BuildLoadOnLines(ldFactory, individualLoad, -sameSpanData.DeadLoad * sameSpanData.LoadWidth, geoMembers);

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Permanent;
                individualLoad.Type = LoadCaseSubType.DeadLoad_v1;
                individualLoad.Variable = VariableType.Dependent;
                individualLoad.LoadGroup = loadGroups["AG"];
                individualLoad.SetName(SR.DeadLoad_1);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.AL);
                BuildLoadOnLines(ldFactory, individualLoad, -sameSpanData.SupplementaryLoad * sameSpanData.LoadWidth, geoMembers);

                
                // The imposed load is mapped to ILh for every country; for CZ a second imposed
                // case follows.
                individualLoad = ldFactory.CreateLoadCase();


                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Live;
                individualLoad.LoadGroup = loadGroups["InstAst"];
                individualLoad.SetName(SR.ImposedLoad);
                if (sameSpanData.CountryCode == CountryCode.CZ)
                {
                    loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.ILh);
                }
                else
                {
                    loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.ILh);
                }
                BuildLoadOnLines(ldFactory, individualLoad, -sameSpanData.ImposedLoad * sameSpanData.LoadWidth, geoMembers);

                // The CZ second imposed case uses ImposedLoad2 and the same display name as the
                // first, so only its map entry, ILe, tells them apart.
                if (sameSpanData.CountryCode == CountryCode.CZ)
                {
                    individualLoad = ldFactory.CreateLoadCase();
                    individualLoad.LoadType = LoadCaseType.Variable;
                    individualLoad.Type = LoadCaseSubType.VariableStatic;
                    individualLoad.Variable = VariableType.Live;
                    individualLoad.LoadGroup = loadGroups["InstAst"];
                    individualLoad.SetName(SR.ImposedLoad);
                    loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.ILe);
                    BuildLoadOnLines(ldFactory, individualLoad, -sameSpanData.ImposedLoad2 * sameSpanData.LoadWidth, geoMembers);
                }
                

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Climatic;
                individualLoad.LoadGroup = loadGroups["KlimatickeZatizeni"];
                // The snow type depends on site altitude: SnowData.Altitude of 1000 or more maps
                // the case to SN2, while a lower altitude or a null SnowData gives SN1. The same
                // test sets isNormalSnowLoad further down.
                if (sameSpanData.SnowData != null && sameSpanData.SnowData.Altitude >= 1000)
                {
                    loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.SN2);
                }
                else
                {
                    loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.SN1);
                }
                individualLoad.SetName(SR.SnowLoad);
                // Without drifts the snow is one uniform line load on every member.
                if (!sameSpanData.IsSnowDrifts)
                {
                    BuildLoadOnLines(ldFactory, individualLoad, -sameSpanData.SnowLoad * sameSpanData.LoadWidth, geoMembers);
                }
                else
                {
                    // Drift load: a sorted list keyed by the cumulative start X of each member
                    // receives ordinates at 0 (the drift value), at the drift length and at the
                    // total length (both basic snow). The merge step then turns these into
                    // per-member distributed loads. With eight members of length 6 the keys are 0,
                    // 6, …, 42 and the last ordinate sits at 48.
                    var singleMembersLoads = new SortedList<double, MemberLoadMerge>(NumericComparer.Instance);

                    var tmpLenAg = 0.0;
                    foreach (var member in geoMembers)
                    {
                        var memLength = member.GetLength();
                        var multiLoad = new MemberLoadMerge();
                        multiLoad.SetGeo(member);
                        multiLoad.SetLength(memLength);
                        multiLoad.SetIsPartOfMultiLoad(true);
                        singleMembersLoads.Add(tmpLenAg, multiLoad);
                        tmpLenAg += memLength;
                    }

                    singleMembersLoads.AddLoad(0, -sameSpanData.SnowDrifts.Value * sameSpanData.LoadWidth);
                    singleMembersLoads.AddLoad(sameSpanData.SnowDrifts.Length, -sameSpanData.SnowLoad * sameSpanData.LoadWidth);
                    singleMembersLoads.AddLoad(tmpLenAg, -sameSpanData.SnowLoad * sameSpanData.LoadWidth);

                    // Consolidation must run after all ordinates are added and before the loads
                    // are emitted, because the emitting step reads the merged list.
                    singleMembersLoads.ConsolidateMemberLoadsContinuaousAndInstances();

                    AddDistributedLineloadsForPositions(ldFactory, individualLoad, singleMembersLoads);
                }

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Wind;
                individualLoad.LoadGroup = loadGroups["VetruZatizeni"];
                individualLoad.SetName(SR.WindPressurePreload);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.WPr);
                // Simple input applies one uniform wind pressure. Extended input builds piecewise
                // loads from the pressure zones with direction −1, so they point the same way as
                // gravity loads.
                if(!sameSpanData.IsExtendedInput)
                {
                    BuildLoadOnLines(ldFactory, individualLoad, -sameSpanData.WindPressure * sameSpanData.LoadWidth, geoMembers);
                }
                else
                {
                    var windZones = sameSpanData.WindZonesPressure;
                    var totalWindZonesCount = sameSpanData.NumberOfWindZonesPressure;
                    var loadWidth = sameSpanData.LoadWidth;
                    var affectDirection = -1;
                    CreateMemberLoads(ldFactory, geoMembers, individualLoad, windZones, totalWindZonesCount, loadWidth, affectDirection);
                }

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Wind;
                individualLoad.LoadGroup = loadGroups["VetruZatizeni"];
                individualLoad.SetName(SR.WindUpliftPreload);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.WUr);
                if (!sameSpanData.IsExtendedInput)
                {
                    // Uplift acts opposite to gravity, so its value is not negated here and the
                    // extended path uses direction +1.
                    BuildLoadOnLines(ldFactory, individualLoad, sameSpanData.WindUplift * sameSpanData.LoadWidth, geoMembers);
                }
                else
                {
                    var windZones = sameSpanData.WindZonesUplift;
                    var totalWindZonesCount = sameSpanData.NumberOfWindZonesUplift;
                    var loadWidth = sameSpanData.LoadWidth;
                    var affectDirection = 1;
                    CreateMemberLoads(ldFactory, geoMembers, individualLoad, windZones, totalWindZonesCount, loadWidth, affectDirection);
                }

                // Accidental snow cases exist only for DE, SK, FR and At. The first one is always
                // created for those countries but gets loads only when the flag for the current
                // input mode is set; otherwise it stays empty but is still mapped.
                if (IsStdSnowLoad(sameSpanData.CountryCode))
                {
                    individualLoad = ldFactory.CreateLoadCase();
                    individualLoad.LoadType = LoadCaseType.Variable;
                    individualLoad.Type = LoadCaseSubType.VariableStatic;
                    individualLoad.Variable = VariableType.Climatic;
                    individualLoad.LoadGroup = loadGroups["KlimatickeZatizeni"];
                    individualLoad.SetName(SR.SnowLoadA);
                    loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.SAd1);
                    if (
                        (!sameSpanData.IsExtendedInput &&
                         sameSpanData.IsSnowLoadAc) ||
                        (sameSpanData.IsExtendedInput && sameSpanData.IsSnowLoadAcc_1))
                    {
                        if (!sameSpanData.IsSnowDriftsAcc1)
                        {
                            BuildLoadOnLines(ldFactory, individualLoad, -sameSpanData.SnowLoadAc * sameSpanData.LoadWidth, geoMembers);
                        }
                        else
                        {
                            // With drifts, the load runs from the drift value at X = 0 to
                            // SnowLoadAc from the drift length onward; LoadWidth is passed as the
                            // multiplier applied to both ordinates.
                            var skewData = sameSpanData.SnowDriftsAcc1;
                            var leftRLoad = sameSpanData.SnowLoadAc;
                            var rightLoad = sameSpanData.LoadWidth;
                            CreateTrapzezoidalMemberLoad(ldFactory, geoMembers, individualLoad, skewData, leftRLoad, rightLoad);
                        }
                    }

                    // The second accidental case is created only when its flag is set, so
                    // otherwise its type is absent from the map.
                    if (sameSpanData.IsSnowLoadAcc_2&& IsStdSnowLoad(sameSpanData.CountryCode))
                    {
                        individualLoad = ldFactory.CreateLoadCase();
                        individualLoad.LoadType = LoadCaseType.Variable;
                        individualLoad.Type = LoadCaseSubType.VariableStatic;
                        individualLoad.Variable = VariableType.Climatic;
                        individualLoad.LoadGroup = loadGroups["KlimatickeZatizeni"];
                        individualLoad.SetName(SR.SnowLoadAcc2);
                        loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.SAd2);
                        if (!sameSpanData.IsSnowDriftsAcc2)
                        {
                            // Without drifts the second accidental case is a uniform load of
                            // SnowLoadAcc_2 times the load width on every member.
                            BuildLoadOnLines(ldFactory, individualLoad, -sameSpanData.SnowLoadAcc_2 * sameSpanData.LoadWidth, geoMembers);
                        }
                        else
                        {
                            var skewData = sameSpanData.SnowDriftsAcc2;
                            var leftRLoad = sameSpanData.SnowLoadAcc_2;
                            var rightLoad = sameSpanData.LoadWidth;
                            CreateTrapzezoidalMemberLoad(ldFactory, geoMembers, individualLoad, skewData, leftRLoad, rightLoad);
                        }
                    }
                }

                // This and the following six wind cases get an id and a map entry but no line load
                // in this method; the point-force step below may attach loads to them through the
                // map.
                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Wind;
                individualLoad.LoadGroup = loadGroups["VetruZatizeni"];
                individualLoad.SetName(SR.WindPressurePositive);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.PWP);

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Wind;
                individualLoad.LoadGroup = loadGroups["VetruZatizeni"];
                individualLoad.SetName(SR.WindUpliftNegative);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.WindPressureSuctionNegative);

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Wind;
                individualLoad.LoadGroup = loadGroups["VetruZatizeni"];
                individualLoad.SetName(SR.WindPressureRight);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.WindPressureRight);

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Wind;
                individualLoad.LoadGroup = loadGroups["VetruZatizeni"];
                individualLoad.SetName(SR.WindPressureLeft);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.WindPressureLeft);

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Wind;
                individualLoad.LoadGroup = loadGroups["VetruZatizeni"];
                individualLoad.SetName(SR.WindUpliftPositive);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.PWU);

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Wind;
                individualLoad.LoadGroup = loadGroups["VetruZatizeni"];
                individualLoad.SetName(SR.WindUpliftRight);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.WindUpliftRight);

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Wind;
                individualLoad.LoadGroup = loadGroups["VetruZatizeni"];
                individualLoad.SetName(SR.WindUpliftLeft);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.WindUpliftLeft);

                individualLoad = ldFactory.CreateLoadCase();
                individualLoad.LoadType = LoadCaseType.Variable;
                individualLoad.Type = LoadCaseSubType.VariableStatic;
                individualLoad.Variable = VariableType.Wind;
                individualLoad.LoadGroup = loadGroups["VetruZatizeni"];
                individualLoad.SetName(SR.CntFlangeInUpliftNegative);
                loadCaseSM_ToTypeLoadCaseMap.Add(individualLoad.Id, TypeOfLoadCase.CntFlangeInUpliftNegative);

                // Same altitude test as for the snow case type. The result is passed to
                // GetTypeOfLoadCase when each point force's load case type is resolved.
                var isNormalSnowLoad = true;

                if (sameSpanData.SnowData != null && sameSpanData.SnowData.Altitude >= 1000)
                {
                    isNormalSnowLoad = false;
                }

                // Each load force can carry two values: Value goes to the case resolved from
                // TypeOfLoadCase01 and Value2 to the case resolved from TypeOfLoadCase02. Each
                // value is signed +1 for PWU and −1 for any other type.
                if (sameSpanData.IsLoadForces)
                {
                    BuildPointsLoadsOnLine(ldFactory, loadCases, geoMembers, sameSpanData.LoadForces, loadCaseSM_ToTypeLoadCaseMap, d => d.Value, lf => lf.TypeOfLoadCase01.GetTypeOfLoadCase(isNormalSnowLoad, sameSpanData.CountryCode, null), lf => GetPosTypeOfLoadCase(lf));

                    BuildPointsLoadsOnLine(ldFactory, loadCases, geoMembers, sameSpanData.LoadForces, loadCaseSM_ToTypeLoadCaseMap, d => d.Value2, lf => lf.TypeOfLoadCase02.GetTypeOfLoadCase(isNormalSnowLoad, sameSpanData.CountryCode, null), lf => GetNegTypeOfLoadCase(lf));
                }
            }
            finally
            {
                structModel.ContainerStorage.EndTransaction();
            }
            // JSON is written only after the transaction closes and only when no step threw. The
            // returned spans are rebuilt with isY2 set, so sleeved and heb spans carry half the
            // profile overlap at their ends instead of the zeros used for layout.
            structModel.WriteJson();
            return (input, GetVariableSpans(sameSpanData, true), stiffnessTables);
        }


        /// <summary>
        /// Sign for a force's first value, taken from TypeOfLoadCase01.
        /// </summary>
        double GetPosTypeOfLoadCase(Pelvilor.DataModel.Purlins.LoadForce x)
        {
            return GetNegTypeOfLoadCase(x.TypeOfLoadCase01);
        }

        /// <summary>
        /// Sign for a force's second value, taken from TypeOfLoadCase02.
        /// </summary>
        double GetNegTypeOfLoadCase(Pelvilor.DataModel.Purlins.LoadForce x)
        {
            return GetNegTypeOfLoadCase(x.TypeOfLoadCase02);
        }

        
        /// <summary>
        /// Only PWU yields +1 (acting against gravity, like the uplift line loads); every other
        /// type yields −1.
        /// </summary>
        double GetNegTypeOfLoadCase(TypeOfUILoadCase typeOfUILoadCase)
        {
            switch (typeOfUILoadCase)
            {
                case TypeOfUILoadCase.PWU:
                    return 1;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Builds a two-level line load over the whole purlin: −skewData.Value × rightLoad at X =
        /// 0, and −leftRLoad × rightLoad at the drift length and at the total length. Callers pass
        /// the load width as rightLoad. For example, drift value 1.2, snow 0.8 and width 1.5 give
        /// −1.8 at 0 and −1.2 from the drift length to the end.
        /// </summary>
        private static void CreateTrapzezoidalMemberLoad(ILoadingItemFactory ldFactory, IPolyLine3D[] geoMembers, ILoadCase loadCase, SnowDrifts skewData, double leftRLoad, double rightLoad)
        {
            var lenAndMemLoads = GetMemberLoads(geoMembers);
            var singleMembersLoads = lenAndMemLoads.singleMembersLoads;

            singleMembersLoads.AddLoad(0, -skewData.Value * rightLoad);
            singleMembersLoads.AddLoad(skewData.Length, -leftRLoad * rightLoad);
            singleMembersLoads.AddLoad(lenAndMemLoads.len, -leftRLoad * rightLoad);

            singleMembersLoads.ConsolidateMemberLoadsContinuaousAndInstances();

            AddDistributedLineloadsForPositions(ldFactory, loadCase, singleMembersLoads);
        }

        /// <summary>
        /// Turns wind zones into line-load ordinates along the purlin, scaled by loadWidth and
        /// signed by affectDirection. No load is added when the list is null or empty or
        /// totalWindZonesCount is 0. Only the first min(windZones.Count, totalWindZonesCount) zones
        /// are used, and the last used zone's length is ignored because its value runs to the
        /// purlin end.
        /// </summary>
        private static void CreateMemberLoads(ILoadingItemFactory ldFactory, IPolyLine3D[] geoMembers, ILoadCase loadCase, List<WindZone> windZones, int totalWindZonesCount, double loadWidth, int affectDirection)
        {
            if (windZones is null || !windZones.Any() || totalWindZonesCount == 0)
            {
                return;
            }

            var lenAndMemLoads = GetMemberLoads(geoMembers);
            var singleMembersLoads = lenAndMemLoads.singleMembersLoads;

            var windZone = windZones[0];

            singleMembersLoads.AddLoad(0, windZone.Value * loadWidth * affectDirection);
            // With more than one usable zone, each boundary gets two ordinates 0.0001 apart,
            // giving a step. With values 0.5, 0.8 and 1.0, lengths 2 and 3, three zones, width 1
            // and direction −1, the ordinates are −0.5 at 0 and 1.9999, −0.8 at 2 and 4.9999, and
            // −1.0 at 5 and at the total length.
            if (Math.Min(windZones.Count - 1, totalWindZonesCount - 1) > 0)
            {
                singleMembersLoads.AddLoad(windZone.Length - 0.0001, windZone.Value * loadWidth * affectDirection);
                var lastLength = windZone.Length;
                // The loop places only the middle zones; the zone at index min(Count − 1, total −
                // 1) is placed after it and carried to the end.
                for (int i = 1; i < windZones.Count && i < totalWindZonesCount - 1; i++)
                {
                    windZone = windZones[i];
                    singleMembersLoads.AddLoad(lastLength, windZone.Value * loadWidth * affectDirection);
                    lastLength += windZone.Length;
                    singleMembersLoads.AddLoad(lastLength - 0.0001, windZone.Value * loadWidth * affectDirection);
                }
                windZone = windZones[Math.Min(windZones.Count - 1, totalWindZonesCount - 1)];
                singleMembersLoads.AddLoad(lastLength, windZone.Value * loadWidth * affectDirection);
            }
            // With a single usable zone, this ordinate and the one at 0 make a uniform load.
            singleMembersLoads.AddLoad(lenAndMemLoads.len, windZone.Value * loadWidth * affectDirection);

            
            singleMembersLoads.ConsolidateMemberLoadsContinuaousAndInstances();

            AddDistributedLineloadsForPositions(ldFactory, loadCase, singleMembersLoads);
        }

        
        

        /// <summary>
        /// Keys each member's merge entry by the X where it starts along the chain and returns the
        /// summed length as the position of the last ordinate. Member lengths 6 and 6 give keys 0
        /// and 6 and a length of 12. A zero-length member would repeat a key, which SortedList.Add
        /// rejects.
        /// </summary>
        private static (double len, SortedList<double, MemberLoadMerge> singleMembersLoads) GetMemberLoads(IPolyLine3D[] geoMembers)
        {
            var singleMembersLoads = new SortedList<double, MemberLoadMerge>(NumericComparer.Instance);
            var len = 0.0;

            foreach (var member in geoMembers)
            {
                var memLength = member.GetLength();
                var multiLoad = new MemberLoadMerge();
                multiLoad.SetGeo(member);
                multiLoad.SetLength(memLength);
                multiLoad.SetIsPartOfMultiLoad(true);
                singleMembersLoads.Add(len, multiLoad);
                len += memLength;
            }

            return (len, singleMembersLoads);
        }



        
        /// <summary>
        /// Countries for which the accidental snow cases are built.
        /// </summary>
        static bool IsStdSnowLoad(CountryCode countryCode)
        {
            return countryCode == CountryCode.DE || countryCode == CountryCode.SK || countryCode == CountryCode.FR || countryCode == CountryCode.At;
        }

        #endregion

        #region Helper for hinge stiffnes

        /// <summary>
        /// Computes a flexible RY stiffness for joint varSpanIdx from the two profiles meeting
        /// there and records it in stiffnessTable. Sleeved joints 1 and 3 use ExtendedData entries
        /// 0 and 1, and later joints entry 2, each profile paired with itself. Heb joints use 0/1
        /// at joints 1 and 7, 1/2 at joints 2 and 6, and 2/2 at joints 3 to 5. ExtendedData must
        /// therefore hold at least three entries.
        /// </summary>
        private static void CreateHingeElementZSpUsingConStiffnessPosFlexion(SameSpanData sameSpanData, List<ConnectionStiffness> stiffnessTable, ProfilesZ profileZ, int varSpanIdx, IHingeElement1D hingeTypeCorrect)
        {
            string fstProfile = String.Empty;
            string sndProfile = String.Empty;
            if (sameSpanData.System==TalvedexSystem.Sleeved)
            {
                switch (varSpanIdx)
                {
                    case 1:
                        fstProfile = sameSpanData.ExtendedData[0].Profile;
                        sndProfile = sameSpanData.ExtendedData[0].Profile;
                        break;
                    case 3:
                        fstProfile = sameSpanData.ExtendedData[1].Profile;
                        sndProfile = sameSpanData.ExtendedData[1].Profile;
                        break;
                    default:
                        fstProfile = sameSpanData.ExtendedData[2].Profile;
                        sndProfile = sameSpanData.ExtendedData[2].Profile;
                        break;
                }
            }

            // hasSleeved is true only for heb joints 2 to 6; it stays false for the sleeved system
            // and for heb joints 1 and 7.
            var hasSleeved = false;
            if (sameSpanData.System == TalvedexSystem.Heb)
            {
                fstProfile = sameSpanData.ExtendedData[0].Profile;
                sndProfile = sameSpanData.ExtendedData[1].Profile;
                if ((varSpanIdx > 1) && (varSpanIdx < 7)) hasSleeved = true;
                if (varSpanIdx == 7)
                {
                    fstProfile = sameSpanData.ExtendedData[0].Profile;
                    sndProfile = sameSpanData.ExtendedData[1].Profile;
                }
                if ((varSpanIdx == 2) || (varSpanIdx == 6))
                {
                    fstProfile = sameSpanData.ExtendedData[1].Profile;
                    sndProfile = sameSpanData.ExtendedData[2].Profile;
                }
                if ((varSpanIdx == 5) || (varSpanIdx == 4) || (varSpanIdx == 3))
                {
                    fstProfile = sameSpanData.ExtendedData[2].Profile;
                    sndProfile = sameSpanData.ExtendedData[2].Profile;
                }

            }

            // The calculator depends on the system, and ComputeFactors returns a pair: the first
            // item is stored as c and the second as the rotational stiffness given to the hinge.
            ConnectionStiffness globalConnectionStiffness = null;
            var calc = new ProfileCalculator(sameSpanData.System);
            var stiffness=calc.ComputeFactors(profileZ[fstProfile], profileZ[sndProfile], hasSleeved);
            globalConnectionStiffness = new ConnectionStiffness()
            {
                c = stiffness.Item1,
                Stiffness= stiffness.Item2
            };
            // The first joint's entry is added twice, so the table holds one entry more than the
            // number of flexible joints: eight for heb's seven joints and five for sleeved's four.
            if (varSpanIdx == 1) //only for first hinge
            {
                stiffnessTable.Add(globalConnectionStiffness);
            }
            stiffnessTable.Add(globalConnectionStiffness);

            // The hinge becomes flexible in RY with the computed initial stiffness, replacing the
            // free or default setting.
            hingeTypeCorrect.HingeTypeRY = CI.StructModel.Structure.HingeTypeInDirrection.Flexible;
            hingeTypeCorrect.InitialStiffnessRY = globalConnectionStiffness.Stiffness;
        }

        #endregion

        #region Helper for combinations
        /// <summary>
        /// Creates varible spans collection based on <paramref name="sameSpanData"/>.
        /// </summary>
        /// <param name="sameSpanData">Parameters of model.</param>
        /// <param name="isY2"></param>
        /// <returns>Collection of <see cref="VariableSpan"/></returns>
        static IList<VariableSpan> GetVariableSpans(SameSpanData sameSpanData, bool isY2 = false)
        {
            // Each system's builder yields eight spans of BayLength. Sleeved and heb overlaps are
            // half the profile overlap from SameSpanDataExtensions when isY2 is set and zero
            // otherwise, while butt spans never overlap. Any other system throws
            // NotSupportedException.
            switch (sameSpanData.System)
            {
                case TalvedexSystem.Butt:
                    return GetVariableSpansZ(sameSpanData);
                case TalvedexSystem.Sleeved:
                    var overlapZSp = isY2 ? SameSpanDataExtensions.GetSleevedOverlap(sameSpanData.ExtendedData[0].Profile.GetProfileChars(sameSpanData.CountryCode)) / 2 : 0;
                    return GetVariableSpansZLSP(sameSpanData, overlapZSp);
                case TalvedexSystem.Heb:
                    // Heb passes the heb overlap for the outer joints and the sleeved overlap for
                    // the inner joints; both are taken from the first ExtendedData profile.
                    var overlapZL = isY2 ? SameSpanDataExtensions.GetHebOverlap(sameSpanData.ExtendedData[0].Profile.GetProfileChars(sameSpanData.CountryCode)) / 2 : 0;
                    var overlapZLSleeved = isY2 ? SameSpanDataExtensions.GetSleevedOverlap(sameSpanData.ExtendedData[0].Profile.GetProfileChars(sameSpanData.CountryCode)) / 2 : 0;
                    return GetVariableSpansZL(sameSpanData, overlapZL, overlapZLSleeved);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Creates varible spans collection based on <paramref name="sameSpanData" /> for Z system.
        /// </summary>
        /// <param name="sameSpanData">Parameters of model.</param>
        /// <returns>Collection of <see cref="VariableSpan" /></returns>
        static IList<VariableSpan> GetVariableSpansZ(SameSpanData sameSpanData)
        {
            // Butt layout: span 0 uses profile 0, span 1 profile 1, and spans 2 to 7 profile 2,
            // all without overlaps. Span 1 takes its strut count from entry 0.
            var arrInt = new List<VariableSpan>(8)
                {
                    new VariableSpan() { Index = 0, Length = sameSpanData.BayLength, Profile=sameSpanData.ExtendedData[0].Profile, Struts = sameSpanData.ExtendedData[0].StrutsCount,OverlapBeg = 0, OverlapEnd = 0},
                    new VariableSpan() { Index = 1, Length = sameSpanData.BayLength, Profile=sameSpanData.ExtendedData[1].Profile, Struts = sameSpanData.ExtendedData[0].StrutsCount,OverlapBeg = 0, OverlapEnd = 0 },
                };

            arrInt.AddRange(Enumerable.Range(2, 6).Select(i =>
            new VariableSpan()
            {
                Index = i,
                Length = sameSpanData.BayLength,
                Profile = sameSpanData.ExtendedData[2].Profile,
                Struts = sameSpanData.ExtendedData[2].StrutsCount,
                OverlapBeg = 0,
                OverlapEnd = 0
            }
            ));


            // Returned as an array, so the IList is fixed size and Add on it throws.
            return arrInt.ToArray();
        }

        /// <summary>
        /// Creates varible spans collection based on <paramref name="sameSpanData" /> for ZLSP system.
        /// </summary>
        /// <param name="sameSpanData">Parameters of model.</param>
        /// <param name="overlapZLSP">Overlap data.</param>
        /// <returns>Collection of <see cref="VariableSpan" />.</returns>
        static IList<VariableSpan> GetVariableSpansZLSP(SameSpanData sameSpanData, double overlapZLSP)
        {
            // Sleeved layout: spans 0–1 use profile 0, spans 2–3 profile 1, and spans 4–7 profile
            // 2, with the same overlap at both ends of every span, including the outer ends. Spans
            // 2 and 3 take their strut count from entry 0.
            var arrInt = new List<VariableSpan>(8)
            {
                new VariableSpan()
                {
                    Index = 0,
                    Length = sameSpanData.BayLength,
                    Profile  = sameSpanData.ExtendedData[0].Profile,
                    Struts = sameSpanData.ExtendedData[0].StrutsCount,
                    OverlapBeg = overlapZLSP,
                    OverlapEnd = overlapZLSP
                },
                new VariableSpan()
                {
                    Index = 1,
                    Length = sameSpanData.BayLength,
                    Profile = sameSpanData.ExtendedData[0].Profile,
                    Struts = sameSpanData.ExtendedData[0].StrutsCount,
                    OverlapBeg = overlapZLSP,
                    OverlapEnd = overlapZLSP
                },
                new VariableSpan()
                {
                    Index = 2,
                    Length = sameSpanData.BayLength,
                    Profile=sameSpanData.ExtendedData[1].Profile,
                    Struts = sameSpanData.ExtendedData[0].StrutsCount,
                    OverlapBeg = overlapZLSP,
                    OverlapEnd = overlapZLSP
                },
                new VariableSpan()
                {
                    Index = 3,
                    Length = sameSpanData.BayLength,
                    Profile = sameSpanData.ExtendedData[1].Profile,
                    Struts = sameSpanData.ExtendedData[0].StrutsCount,
                    OverlapBeg = overlapZLSP,
                    OverlapEnd = overlapZLSP
                },
            };
            arrInt.AddRange(Enumerable.Range(4, 4).Select(i => new VariableSpan()
            {
                Index = i,
                Length = sameSpanData.BayLength,
                Profile = sameSpanData.ExtendedData[2].Profile,
                Struts = sameSpanData.ExtendedData[2].StrutsCount,
                OverlapBeg = overlapZLSP,
                OverlapEnd = overlapZLSP,
            }));

            return arrInt.ToArray();
        }

        /// <summary>
        /// Creates varible spans collection based on <paramref name="sameSpanData"/> for ZL system.
        /// </summary>
        /// <param name="sameSpanData">Parameters of model.</param>
        /// <param name="overlapZL">Overlap ZL data.</param>
        /// <param name="overlapZLSleeved">Overlap ZLSleeved data.</param>
        /// <returns>Collection of <see cref="VariableSpan"/>.</returns>
        static IList<VariableSpan> GetVariableSpansZL(SameSpanData sameSpanData, double overlapZL, double overlapZLSleeved)
        {
            // Uses the heb overlap on both sides of the first and last joints and the sleeved
            // overlap at every inner joint.
            return GetVariableSpansZL(sameSpanData, overlapZL, overlapZL, overlapZLSleeved);
        }

        /// <summary>
        /// Creates varible spans collection based on <paramref name="sameSpanData" /> for ZL system.
        /// </summary>
        /// <param name="sameSpanData">Parameters of model.</param>
        /// <param name="overlapBegEnd">Overlap data for begin and end.</param>
        /// <param name="overlapSecondBeg">Overlap data for begin of the second span.</param>
        /// <param name="overlap">Overlap data.</param>
        /// <returns>Collection of <see cref="VariableSpan" />.</returns>
        static IList<VariableSpan> GetVariableSpansZL(
            SameSpanData sameSpanData,
            double overlapBegEnd,
            double overlapSecondBeg,
            double overlap)
        {
            // The heb layout is symmetric, with profiles 0, 1, 2, 2, 2, 2, 1, 0. Span 0 is a
            // reinforced span whose reinforcement ends at one third of its length and has no start
            // overlap; span 7 has no end overlap.
            var arrInt = new List<VariableSpan>(8)
            {
                new VariableSpanReinforced()
                {
                    Index = 0,
                    Length = sameSpanData.BayLength,
                    Profile = sameSpanData.ExtendedData[0].Profile,
                    Struts = sameSpanData.ExtendedData[0].StrutsCount,
                    OverlapEnd = overlapBegEnd,
                    Reinforcement = default,
                    ReinforcementEndPosition = PartialReinforcementEndPosition
                },
            };
            arrInt.Add(new VariableSpan()
            {
                Index = 1,
                Length = sameSpanData.BayLength,
                Profile = sameSpanData.ExtendedData[1].Profile,
                Struts = sameSpanData.ExtendedData[1].StrutsCount,
                OverlapBeg = overlapSecondBeg,
                OverlapEnd = overlap
            });
            arrInt.AddRange(Enumerable.Range(2, 4).Select(i => new VariableSpan()
            {
                Index = i,
                Length = sameSpanData.BayLength,
                Profile = sameSpanData.ExtendedData[2].Profile,
                Struts = sameSpanData.ExtendedData[2].StrutsCount,
                OverlapBeg = overlap,
                OverlapEnd = overlap
            }));

            arrInt.Add(new VariableSpan()
            {
                Index = 6,
                Length = sameSpanData.BayLength,
                Profile = sameSpanData.ExtendedData[1].Profile,
                Struts = sameSpanData.ExtendedData[1].StrutsCount,
                OverlapBeg = overlap,
                OverlapEnd = overlapBegEnd,
            });

            arrInt.Add(new VariableSpan()
            {
                Index = 7,
                Length = sameSpanData.BayLength,
                Profile = sameSpanData.ExtendedData[0].Profile,
                Struts = sameSpanData.ExtendedData[0].StrutsCount,
                OverlapBeg = overlapBegEnd,
            });

            return arrInt.ToArray();
        }
        #endregion

        /// <summary>
        /// Checks whether the combination contains a snow or wind preload case that is critical.
        /// </summary>
        /// <param name="comItems">Evaluated combination.</param>
        /// <returns>True if such a load case is present.</returns>
        internal static bool HasCriticalLoadCase(CombinationCritical comItems)
        {
            // True when any load case of the combination has the snow types SN1 or SN2 or the wind
            // preload types WPr or WUr; accidental snow and the other wind cases do not count.
            if (comItems.LoadCase.Any(x => x.TypeOfLoadCase == TypeOfLoadCase.SN1) || 
                comItems.LoadCase.Any(x => x.TypeOfLoadCase == TypeOfLoadCase.SN2) || 
                comItems.LoadCase.Any(x => x.TypeOfLoadCase == TypeOfLoadCase.WPr) || 
                comItems.LoadCase.Any(x => x.TypeOfLoadCase == TypeOfLoadCase.WUr))
            {
                return true;
            }

            return false;
        }

    }
}
