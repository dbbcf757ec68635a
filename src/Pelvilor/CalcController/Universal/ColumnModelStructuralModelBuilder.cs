/*
 * Builds a structural model of one or more vertical members from a ColumnData object and returns
 * it as service input for analysis. Each profile in the list becomes its own two-node member with
 * supports at both ends, and the members are spaced one unit apart along X. The method then
 * creates a self-weight case, an SDL case and four wind cases, and places wind loads on every
 * member line, either at restraint positions or as a full-length line load. All model edits run
 * inside one edit transaction. The finally block applies the document settings and ends that
 * transaction. The caller's map receives each load case's id paired with its internal load type.
 */
using System;
using System.Collections.Generic;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Common;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Only the Build overload that takes a profile list and a load-case map is implemented; the
    /// base-class override throws.
    /// </summary>
    public class ColumnModelStructuralModelBuilder : StructuralModelBuilder
    {
        public ColumnModelStructuralModelBuilder()
        {
        }

        /// <summary>
        /// model must be a ColumnData, otherwise an ArgumentNullException is thrown before any
        /// transaction starts. The map is filled with Add rather than set, so it must not already
        /// hold the ids of the six load cases created here. An empty profile list still yields all
        /// load cases, but no members and no loads.
        /// </summary>
        public GALVENO.Services.Common.IServiceInputParam Build(object model, string projectWorkingPath, IList<ProfileChars> _profiles, ref IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {

            ColumnData data = model as ColumnData;
            if (data == null)
                throw new System.ArgumentNullException("data");

            var inputParams = CreateServiceInputParam(projectWorkingPath);

            var geometry = inputParams.StructuralModel.GeomItemFactory;
            var structure = inputParams.StructuralModel.StructureItemFactory;
            var loadingFactory = inputParams.StructuralModel.LoadingFactory;

            try
            {
                // Every factory call below edits the model inside this transaction, and the
                // finally block ends it even when a step throws.
                inputParams.StructuralModel.ContainerStorage.BeginTransaction(CI.DataModel.TransactionType.Edit);

                // The yield strength and modulus come from the profile library for the data's
                // country code, and they feed the single steel material used by every
                // cross-section.
                DataTools.ReadYieldAndModulus(ProfilesC.GetInstance(data.CountryCode), out double yield, out double modulus);
                var steel = CreateMaterial(inputParams.StructuralModel.MaterialFactory, yield, modulus);
                IDictionary<int, CI.StructModel.Loading.ILoadCase> loadCases = new Dictionary<int, CI.StructModel.Loading.ILoadCase>();
                // This dictionary is shared across all profiles and passed, together with the
                // profile name, to GetOrAddCrossSection for every element.
                var sectionsDict = new Dictionary<string, ICrossSection>();
                // Maps each member's key (1, 2, 3…) to its polyline; every load loop below walks
                // this dictionary, so every member receives the same loads.
                var lines = new Dictionary<int, IPolyLine3D>();
                // Serves both as the member's X coordinate and as its key in lines: the first
                // profile sits at x = 1, the second at x = 2.
                int coefficient = 1;               
                foreach (var profile in _profiles)
                {
                    List<IElement1D> elements = new List<IElement1D>();
                    IList<IPoint3D> pts = new List<IPoint3D>();
                    // The base is at z = 0 and the top at z = BayLength; for example, a BayLength
                    // of 6000 gives a segment from (1,0,0) to (1,0,6000).
                    var pt = geometry.CreatePoint(coefficient, 0, 0);  // first node
                    pts.Add(pt);
                    pt = geometry.CreatePoint(coefficient, 0, data.BayLength);
                    pts.Add(pt);
                    

                    var ptLast = pts[0];
                    // With two points this loop runs once, so each member has exactly one element;
                    // ptLast chains each segment's end to the next one's start.
                    for (int i = 0; i < pts.Count - 1; i++)
                    {
                        var pt1 = pts[i + 1];
                        var line3d = geometry.CreateLineSegment(ptLast, pt1);
                        var element = structure.CreateElement1D();
                        element.LineSegment = line3d;
                        // Effective stiffness is requested only when StiffForDefl is Effective;
                        // begin and end use the same cross-section.
                        element.CrossSectionBegin = element.CrossSectionEnd = GetOrAddCrossSection(profile.Name, sectionsDict, steel, data.CalculationSettings.StiffForDefl == StiffnessesType.Effective, data.CountryCode);
                        elements.Add(element);
                        ptLast = pt1;
                    }

                    var member = structure.CreateMember1D();
                    member.Elements1D = elements;
                    // CreateGeometry has to run before member.Geometry is read on the next line.
                    CreateGeometry(member, geometry);
                    lines.Add(coefficient, member.Geometry);
                    coefficient++;
                    SetName(member, PurlinChecks.TextResources.GetText(2773));

                    for (int i = 0; i < pts.Count; i++)
                    {
                        // One support node per point, named "1" at the base and "2" at the top.
                        var point = structure.CreatePointSupportNode();
                        point.GeoPoint = pts[i];
                        point.Name = (i + 1).ToString();
                        point.SupportTypeRX = CI.StructModel.Structure.SupportTypeInDirrection.Yes;
                        point.SupportTypeRY = CI.StructModel.Structure.SupportTypeInDirrection.No;
                        point.SupportTypeRZ = CI.StructModel.Structure.SupportTypeInDirrection.No;
                        point.SupportTypeZ = CI.StructModel.Structure.SupportTypeInDirrection.Yes;


                        // The first node is left free in Z while the others are held in Z; both
                        // nodes are held across (X, the wind's direction) and about X only.
                        if (i == 0)
                        {
                            point.SupportTypeZ = CI.StructModel.Structure.SupportTypeInDirrection.No;
                        }

                        point.SupportTypeY = CI.StructModel.Structure.SupportTypeInDirrection.No;
                        point.SupportTypeX = CI.StructModel.Structure.SupportTypeInDirrection.Yes;
                    }
                }

                // Loading
                IDictionary<string, CI.StructModel.Loading.ILoadGroup> groups = CreateLoadGroups(loadingFactory);

                CI.DataModel.IContainer<IMember1D> mmr = inputParams.StructuralModel.ContainerStorage.GetContainer<IMember1D>();

                
                // Cases 1, 7, 8, 9 and 10 are created with explicit numbers and stored under those
                // keys; SDL is stored under key 2. Later steps pick cases 9 and 10 from loadCases
                // by these keys, while the caller's map is keyed by each case's Id.
                var loadcase = loadingFactory.CreateLoadCase(1);
                loadcase.LoadType = CI.StructModel.Loading.LoadCaseType.force_load;
                loadcase.Type = CI.StructModel.Loading.LoadCaseSubType.SelfWeight;
                loadcase.Variable = CI.StructModel.Loading.VariableType.UnFavourable;
                loadcase.LoadGroup = groups["Permanent"];
                SetName(loadcase, "Selfweight");
                loadCases.Add(1, loadcase);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadcase.Id, TypeOfLoadCase.SW);

                // No loads are added to the SDL case in this method.
                loadcase = loadingFactory.CreateLoadCase();
                loadcase.LoadType = CI.StructModel.Loading.LoadCaseType.force_load;
                loadcase.Type = CI.StructModel.Loading.LoadCaseSubType.Roofed;
                loadcase.Variable = CI.StructModel.Loading.VariableType.UnFavourable;
                loadcase.LoadGroup = groups["Permanent"];
                SetName(loadcase, "SDL");
                loadCases.Add(2, loadcase);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadcase.Id, TypeOfLoadCase.Dead);

                loadcase = loadingFactory.CreateLoadCase(7);
                loadcase.LoadType = CI.StructModel.Loading.LoadCaseType.climatic_load;
                loadcase.Type = CI.StructModel.Loading.LoadCaseSubType.Wind;
                loadcase.Variable = CI.StructModel.Loading.VariableType.Climatic;
                loadcase.LoadGroup = groups["Wind"];
                SetName(loadcase, "BuildingX");
                loadCases.Add(7, loadcase);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadcase.Id, TypeOfLoadCase.WPw);

                // Running relative position (0 to 1) along the current line; it is reset for each
                // line and for each load case.
                var temp = 0.0;

                foreach (KeyValuePair<int, IPolyLine3D> item in lines)
                {
                    // In the Strut case, one load goes at each restraint except the last; in any
                    // other case, a uniform line load covers the whole length.
                    if (data.TypeOfRestraintPosition == TypeOfRestraintPosition.Strut)
                    {
                        temp = 0;

                        double lenght = item.Value.GetLength();

                        // Fewer than two restraint positions means this loop never runs and case 7
                        // gets no strut loads.
                        for (int i = 0; i < data.PositionsOfRestraint.Count - 1; i++)
                        {
                            // The tributary length is half of this restraint's DistanceToPrevious
                            // plus half of the next one's, multiplied by pressure and width.
                            // Example: distances 1000, 2000, 2000 on a 5000 line give 1500·p·w at
                            // 0.2 and 2000·p·w at 0.6, and nothing at 1.0.
                            double loadForce = (data.PositionsOfRestraint[i].DistanceToPrevious / 2.0 + data.PositionsOfRestraint[i + 1].DistanceToPrevious / 2.0) * data.WindPressure * data.LoadWidth;
                            // The pressure load is applied negative in Z at the restraint's
                            // cumulative relative position.
                            CreateLoadDistributedNormal(
                                inputParams.StructuralModel.LoadingFactory,
                                loadcase,
                                item.Value,
                                temp + (data.PositionsOfRestraint[i].DistanceToPrevious / lenght),
                                -loadForce,
                                Direction.Z);

                            temp += data.PositionsOfRestraint[i].DistanceToPrevious / lenght;
                        }
                    }
                    else
                    {
                        // Intensity is WindPressure·LoadWidth, running from relative position 0 to
                        // 1 in Direction.X.
                        BuildLoadOnLine(inputParams.StructuralModel.LoadingFactory, loadcase, data.WindPressure * data.LoadWidth, item.Value, 0, 1, Direction.X, CI.StructModel.Loading.LoadDirection.BOTH);
                    }
                }

                // Mirrors case 7, but with WindUplift and reversed signs in both branches.
                loadcase = loadingFactory.CreateLoadCase(8);
                loadcase.LoadType = CI.StructModel.Loading.LoadCaseType.climatic_load;
                loadcase.Type = CI.StructModel.Loading.LoadCaseSubType.Wind;
                loadcase.Variable = CI.StructModel.Loading.VariableType.Climatic;
                loadcase.LoadGroup = groups["Wind"];
                SetName(loadcase, "BuildingX -");
                loadCases.Add(8, loadcase);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadcase.Id, TypeOfLoadCase.WUw);

                
                foreach (KeyValuePair<int, IPolyLine3D> item in lines)
                {
                    if (data.TypeOfRestraintPosition == TypeOfRestraintPosition.Strut)
                    {
                        temp = 0;

                        double lenght = item.Value.GetLength();

                        for (int i = 0; i < data.PositionsOfRestraint.Count - 1; i++)
                        {
                            // Same tributary rule as for pressure, using WindUplift instead of
                            // WindPressure.
                            double loadForce = (data.PositionsOfRestraint[i].DistanceToPrevious / 2.0 + data.PositionsOfRestraint[i + 1].DistanceToPrevious / 2.0) * data.WindUplift * data.LoadWidth;
                            CreateLoadDistributedNormal(
                                inputParams.StructuralModel.LoadingFactory,
                                loadcase,
                                item.Value,
                                temp + (data.PositionsOfRestraint[i].DistanceToPrevious / lenght),
                                +loadForce,
                                Direction.Z);

                            temp += data.PositionsOfRestraint[i].DistanceToPrevious / lenght;
                        }
                    }
                    else
                    {
                        // The uplift line load is negative in X, opposite to the pressure case.
                        BuildLoadOnLine(inputParams.StructuralModel.LoadingFactory, loadcase, -data.WindUplift * data.LoadWidth, item.Value, 0, 1, Direction.X, CI.StructModel.Loading.LoadDirection.BOTH);
                    }
                }


                // Cases 9 and 10 receive loads only from LoadForces below; when IsLoadForces is
                // false they stay empty.
                loadcase = loadingFactory.CreateLoadCase(9);
                loadcase.LoadType = CI.StructModel.Loading.LoadCaseType.climatic_load;
                loadcase.Type = CI.StructModel.Loading.LoadCaseSubType.Wind;
                loadcase.Variable = CI.StructModel.Loading.VariableType.Climatic;
                loadcase.LoadGroup = groups["Wind"];
                loadCases.Add(9, loadcase);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadcase.Id, TypeOfLoadCase.LineLoad_Wind_pressure2);
                SetName(loadcase, "BuildingY");

                loadcase = loadingFactory.CreateLoadCase(10);
                loadcase.LoadType = CI.StructModel.Loading.LoadCaseType.climatic_load;
                loadcase.Type = CI.StructModel.Loading.LoadCaseSubType.Wind;
                loadcase.Variable = CI.StructModel.Loading.VariableType.Climatic;
                loadcase.LoadGroup = groups["Wind"];
                loadCases.Add(10, loadcase);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadcase.Id, TypeOfLoadCase.LineLoad_Wind_suction2);
                SetName(loadcase, "BuildingY_-");



                if (data.IsLoadForces)
                {
                    foreach (var item in lines)
                    {

                        temp = 0;

                        var pline = item.Value;
                        double lenght = pline.GetLength();

                        // Each force's DistanceToPrevious is measured from the previous force, so
                        // positions accumulate: 1000 then 2000 on a 6000 line give 1/6 and 1/2.
                        foreach (LoadForce force in data.LoadForces)
                        {
                            // Values within 1e-10 of zero are skipped, yet their distance still
                            // advances temp, so later forces keep their positions.
                            if (!force.Value.IsEqual(0, 1e-10))
                            {
                                // The first value always goes to case 10 as a negative Z load;
                                // TypeOfLoadCase01 is not consulted here.
                                CreateLoadDistributedNormal(
                                inputParams.StructuralModel.LoadingFactory,
                                loadCases[10],
                                pline,
                                temp + force.DistanceToPrevious / lenght,
                                -force.Value,
                                Direction.Z);
                            }
                            if (!force.Value2.IsEqual(0, 1e-10))
                            {
                                // A Temporary second value goes to case 10 as a negative load; any
                                // other type goes to case 9 with the value's own sign.
                                if (force.TypeOfLoadCase02 == TypeOfUILoadCase.Temporary)
                                    CreateLoadDistributedNormal(
                                inputParams.StructuralModel.LoadingFactory,
                                loadCases[10],
                                pline,
                                temp + force.DistanceToPrevious / lenght,
                                -force.Value2,
                                Direction.Z);

                                else
                                    CreateLoadDistributedNormal(
                                inputParams.StructuralModel.LoadingFactory,
                                loadCases[9],
                                pline,
                                temp + force.DistanceToPrevious / lenght,
                                force.Value2,
                                Direction.Z);

                            }
                            temp += force.DistanceToPrevious / lenght;
                        }

                    }

                }

                return inputParams;
            }
            finally
            {
                // Runs on both success and failure, before the transaction closes.
                Steel_Thin_Walled_Structures.setDocmentSettings(inputParams.StructuralModel);
                inputParams.StructuralModel.ContainerStorage.EndTransaction();
            }
        }

        public override GALVENO.Services.Common.IServiceInputParam Build(object model, string projectWorkingPath, out IDictionary<IElement1D, ICrossSection> effectiveStiffnesses)
        {
            // The variant with an effective-stiffness output is not available for this builder.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sign taken from the force's first load-case type.
        /// </summary>
        private double TypeLoadToSign(LoadForce force)
        {
            return this.TypeLoadToSign(force.TypeOfLoadCase01);
        }

        /// <summary>
        /// Sign taken from the force's second load-case type.
        /// </summary>
        private double TypeLoadToSign2(LoadForce force)
        {
            return this.TypeLoadToSign(force.TypeOfLoadCase02);
        }

        /// <summary>
        /// Returns +1 for LiveLoad and −1 for every other load-case type.
        /// </summary>
        private double TypeLoadToSign(TypeOfUILoadCase loadCase)
        {
            if (loadCase == TypeOfUILoadCase.LiveLoad)
            {
                return 1.0;
            }
            else
            {
                return -1.0;
            }
        }
    }
}
