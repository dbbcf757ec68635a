/*
 * Builds a one-dimensional analysis model of a continuous purlin line with bays of unequal length,
 * then fills it with load cases. Build walks the bays in order and turns each one into a member
 * made of one or more elements. The cross-sections of those elements depend on overlaps and end
 * reinforcement, and a support is placed at every bay end. It then creates the permanent, imposed,
 * snow, wind, accidental-snow and point-load cases, and records each case's id against a
 * TypeOfLoadCase in the caller's map. Drift and wind-zone loads become position-keyed lists or
 * linear ramps through the private helpers, which all work on the member polylines gathered from
 * the model container.
 */
using CI;
using CI.Geometry3D;
using GALVENO.Services.Common;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.CalcController.Common;
using Pelvilor.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Extends StructuralModelBuilder with the geometry and loading for purlin lines of unequal
    /// bays. The private SnowAccumulationData carrier and the static load helpers are reached only
    /// from the Build overload that takes the load-case map.
    /// </summary>
    public class VariableSpanStructuralModelBuilder : StructuralModelBuilder
    {
        public override IServiceInputParam Build(object model, string projectWorkingPath, out IDictionary<IElement1D, ICrossSection> effectiveStiffnesses)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds the model for a VariableSpanData and returns the service input that holds it.
        /// effectiveStiffnesses stays null unless full stiffnesses are requested; in that case it
        /// maps each element to a second cross-section built with the flag set to true. Every load
        /// case created here has its id added to loadCaseSM_ToTypeLoadCaseMap together with its
        /// TypeOfLoadCase.
        /// </summary>
        public IServiceInputParam Build(object model, string projectWorkingPath, out IDictionary<IElement1D, ICrossSection> effectiveStiffnesses, ref IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            // Any model that is not a VariableSpanData, including null, ends here with an
            // exception.
            if (!(model is VariableSpanData data))
                throw new ArgumentNullException(Messages.NamUser_ZadanOtvor_ArgumentException);

            // All factories below come from the structural model inside this one service input, so
            // every point, element, support and load is created in that same model.
            var serviceInput = ServicesHelper.GetServiceInputParam(projectWorkingPath);
            var structuralModel = serviceInput.StructuralModel;
            var geomFactory = structuralModel.GeomItemFactory;
            var itemFactory1D = structuralModel.StructureItemFactory;
            var loadFactory = structuralModel.LoadingFactory;

            // Steel strengths are read from the Z-profile set of the project's country, and the
            // single material built from them is passed to every cross-section request.
            DataTools.ReadYieldAndModulus(ProfilesZ.GetInstance(data.CountryCode), out var yieldStrength, out var ultimateStrength);
            var steelMaterial = structuralModel.MaterialFactory.CreateMatSteel(yieldStrength, ultimateStrength);

            effectiveStiffnesses = null;
            // defaultStiffness is passed to each GetOrAddCrossSection call made for an element.
            // When it is false, a second call with true is made for the same element and stored in
            // effectiveStiffnesses. The capacity of 3 × bays matches the three elements that a bay
            // can produce at most in the overlap model.
            var defaultStiffness = true;

            if (data.StiffForDefl == StiffnessesType.Full)
            {
                effectiveStiffnesses = new Dictionary<IElement1D, ICrossSection>(3 * data.NumberOfBays);
                defaultStiffness = false;
            }

            // This one storage dictionary is handed to every GetOrAddCrossSection call in this
            // build.
            var crossSectionsStorage = new Dictionary<string, ICrossSection>();

            // The line starts at the origin and runs along global X. The first support sits here,
            // and the support after bay i is named i + 2.
            var point0 = geomFactory.CreatePoint(0, 0, 0);

            var pointSupport0 = itemFactory1D.CreatePointSupportNode();
            pointSupport0.Name = Messages.Controler_VariableSpanModelBuilder_Bod;
            pointSupport0.GeoPoint = point0;
            SetAsFirstSupport(pointSupport0);

            var pointStart = point0;
            double x = 0;

            var lMemberData = data.GetActualBays();

            var itemsCount = lMemberData.Count;
            // variableSpans is read with the same index as the bays, so GetOverlaps is expected to
            // return one entry per bay. Only its OverlapBeg and OverlapEnd are read, and only in
            // the overlap model.
            IList<VariableSpan> variableSpans = lMemberData.GetOverlaps(data.OverlapsType);

            IPoint3D pointEnd;
            ISegment3D segment;
            IElement1D diagonal;

            // x holds the start coordinate of the current bay. pointStart holds the end of the
            // last element placed, which equals x when each bay begins, so the elements of a bay
            // chain on from the previous bay without gaps.
            for (int i = 0; i < itemsCount; i++)
            {
                VariableSpan v = lMemberData[i];
                VariableSpan vOverlap = variableSpans[i];
                var diagonalList = new List<IElement1D>(3);

                // The simple model gives each bay a single element over its full length with one
                // constant section. Reinforcement is used only on the first bay when it is a
                // VariableSpanFirst and on the last bay when it is a VariableSpanLast. With a
                // single bay, the first-bay test is checked first and wins.
                if (data.SimpleAnalysisModel)
                {
                    pointEnd = geomFactory.CreatePoint(pointStart.X + v.Length, 0, 0);
                    segment = geomFactory.CreateLineSegment(pointStart, pointEnd);
                    diagonal = itemFactory1D.CreateElement1D();
                    diagonal.LineSegment = segment;

                    if (i == 0 && v is VariableSpanFirst vF1 && vF1.Reinforcement != null)
                    {
                        diagonal.CrossSectionBegin = diagonal.CrossSectionEnd = GetOrAddCrossSection(v.Profile, vF1.Reinforcement, crossSectionsStorage, steelMaterial, defaultStiffness, data.CountryCode);
                        if (!defaultStiffness) effectiveStiffnesses.Add(diagonal, GetOrAddCrossSection(v.Profile, vF1.Reinforcement, crossSectionsStorage, steelMaterial, true, data.CountryCode));
                    }
                    else if (i == itemsCount - 1 && v is VariableSpanLast vL && vL.Reinforcement != null)
                    {
                        diagonal.CrossSectionBegin = diagonal.CrossSectionEnd = GetOrAddCrossSection(v.Profile, vL.Reinforcement, crossSectionsStorage, steelMaterial, defaultStiffness, data.CountryCode);
                        if (!defaultStiffness) effectiveStiffnesses.Add(diagonal, GetOrAddCrossSection(v.Profile, vL.Reinforcement, crossSectionsStorage, steelMaterial, true, data.CountryCode));
                    }
                    else
                    {
                        diagonal.CrossSectionBegin = diagonal.CrossSectionEnd = GetOrAddCrossSection(v.Profile, crossSectionsStorage, steelMaterial, defaultStiffness, data.CountryCode);
                        if (!defaultStiffness) effectiveStiffnesses.Add(diagonal, GetOrAddCrossSection(v.Profile, crossSectionsStorage, steelMaterial, true, data.CountryCode));
                    }

                    diagonalList.Add(diagonal);
                    pointStart = pointEnd;
                }
                else
                {
                    // In the overlap model a bay splits into up to three elements: a leading one
                    // over the overlap with the previous bay, a plain middle one, and a trailing
                    // overlap or reinforced end. Overlaps within 0.009 of zero count as none.
                    double overlapEND = vOverlap.OverlapEnd.IsZero(0.009) ? 0 : vOverlap.OverlapEnd;

                    // On a reinforced last bay, overlapEND is redefined as the length left after
                    // the start overlap and a 0.1 gap, so the trailing element becomes the
                    // reinforced zone. Example: length 6 and OverlapBeg 0.9 give overlapEND 5.0,
                    // so the middle element ends at x + 1.0 and the reinforced element runs from x
                    // + 1.0 to x + 6.
                    if (i == itemsCount - 1 && (v as VariableSpanLast).Reinforcement != null)
                    {
                        overlapEND = v.Length - vOverlap.OverlapBeg - 0.1;
                    }

                    if (i == 0)
                    {
                        var vF1 = v as VariableSpanFirst;
                        // A reinforced first bay opens with a reinforced element that stops 0.1
                        // short of the trailing overlap, which leaves a short plain element in
                        // between. Example: length 6 and overlapEND 0.9 give 0 to 5.0 reinforced,
                        // 5.0 to 5.1 plain and 5.1 to 6 overlap. Without reinforcement the first
                        // bay has no leading element.
                        if (vF1.Reinforcement != null)
                        {
                            //1
                            pointEnd = geomFactory.CreatePoint(x + v.Length - overlapEND - 0.1, 0, 0);
                            segment = geomFactory.CreateLineSegment(pointStart, pointEnd);
                            diagonal = itemFactory1D.CreateElement1D();
                            diagonal.LineSegment = segment;
                            diagonalList.Add(diagonal);
                            pointStart = pointEnd;

                            diagonal.CrossSectionBegin = diagonal.CrossSectionEnd = GetOrAddCrossSection(v.Profile, vF1.Reinforcement, crossSectionsStorage, steelMaterial, defaultStiffness, data.CountryCode);
                            if (!defaultStiffness) effectiveStiffnesses.Add(diagonal, GetOrAddCrossSection(v.Profile, vF1.Reinforcement, crossSectionsStorage, steelMaterial, true, data.CountryCode));
                        }
                    }
                    else if (!vOverlap.OverlapBeg.IsZero(0.009))
                    {
                        //2
                        pointEnd = geomFactory.CreatePoint(x + vOverlap.OverlapBeg, 0, 0);
                        segment = geomFactory.CreateLineSegment(pointStart, pointEnd);
                        diagonal = itemFactory1D.CreateElement1D();
                        diagonal.LineSegment = segment;
                        diagonalList.Add(diagonal);
                        pointStart = pointEnd;

                        // The leading element covers the overlap that starts this bay, so its
                        // section combines the previous profile and the current one. With bays of
                        // 6 and 5 and OverlapBeg 0.9 on the second bay, it runs from 6 to 6.9. The
                        // first bay never enters this branch, so lMemberData[i - 1] is always in
                        // range.
                        diagonal.CrossSectionBegin = diagonal.CrossSectionEnd = GetOrAddCrossSection(lMemberData[i - 1].Profile, v.Profile, crossSectionsStorage, steelMaterial, defaultStiffness, data.CountryCode);
                        if (!defaultStiffness) effectiveStiffnesses.Add(diagonal, GetOrAddCrossSection(lMemberData[i - 1].Profile, v.Profile, crossSectionsStorage, steelMaterial, true, data.CountryCode));
                    }

                    //3
                    pointEnd = geomFactory.CreatePoint(x + v.Length - overlapEND, 0, 0);
                    // The middle element ends where the trailing overlap begins, or at the bay end
                    // when overlapEND is zero. It always uses the bay's own profile without
                    // reinforcement.
                    segment = geomFactory.CreateLineSegment(pointStart, pointEnd);
                    diagonal = itemFactory1D.CreateElement1D();
                    diagonal.LineSegment = segment;
                    diagonalList.Add(diagonal);
                    pointStart = pointEnd;

                    diagonal.CrossSectionBegin = diagonal.CrossSectionEnd = GetOrAddCrossSection(v.Profile, crossSectionsStorage, steelMaterial, defaultStiffness, data.CountryCode);
                    if (!defaultStiffness) effectiveStiffnesses.Add(diagonal, GetOrAddCrossSection(v.Profile, crossSectionsStorage, steelMaterial, true, data.CountryCode));

                    // A non-zero overlapEND adds the trailing element up to the bay end. Either
                    // way pointEnd finishes at x + length, which is where the support below is
                    // placed.
                    if (overlapEND != 0)
                    {
                        pointEnd = geomFactory.CreatePoint(x + v.Length, 0, 0);
                        segment = geomFactory.CreateLineSegment(pointStart, pointEnd);
                        diagonal = itemFactory1D.CreateElement1D();
                        diagonal.LineSegment = segment;

                        ICrossSection conicRs;
                        // On the last bay there is no next bay, so the trailing element takes the
                        // reinforced section when there is one and the plain profile otherwise. On
                        // other bays it pairs this profile with the next bay's profile, matching
                        // the leading element of bay i + 1.
                        if (i == itemsCount - 1)
                        {
                            var vL = v as VariableSpanLast;

                            conicRs = vL.Reinforcement != null
                                ? GetOrAddCrossSection(v.Profile, vL.Reinforcement, crossSectionsStorage, steelMaterial, defaultStiffness, data.CountryCode)
                                : GetOrAddCrossSection(v.Profile, crossSectionsStorage, steelMaterial, defaultStiffness, data.CountryCode);

                            if (!defaultStiffness)
                                effectiveStiffnesses.Add(diagonal, vL.Reinforcement != null
                                    ? GetOrAddCrossSection(v.Profile, vL.Reinforcement, crossSectionsStorage, steelMaterial, true, data.CountryCode)
                                    : GetOrAddCrossSection(v.Profile, crossSectionsStorage, steelMaterial, true, data.CountryCode));
                        }
                        else
                        {
                            conicRs = GetOrAddCrossSection(v.Profile, lMemberData[i + 1].Profile, crossSectionsStorage, steelMaterial, defaultStiffness, data.CountryCode);

                            if (!defaultStiffness)
                                effectiveStiffnesses.Add(diagonal, GetOrAddCrossSection(v.Profile, lMemberData[i + 1].Profile, crossSectionsStorage, steelMaterial, true, data.CountryCode));
                        }

                        diagonal.CrossSectionBegin = diagonal.CrossSectionEnd = conicRs;
                        diagonalList.Add(diagonal);
                        pointStart = pointEnd;
                    }
                }

                // Each bay becomes one member that owns its element list, and FullCorrection1D
                // runs once the elements are set. The support at the bay end is a movable hinge.
                // With bays of 6 and 5, supports stand at 0, 6 and 11, and the last two are named
                // 2 and 3.
                IMember1D member1D = itemFactory1D.CreateMember1D();
                member1D.Elements1D = diagonalList;
                member1D.FullCorrection1D(geomFactory);
                member1D.SetName(string.Concat(Messages.Pruvlak, i + 1));
                var pointSupport = itemFactory1D.CreatePointSupportNode();
                pointSupport.Name = (i + 2).ToString();
                pointSupport.GeoPoint = pointEnd;
                SetAsMovableHinge(pointSupport);

                // x advances by the full bay length however the bay was split, so the next bay's
                // overlap positions are measured from its own start.
                x += v.Length;
            }

            // Member geometries are gathered once and shared by every load builder below. Loads
            // indexed by bay put bay i on members1D[i], so they rely on the container listing the
            // members in the order they were created.
            var members = structuralModel.ContainerStorage.GetContainer<IMember1D>();
            var members1D = members.Select(m => m.Geometry).ToArray();

            // Load groups are looked up by their localized names. Area loads are multiplied by
            // LoadWidth to give line loads. Dead, imposed, snow and pressure values are negated,
            // while wind uplift keeps a positive sign.
            var loadCaseContainer = loadFactory.GetLoadGroups();
            // No line loads are added to the self-weight case here; only its id and the type SW
            // are recorded.
            var loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Permanent;
            loadCase.Type = LoadCaseSubType.SelfWeight;
            loadCase.Variable = VariableType.Other;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_PermanentLoad];
            loadCase.SetName(Messages.Purl_LC_SelfWeight);
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.SW);

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Permanent;
            loadCase.Type = LoadCaseSubType.Standard;
            loadCase.Variable = VariableType.Other;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_PermanentLoad];
            loadCase.SetName(Messages.DeadLoad);
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.DLr);

            BuildLoadOnLines(loadFactory, loadCase, -data.DeadLoad * data.LoadWidth, members1D);

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Permanent;
            loadCase.Type = LoadCaseSubType.Standard;
            loadCase.Variable = VariableType.Other;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_PermanentLoad];
            loadCase.SetName(Messages.Purl_LC_SelfWeightAndSupplementaryDeadLoad);
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.AL);
            // The AL case receives only the supplementary load times the load width; no
            // self-weight value is added to it here.
            BuildLoadOnLines(loadFactory, loadCase, -data.SupplementaryLoad * data.LoadWidth, members1D);

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Live;
            loadCase.LoadGroup = loadCaseContainer[Messages.NamedGroup_Imposed_LoadAndSnowDrifts];
            loadCase.SetName(Messages.Purl_LC_ImposedLoad);
            if (data.CountryCode == CountryCode.FI)
            {
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.ILh);
            }
            else
            {
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.ILh);
            }

            BuildLoadOnLines(loadFactory, loadCase, -data.ImposedLoad * data.LoadWidth, members1D);

            // Finland gets a second imposed case that uses ImposedLoad2 and the type ILe, under
            // the same name as the first imposed case.
            if (data.CountryCode == CountryCode.FI)
            {
                loadCase = loadFactory.CreateLoadCase();
                loadCase.LoadType = LoadCaseType.Variable;
                loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
                loadCase.Variable = VariableType.Live;
                loadCase.LoadGroup = loadCaseContainer[Messages.NamedGroup_Imposed_LoadAndSnowDrifts];
                loadCase.SetName(Messages.Purl_LC_ImposedLoad);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.ILe);
                BuildLoadOnLines(loadFactory, loadCase, -data.ImposedLoad2 * data.LoadWidth, members1D);
            }

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Snow;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Snow];
            loadCase.SetName(Messages.NamedGroup_Snow);
            // An altitude below 1000, or missing snow data, selects SN1; an altitude of 1000 or
            // more selects SN2. The same threshold sets isLowAltitudeSite further down.
            if (data.SnowData != null)
            {
                if (data.SnowData.Altitude < 1000)
                {
                    loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.SN1);
                }
                else
                {
                    loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.SN2);
                }
            }
            else
            {
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.SN1);
            }

            // When only a left drift is given and it is enabled, the whole snow case is built from
            // position-keyed values instead of a uniform load. The list first gets every member's
            // start position: bays of 6 and 5 give keys 0 and 6 and a total of 11. Then the drift
            // value at 0, the base snow at the drift length and the base snow at the total length
            // are added. UpdateDataLoad and AddDistributedLineloadsForPositions then turn the list
            // into this case's loads.
            if (data.SnowDriftsLeft != null && data.SnowDriftsRight == null)
            {
                if (data.IsSnowDriftsLeft)
                {
                    SortedList<double, MemberLoadMerge> dictionaryLenPointAppLoad = new SortedList<double, MemberLoadMerge>(new NegativeComparer<double>());

                    var variableSpancount = 0;
                    double posToStartLoad = 0;
                    foreach (var polyline in members1D)
                    {
                        double length = GeomOperation.GetLength(polyline);
                        dictionaryLenPointAppLoad.Add(posToStartLoad, new MemberLoadMerge { Polyline = polyline, Length = length, Start = true });
                        posToStartLoad += length;
                        variableSpancount++;
                    }

                    AddLoadAndPos(0, -data.SnowDriftsLeft.Value * data.LoadWidth, dictionaryLenPointAppLoad);
                    AddLoadAndPos(data.SnowDriftsLeft.Length, -data.SnowLoad * data.LoadWidth, dictionaryLenPointAppLoad);
                    AddLoadAndPos(posToStartLoad, -data.SnowLoad * data.LoadWidth, dictionaryLenPointAppLoad);
                    UpdateDataLoad(dictionaryLenPointAppLoad);
                    AddDistributedLineloadsForPositions(loadFactory, loadCase, dictionaryLenPointAppLoad);
                }
                else
                {
                    BuildLoadOnLines(loadFactory, loadCase, -data.SnowLoad * data.LoadWidth, members1D);
                }
            }
            else
            {
                // In all other cases the uniform snow is applied first. When drifts exist on both
                // sides, AddSnowAccumulationLoads adds only the excess of each drift over SnowLoad
                // on top of it.
                BuildLoadOnLines(loadFactory, loadCase, -data.SnowLoad * data.LoadWidth, members1D);

                if (data.SnowDriftsLeft != null && data.SnowDriftsRight != null)
                {
                    var vall = new SnowAccumulationData()
                    {
                        SnowAccuLeft = data.SnowDriftsLeft.Value,
                        SnowAccuLeftLength = data.SnowDriftsLeft.Length,
                        SnowAccuRight = data.SnowDriftsRight.Value,
                        SnowAccuRightLength = data.SnowDriftsRight.Length,
                        SnowLoad = data.SnowLoad,
                        IsSnowAccuLeft = data.IsSnowDriftsLeft,
                        IsSnowAccuRight = data.IsSnowDriftsRight,
                    };
                    AddSnowAccumulationLoads(data, vall, lMemberData, loadFactory, members1D, loadCase);
                }
            }

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Wind;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Wind];
            loadCase.SetName(Messages.WindPressure);
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.WPr);
            // Wind zones are used only when a positive count and a zone list are both given, and
            // pressure passes the sign -1. Otherwise the case gets the uniform global pressure
            // plus a second set in which bay i carries its own WindPressure on members1D[i].
            if (data.NumberOfWindZonesPressure > 0 && data.WindZonesPressure != null)
            {
                IList<WindZone> lWindZones = data.WindZonesPressure;
                int nrWindZones = data.NumberOfWindZonesPressure;
                AddLoadingType14_15(data, loadFactory, members1D, lWindZones, nrWindZones, loadCase, -1);
            }
            else
            {
                BuildLoadOnLines(loadFactory, loadCase, -data.WindPressure * data.LoadWidth, members1D);
                BuildLoadOnLines(loadFactory, loadCase,
                    lMemberData.Select((v, i) => Tuple.Create(-v.WindPressure * data.LoadWidth, members1D[i])));
            }

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Wind;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Wind];
            loadCase.SetName(Messages.WindUplift);
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.WUr);

            // Uplift follows the same pattern as pressure, with the sign +1 and positive values.
            if (data.NumberOfWindZonesUplift > 0 && data.WindZonesUplift != null)
            {
                IList<WindZone> lWindZones = data.WindZonesUplift;
                int nrWindZones = data.NumberOfWindZonesUplift;
                AddLoadingType14_15(data, loadFactory, members1D, lWindZones, nrWindZones, loadCase, 1);
            }
            else
            {
                BuildLoadOnLines(loadFactory, loadCase, data.WindUplift * data.LoadWidth, members1D);
                BuildLoadOnLines(loadFactory, loadCase,
                    lMemberData.Select((v, i) => Tuple.Create(v.WindUplift * data.LoadWidth, members1D[i])));
            }

            // With only a left accidental drift, a variable snow case is created and mapped. Loads
            // are added only when IsSnowLoadAcc_1 is set and the country is PL, ES, GB or IE;
            // otherwise the case stays empty. The loading then follows the same drift-or-uniform
            // rule as the normal snow case, using SnowLoadAcc1.
            if (data.SnowDriftsAcc1Left != null && data.SnowDriftsAcc1Right == null)
            {
                loadCase = loadFactory.CreateLoadCase();
                loadCase.LoadType = LoadCaseType.Variable;
                loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
                loadCase.Variable = VariableType.Snow;
                loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Snow];
                loadCase.SetName(Messages.SnowLoadAcc_1);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.SAd1);

                if (data.IsSnowLoadAcc_1 && (data.CountryCode == CountryCode.PL ||
                                             data.CountryCode == CountryCode.ES ||
                                             data.CountryCode == CountryCode.GB ||
                                             data.CountryCode == CountryCode.IE))
                {
                    if (data.IsSnowDriftsAcc1Left)
                    {
                        SortedList<double, MemberLoadMerge> dictionaryLenPointAppLoad = new SortedList<double, MemberLoadMerge>(new NegativeComparer<double>());

                        var variableSpancount = 0;
                        double posToStartLoad = 0;
                        foreach (var polyline in members1D)
                        {
                            double length = GeomOperation.GetLength(polyline);
                            dictionaryLenPointAppLoad.Add(posToStartLoad, new MemberLoadMerge { Polyline = polyline, Length = length, Start = true });
                            posToStartLoad += length;
                            variableSpancount++;
                        }

                        AddLoadAndPos(0, -data.SnowDriftsAcc1Left.Value * data.LoadWidth, dictionaryLenPointAppLoad);
                        AddLoadAndPos(data.SnowDriftsAcc1Left.Length, -data.SnowLoadAcc1 * data.LoadWidth, dictionaryLenPointAppLoad);
                        AddLoadAndPos(posToStartLoad, -data.SnowLoadAcc1 * data.LoadWidth, dictionaryLenPointAppLoad);
                        UpdateDataLoad(dictionaryLenPointAppLoad);
                        AddDistributedLineloadsForPositions(loadFactory, loadCase, dictionaryLenPointAppLoad);
                    }
                    else
                    {
                        BuildLoadOnLines(loadFactory, loadCase, -data.SnowLoadAcc1 * data.LoadWidth, members1D);
                    }
                }
            }
            else if (data.SnowDriftsAcc1Left != null && data.SnowDriftsAcc1Right != null)
            {
                // With drifts on both sides, the case is accidental and sits in the combined
                // group. It always gets the uniform SnowLoadAcc1, and it gets the drift excess
                // only when CountryHelper.IsZoneE_Active allows it. With no left drift, no SAd1
                // case is created at all.
                loadCase = loadFactory.CreateLoadCase();
                loadCase.LoadType = LoadCaseType.Accidental;
                loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
                loadCase.Variable = VariableType.Wind;
                loadCase.LoadGroup = loadCaseContainer[Messages.NamedGroup_SnowAndWind_1];
                loadCase.SetName(Messages.SnowLoadAcc_1);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.SAd1);
                BuildLoadOnLines(loadFactory, loadCase, -data.SnowLoadAcc1 * data.LoadWidth, members1D);

                if (CountryHelper.IsZoneE_Active(data))
                {
                    if (data.SnowDriftsAcc1Left != null && data.SnowDriftsAcc1Right != null)
                    {
                        var vall = new SnowAccumulationData()
                        {
                            SnowAccuLeft = data.SnowDriftsAcc1Left.Value,
                            SnowAccuLeftLength = data.SnowDriftsAcc1Left.Length,
                            SnowAccuRight = data.SnowDriftsAcc1Right.Value,
                            SnowAccuRightLength = data.SnowDriftsAcc1Right.Length,
                            SnowLoad = data.SnowLoadAcc1,
                            IsSnowAccuLeft = data.IsSnowDriftsAcc1Left,
                            IsSnowAccuRight = data.IsSnowDriftsAcc1Right,
                        };
                        AddSnowAccumulationLoads(data, vall, lMemberData, loadFactory, members1D, loadCase);
                    }
                }
            }

            // The second accidental snow set repeats the first one with the Acc2 fields and the
            // type SAd2.
            if (data.SnowDriftsAcc2Left != null && data.SnowDriftsAcc2Right == null)
            {
                loadCase = loadFactory.CreateLoadCase();
                loadCase.LoadType = LoadCaseType.Variable;
                loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
                loadCase.Variable = VariableType.Snow;
                loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Snow];
                loadCase.SetName(Messages.SnowLoadAcc_2);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.SAd2);

                if (data.IsSnowLoadAcc_2 && (data.CountryCode == CountryCode.PL ||
                                             data.CountryCode == CountryCode.ES ||
                                             data.CountryCode == CountryCode.GB ||
                                             data.CountryCode == CountryCode.IE))
                {
                    if (data.IsSnowDriftsAcc2Left)
                    {
                        SortedList<double, MemberLoadMerge> dictionaryLenPointAppLoad = new SortedList<double, MemberLoadMerge>(new NegativeComparer<double>());

                        var variableSpancount = 0;
                        double posToStartLoad = 0;
                        foreach (var polyline in members1D)
                        {
                            double length = GeomOperation.GetLength(polyline);
                            dictionaryLenPointAppLoad.Add(posToStartLoad, new MemberLoadMerge { Polyline = polyline, Length = length, Start = true });
                            posToStartLoad += length;
                            variableSpancount++;
                        }

                        AddLoadAndPos(0, -data.SnowDriftsAcc2Left.Value * data.LoadWidth, dictionaryLenPointAppLoad);
                        AddLoadAndPos(data.SnowDriftsAcc2Left.Length, -data.SnowLoadAcc2 * data.LoadWidth, dictionaryLenPointAppLoad);
                        AddLoadAndPos(posToStartLoad, -data.SnowLoadAcc2 * data.LoadWidth, dictionaryLenPointAppLoad);
                        UpdateDataLoad(dictionaryLenPointAppLoad);
                        AddDistributedLineloadsForPositions(loadFactory, loadCase, dictionaryLenPointAppLoad);
                    }
                    else
                    {
                        BuildLoadOnLines(loadFactory, loadCase, -data.SnowLoadAcc2 * data.LoadWidth, members1D);
                    }
                }
            }
            else if (data.SnowDriftsAcc2Left != null && data.SnowDriftsAcc2Right != null)
            {
                loadCase = loadFactory.CreateLoadCase();
                loadCase.LoadType = LoadCaseType.Accidental;
                loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
                loadCase.Variable = VariableType.Wind;
                loadCase.LoadGroup = loadCaseContainer[Messages.NamedGroup_SnowAndWind_1];
                loadCase.SetName(Messages.SnowLoadAcc_2);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.SAd2);
                BuildLoadOnLines(loadFactory, loadCase, -data.SnowLoadAcc2 * data.LoadWidth, members1D);

                if (CountryHelper.IsZoneE_Active(data))
                {
                    if (data.SnowDriftsAcc2Left != null && data.SnowDriftsAcc2Right != null)
                    {
                        var vall = new SnowAccumulationData()
                        {
                            SnowAccuLeft = data.SnowDriftsAcc2Left.Value,
                            SnowAccuLeftLength = data.SnowDriftsAcc2Left.Length,
                            SnowAccuRight = data.SnowDriftsAcc2Right.Value,
                            SnowAccuRightLength = data.SnowDriftsAcc2Right.Length,
                            SnowLoad = data.SnowLoadAcc2,
                            IsSnowAccuLeft = data.IsSnowDriftsAcc2Left,
                            IsSnowAccuRight = data.IsSnowDriftsAcc2Right,
                        };
                        AddSnowAccumulationLoads(data, vall, lMemberData, loadFactory, members1D, loadCase);
                    }
                }
            }

            // These wind cases are created, mapped and named, but this builder adds no loads to
            // them. The 0_0 / 0_0 case exists only for Finland.
            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Wind;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Wind];
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.F3_Wind_0_90_H_Wind_0_90);
            loadCase.SetName(Messages.Wind_0_90_H_Wind_0_90);

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Wind;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Wind];
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.F3_Wind_90_0_H_Wind_0_90);
            loadCase.SetName(Messages.Wind_90_0_H_Wind_0_90);

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Wind;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Wind];
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.F3_Wind_0_0_H_Wind_0_90);
            loadCase.SetName(Messages.Wind_0_0_H_Wind_0_90);

            if (data.CountryCode == CountryCode.FI)
            {
                loadCase = loadFactory.CreateLoadCase();
                loadCase.LoadType = LoadCaseType.Variable;
                loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
                loadCase.Variable = VariableType.Wind;
                loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Wind];
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.F3_Wind_0_0_H_Wind_0_0);
                loadCase.SetName(Messages.Wind_0_0_H_Wind_0_0);
            }

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Wind;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Wind];
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.F3_Wind_0_90_H_Wind_90_0);
            loadCase.SetName(Messages.Wind_0_90_H_Wind_90_0);

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Wind;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Wind];
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.F3_Wind_90_0_H_Wind_90_0);
            loadCase.SetName(Messages.Wind_90_0_H_Wind_90_0);

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Wind;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Wind];
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.F3_Wind_0_0_H_Wind_90_0);
            loadCase.SetName(Messages.Wind_0_0_H_Wind_90_0);

            loadCase = loadFactory.CreateLoadCase();
            loadCase.LoadType = LoadCaseType.Variable;
            loadCase.Type = LoadCaseSubType.UniformlyDistributedLoad;
            loadCase.Variable = VariableType.Wind;
            loadCase.LoadGroup = loadCaseContainer[Messages.Purl_LG_Wind];
            loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.F3_Wind_90_0_H_Wind_0_0);
            loadCase.SetName(Messages.Wind_90_0_H_Wind_0_0);

            var isLowAltitudeSite = true;

            if (data.SnowData != null)
            {
                if (data.SnowData.Altitude >= 1000)
                {
                    isLowAltitudeSite = false;
                }
            }

            var loadCases = structuralModel.ContainerStorage.GetContainer<ILoadCase>();
            // Point forces are applied in two passes over the same list: one pass uses Value with
            // TypeOfLoadCase01, the other uses Value2 with TypeOfLoadCase02. Each pass resolves
            // its target case type from the site altitude and the country, and its sign from
            // GetLoadDirectionSign. Finland also passes the storage loading area.
            if (data.IsLoadForces)
            {
                if (data.CountryCode == CountryCode.FI)
                {
                    BuildPointsLoadsOnLine(loadFactory, loadCases, members1D, data.LoadForces, loadCaseSM_ToTypeLoadCaseMap, force => force.Value,
                        force => force.TypeOfLoadCase01.GetTypeOfLoadCase(isLowAltitudeSite, data.CountryCode, LoadingArea.StorageArea),
                        force => GetSignOfLoadCase01(force));
                    BuildPointsLoadsOnLine(loadFactory, loadCases, members1D, data.LoadForces, loadCaseSM_ToTypeLoadCaseMap, force => force.Value2,
                        force => force.TypeOfLoadCase02.GetTypeOfLoadCase(isLowAltitudeSite, data.CountryCode, LoadingArea.StorageArea),
                        force => GetSignOfLoadCase02(force));
                }
                else
                {
                    BuildPointsLoadsOnLine(loadFactory, loadCases, members1D, data.LoadForces, loadCaseSM_ToTypeLoadCaseMap, force => force.Value,
                        force => force.TypeOfLoadCase01.GetTypeOfLoadCase(isLowAltitudeSite, data.CountryCode),
                        force => GetSignOfLoadCase01(force));
                    BuildPointsLoadsOnLine(loadFactory, loadCases, members1D, data.LoadForces, loadCaseSM_ToTypeLoadCaseMap, force => force.Value2,
                        force => force.TypeOfLoadCase02.GetTypeOfLoadCase(isLowAltitudeSite, data.CountryCode),
                        force => GetSignOfLoadCase02(force));
                }
            }

            // Finalization runs only after every member, support and load case has been added.
            ServicesHelper.FinalizeStructuralModel(serviceInput.StructuralModel);
            return serviceInput;
        }

        /// <summary>
        /// Gives the sign for the first load-case slot of a point force.
        /// </summary>
        private double GetSignOfLoadCase01(LoadForce loadForce)
        {
            return GetLoadDirectionSign(loadForce.TypeOfLoadCase01);
        }

        /// <summary>
        /// Gives the sign for the second load-case slot of a point force.
        /// </summary>
        private double GetSignOfLoadCase02(LoadForce loadForce)
        {
            return GetLoadDirectionSign(loadForce.TypeOfLoadCase02);
        }

        /// <summary>
        /// PWU gives +1 and every other type gives -1, matching the positive uplift and negative
        /// values used for the other loads in Build.
        /// </summary>
        private double GetLoadDirectionSign(TypeOfUILoadCase typeOfLoadCase)
        {
            if (typeOfLoadCase == TypeOfUILoadCase.PWU)
            {
                return 1;
            }

            return -1;
        }

        /// <summary>
        /// Applies stepped wind-zone values along the whole line. Each zone adds two points
        /// carrying its value, one at its start and one 0.0001 before its end, so neighbouring
        /// zones meet in an almost vertical step. The first zone is capped at the total length, and
        /// middle zones run for their own lengths. Example: a total of 11 with zones of lengths 2
        /// and 3 gives points 0, 1.9999, 2, 4.9999, 5 and 11.
        /// </summary>
        private static void AddLoadingType14_15(VariableSpanData data, ILoadingItemFactory loadFactory, IPolyLine3D[] members1D, IList<WindZone> lWindZones, int nrWindZones, ILoadCase loadCase, double sign)
        {
            // A non-null empty list or a zero count leaves the case without loads.
            if (lWindZones != null && !lWindZones.Any() || nrWindZones == 0)
            {
                return;
            }

            var (totalLength, dictionaryLenPointAppLoad) = CreateMemberLoadMergeList(members1D);

            WindZone windZone = lWindZones[0];
            AddLoadAndPos(0, sign * windZone.Value * data.LoadWidth, dictionaryLenPointAppLoad);
            AddLoadAndPos(Math.Min(totalLength, windZone.Length) - 0.0001, sign * windZone.Value * data.LoadWidth, dictionaryLenPointAppLoad);
            double position = Math.Min(totalLength, windZone.Length);

            // The loop covers zones 1 to nrWindZones - 2 and stops early if the list is shorter.
            for (int i = 1; i < lWindZones.Count && i < nrWindZones - 1; i++)
            {
                windZone = lWindZones[i];
                AddLoadAndPos(position, sign * windZone.Value * data.LoadWidth, dictionaryLenPointAppLoad);
                position += windZone.Length;
                AddLoadAndPos(position - 0.0001, sign * windZone.Value * data.LoadWidth, dictionaryLenPointAppLoad);
            }

            // The closing zone, index min(Count, nrWindZones) - 1, runs from the current position
            // to the line end, and its own length is ignored. With a count of 1 the loop is
            // skipped and zone 0 is reused up to the end, so a single zone covers the whole line.
            windZone = lWindZones[Math.Min(lWindZones.Count - 1, nrWindZones - 1)];
            AddLoadAndPos(position, sign * windZone.Value * data.LoadWidth, dictionaryLenPointAppLoad);
            AddLoadAndPos(totalLength, sign * windZone.Value * data.LoadWidth, dictionaryLenPointAppLoad);
            UpdateDataLoad(dictionaryLenPointAppLoad);
            AddDistributedLineloadsForPositions(loadFactory, loadCase, dictionaryLenPointAppLoad);
        }

        /// <summary>
        /// Returns the total line length and a list keyed by each member's start position, holding
        /// the member's polyline and length with Start set. Bays of 6 and 5 give keys 0 and 6 and a
        /// total of 11. This matches the inline loops in Build.
        /// </summary>
        private static (double, SortedList<double, MemberLoadMerge>) CreateMemberLoadMergeList(IPolyLine3D[] members1D)
        {
            SortedList<double, MemberLoadMerge> dictionaryLenPointAppLoad = new SortedList<double, MemberLoadMerge>(new NegativeComparer<double>());

            double posToStartLoad = 0;
            foreach (var polyline in members1D)
            {
                double length = GeomOperation.GetLength(polyline);
                dictionaryLenPointAppLoad.Add(posToStartLoad, new MemberLoadMerge { Polyline = polyline, Length = length, Start = true });
                posToStartLoad += length;
            }

            return (posToStartLoad, dictionaryLenPointAppLoad);
        }

        /// <summary>
        /// Lays a linear ramp from startValue at the line start to endValue at loadLength, spread
        /// over the bays in order. Each bay carries a load from its start to the fraction of it the
        /// ramp still covers. The value at the end of that load becomes the next bay's start value.
        /// Example: bays of 6 and 5 with a ramp from 2 to 0 over 8 give bay one 2 to 0.5 over its
        /// whole length, then bay two 0.5 to 0 over 0.4 of it.
        /// </summary>
        private static void AddLinearLoadFromStart(IList<VariableSpan> spans, ILoadingItemFactory loadFactory, IPolyLine3D[] members1D, ILoadCase loadCase, double startValue, double endValue, double loadLength)
        {
            for (int i = 0; i < spans.Count; i++)
            {
                VariableSpan span = spans[i];
                IPolyLine3D polyline = members1D[i];
                ILoadOnLine loadOnLine = loadFactory.CreateLoadOnLine();
                loadOnLine.Bimp = new LoadImpulse(0, 0, startValue);
                startValue = InterpolateLoad(span.Length, loadLength, startValue, endValue);
                loadOnLine.Eimp = new LoadImpulse(0, 0, startValue);
                loadOnLine.Direction = LoadDirection.Global;
                loadOnLine.Type = (LoadType)0;
                loadOnLine.GeometryPolyLine = polyline;
                loadOnLine.RelativeBeginPosition = 0;
                loadOnLine.RelativeEndPosition = GetRelativeLoadLength(span.Length, loadLength);
                loadCase.LoadsOnLine.Add(loadOnLine);

                loadLength -= span.Length;
                // The loop stops once the remaining length is below or within 0.005 of zero, so
                // later bays get no load.
                if (loadLength.IsLesserOrEqual(0, 0.005))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Mirrors AddLinearLoadFromStart, walking from the last bay backwards. startValue sits at
        /// the line end, each load ends at its bay's end, and it begins at 1 minus the covered
        /// fraction. Example: bays of 6 and 5 with a ramp from 2 to 0 over 3 give a single load on
        /// bay two from 0.4 to 1 of its length, with 0 at the begin and 2 at the end.
        /// </summary>
        private static void AddLinearLoadFromEnd(IList<VariableSpan> spans, ILoadingItemFactory loadFactory, IPolyLine3D[] members1D, ILoadCase loadCase, double startValue, double endValue, double loadLength)
        {
            for (int i = spans.Count - 1; i >= 0; i--)
            {
                VariableSpan span = spans[i];
                IPolyLine3D polyline = members1D[i];
                ILoadOnLine loadOnLine = loadFactory.CreateLoadOnLine();
                loadOnLine.Eimp = new LoadImpulse(0, 0, startValue);
                startValue = InterpolateLoad(span.Length, loadLength, startValue, endValue);
                loadOnLine.Bimp = new LoadImpulse(0, 0, startValue);
                loadOnLine.Direction = LoadDirection.Global;
                loadOnLine.Type = (LoadType)0;
                loadOnLine.GeometryPolyLine = polyline;
                loadOnLine.RelativeBeginPosition = 1 - GetRelativeLoadLength(span.Length, loadLength);
                loadOnLine.RelativeEndPosition = 1;
                loadCase.LoadsOnLine.Add(loadOnLine);

                loadLength -= span.Length;
                if (loadLength.IsLesserOrEqual(0, 0.005))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Adds only the part of each drift that lies above the uniform SnowLoad, since the caller
        /// applies the uniform part separately. Nothing is added unless data.IsSnowAccumulation is
        /// set.
        /// </summary>
        private static void AddSnowAccumulationLoads(VariableSpanData data, SnowAccumulationData snowAccumulation, IList<VariableSpan> spans, ILoadingItemFactory loadFactory, IPolyLine3D[] members1D, ILoadCase loadCase)
        {
            if (!data.IsSnowAccumulation)
            {
                return;
            }

            // When both drifts are enabled and their lengths together exceed the line, the two
            // ramps would overlap, so each is cut at their intersection and both end at the same
            // value. Example: a line of 10, both lengths 6, both excesses 2 and a width of 1 meet
            // at x 5 with value -1/3. Each ramp then runs from -2 to -1/3 over 5 from its own end.
            if (snowAccumulation.IsSnowAccuLeft && snowAccumulation.IsSnowAccuRight)
            {
                double totalLength = spans.Sum(span => span.Length);
                if (snowAccumulation.SnowAccuLeftLength + snowAccumulation.SnowAccuRightLength > totalLength)
                {
                    double leftLoad = -(snowAccumulation.SnowAccuLeft - snowAccumulation.SnowLoad) * data.LoadWidth;
                    double rightLoad = -(snowAccumulation.SnowAccuRight - snowAccumulation.SnowLoad) * data.LoadWidth;
                    // If neither drift exceeds the base snow, there is nothing to add.
                    if (leftLoad.IsZero(1e-9) && rightLoad.IsZero(1e-9))
                    {
                        return;
                    }

                    Point intersection = IntersectLines(
                        new Point(0, leftLoad), new Vector(snowAccumulation.SnowAccuLeftLength, -leftLoad),
                        new Point(totalLength - snowAccumulation.SnowAccuRightLength, 0), new Vector(snowAccumulation.SnowAccuRightLength, rightLoad));
                    AddLinearLoadFromStart(spans, loadFactory, members1D, loadCase, leftLoad, intersection.Y, intersection.X);
                    AddLinearLoadFromEnd(spans, loadFactory, members1D, loadCase, rightLoad, intersection.Y, totalLength - intersection.X);
                    return;
                }
            }

            // Otherwise each enabled side with a non-zero excess and a non-zero length gets its
            // own ramp, from the excess down to 0 over the drift length. This path also handles
            // drifts on both sides whose lengths fit within the line.
            if (snowAccumulation.IsSnowAccuLeft
                && !(snowAccumulation.SnowAccuLeft - snowAccumulation.SnowLoad).IsZero(1e-9)
                && !snowAccumulation.SnowAccuLeftLength.IsZero(1e-9))
            {
                double leftLoad = -(snowAccumulation.SnowAccuLeft - snowAccumulation.SnowLoad) * data.LoadWidth;
                double leftLength = snowAccumulation.SnowAccuLeftLength;
                AddLinearLoadFromStart(spans, loadFactory, members1D, loadCase, leftLoad, 0, leftLength);
            }

            if (snowAccumulation.IsSnowAccuRight
                && !(snowAccumulation.SnowAccuRight - snowAccumulation.SnowLoad).IsZero(1e-9)
                && !snowAccumulation.SnowAccuRightLength.IsZero(1e-9))
            {
                double rightLoad = -(snowAccumulation.SnowAccuRight - snowAccumulation.SnowLoad) * data.LoadWidth;
                double rightLength = snowAccumulation.SnowAccuRightLength;
                AddLinearLoadFromEnd(spans, loadFactory, members1D, loadCase, rightLoad, 0, rightLength);
            }
        }

        /// <summary>
        /// Returns the ramp value at the end of the current bay when the ramp continues past that
        /// bay, taking the slope over the remaining length. When the ramp ends inside the bay or
        /// exactly at its end, it returns endValue. Example: a span of 6 and 8 remaining, going
        /// from 2 to 0, give 2 - 2 / 8 × 6 = 0.5.
        /// </summary>
        private static double InterpolateLoad(double spanLength, double loadLength, double startValue, double endValue)
        {
            if (loadLength > spanLength)
            {
                return startValue + (endValue - startValue) / loadLength * spanLength;
            }

            return endValue;
        }

        /// <summary>
        /// Gives the fraction of the bay the ramp covers, capped at 1. Example: 2 remaining on a
        /// bay of 5 gives 0.4, and equal lengths give 1.
        /// </summary>
        private static double GetRelativeLoadLength(double spanLength, double loadLength)
        {
            if (loadLength > spanLength)
            {
                return 1;
            }

            return loadLength / spanLength;
        }

        /// <summary>
        /// Intersects two lines, each given as a point and a direction, by solving point1 + t ×
        /// direction1 = point2 + s × direction2 for t, with Vector.CrossProduct(direction2,
        /// direction1) as the denominator. Example from the drift case: point1 (0, -2), direction1
        /// (6, 2), point2 (4, 0) and direction2 (6, -2) give cross 24 and t = 20 / 24, so the
        /// result is (5, -1/3).
        /// </summary>
        private static Point IntersectLines(Point point1, Vector direction1, Point point2, Vector direction2)
        {
            double cross = Vector.CrossProduct(direction2, direction1);
            double resultX = point1.X + direction1.X * (direction2.Y * (point1.X - point2.X) - direction2.X * (point1.Y - point2.Y)) / cross;
            double resultY = point1.Y + direction1.Y * (direction2.Y * (point1.X - point2.X) - direction2.X * (point1.Y - point2.Y)) / cross;
            return new Point(resultX, resultY);
        }

        /// <summary>
        /// Carries one pair of drifts so that the same AddSnowAccumulationLoads serves both the
        /// normal snow case and the two accidental ones. SnowAccuLeft and SnowAccuRight are the
        /// drift values at the line ends, the lengths are how far each drift reaches inward, and
        /// SnowLoad is the uniform base subtracted from each end value.
        /// </summary>
        private sealed class SnowAccumulationData
        {
            public bool IsSnowAccuLeft { get; set; }

            public bool IsSnowAccuRight { get; set; }

            public double SnowAccuLeftLength { get; set; }

            public double SnowAccuRightLength { get; set; }

            public double SnowAccuLeft { get; set; }

            public double SnowAccuRight { get; set; }

            public double SnowLoad { get; set; }
        }
    }
}
