/*
 * Builds a structural analysis model of facade profiles from a FacadeData input and a list of
 * profiles. Each profile becomes its own line member along global Z, one bay long or two bays for
 * the TwoBeams scheme, with support nodes at every point. Load cases are then created for dead
 * load, wind pressure and wind suction, and every member's geometry gets a uniform local-X line
 * load. Point loads from LoadForces are added when requested. All work happens inside one
 * ReadModify transaction that the finally block ends, and each created load case id is added to
 * the caller's map of TypeOfLoadCase values.
 */
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using CI.Geometry3D;
using Pelvilor.DataModel.Profiles;
using System;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Common;
using System.Collections.Generic;
using Pelvilor.DataModel;
using CI.StructModel.Libraries.CrossSection;
using GALVENO.Services.Common;
using System.Linq;
using CI.DataModel;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Only the ref-map overload of Build does any work here; the inherited out-parameter overload
    /// throws NotSupportedException.
    /// </summary>
    public class FacadeModelStructuralModelBuilder : StructuralModelBuilder
    {


        /// <summary>
        /// Adds entries to loadCaseSM_ToTypeLoadCaseMap with Add, so a map that already holds one
        /// of the new load case ids throws instead of overwriting.
        /// </summary>
        public IServiceInputParam Build(object model,string projectWorkingPath, IList<ProfileChars> _profiles, ref IDictionary<int, DataModel.TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
           
            // The "as" cast also yields null for a non-FacadeData object, so a wrong model type
            // ends in the same ArgumentNullException as a null model.
            var facadeModel = model as DataModel.Universal.FacadeData;
            if (facadeModel == null)
            {
                throw new ArgumentNullException("Model");
            }

            var serviceInputParam = CreateServiceInputParam(projectWorkingPath);
            var structuralModel = serviceInputParam.StructuralModel;
            var geomItemFactory = structuralModel.GeomItemFactory;
            var structItemFactory = structuralModel.StructureItemFactory;
            var loadItemFactory = structuralModel.LoadingFactory;

            try
            {
                // Every model change below runs inside this transaction, and the finally block
                // ends it even when a later step throws.
                structuralModel.ContainerStorage.BeginTransaction(CI.DataModel.TransactionType.ReadModify);

                double negativeLoad;
                double positiveLoad;
                // The country code picks the ProfilesC instance that supplies both values, which
                // go to CreateMaterial in this order.
                DataTools.ReadYieldAndModulus((ProfilesC.GetInstance(((DataModel.Universal.FacadeData)model).CountryCode)), out positiveLoad, out negativeLoad);
                //Material
                var materialElasticity = CreateMaterial(structuralModel.MaterialFactory, positiveLoad, negativeLoad);

                IDictionary<int, ILoadCase> loadCaseDictionary = new Dictionary<int, ILoadCase>();
                // Shared by every GetOrAddCrossSection call in the loop, keyed by profile name.
                Dictionary<string, CI.StructModel.Libraries.CrossSection.ICrossSection> _profilesSections = new Dictionary<string, CI.StructModel.Libraries.CrossSection.ICrossSection>();

                // Keyed by the 1-based member number and read later to put the wind line loads on
                // each member's geometry; keys never repeat because laserNumber rises once per
                // profile.
                Dictionary<int, IPolyLine3D> surfaceLocation = new Dictionary<int, IPolyLine3D>();

                //Geometry

                int laserNumber = 1;
                // Each profile is placed at x equal to its 1-based position, so with three
                // profiles and BayLength 6 the members run from z = 0 to z = 6 at x = 1, 2 and 3,
                // or to z = 12 under TwoBeams.
                foreach (var _profile in _profiles)
                {
                    List<IElement1D> elements = new List<IElement1D>();
                    IList<IPoint3D> _Points = new List<IPoint3D>();
                    IPoint3D _Point1 = geomItemFactory.CreatePoint(laserNumber, 0, 0);
                    _Points.Add(_Point1);
                    IPoint3D _Point2 = geomItemFactory.CreatePoint(laserNumber, 0, ((DataModel.Universal.FacadeData)model).BayLength);
                    _Points.Add(_Point2);
                    // The third point gives the TwoBeams scheme two elements; any other scheme
                    // keeps two points and one element.
                    if (((DataModel.Universal.FacadeData)model).StaticScheme == DataModel.Universal.StaticScheme.TwoBeams)
                    {
                        IPoint3D _Point3 = geomItemFactory.CreatePoint(laserNumber, 0, ((DataModel.Universal.FacadeData)model).BayLength * 2);
                        _Points.Add(_Point3);
                    }

                    var cPoint = _Points[0];

                    ISegment3D _Segment;
                    IElement1D _Element1D;

                    // Builds Count - 1 elements that chain consecutive points, and cPoint moves
                    // forward so each element starts where the previous one ended.
                    for (int i = 0; i < _Points.Count - 1; i++)
                    {
                        var nPoint = _Points[i + 1];
                        _Segment = geomItemFactory.CreateLineSegment(cPoint, nPoint);
                        _Element1D = structItemFactory.CreateElement1D();
                        _Element1D.LineSegment = _Segment;
                        // Both ends share one section, and the stiffness flag is true only when
                        // StiffForDefl is Effective.
                        _Element1D.CrossSectionBegin = _Element1D.CrossSectionEnd = GetOrAddCrossSection(_profile.Name, _profilesSections, materialElasticity, ((DataModel.Universal.FacadeData)model).CalculationSettings.StiffForDefl == DataModel.Purlins.StiffnessesType.Effective, ((DataModel.Universal.FacadeData)model).CountryCode);
                        elements.Add(_Element1D);
                        cPoint = nPoint;
                    }

                    var myLine = structItemFactory.CreateMember1D();
                    myLine.Elements1D = elements;
                    // The member's Geometry is read on the next step, only after CreateGeometry
                    // has been called on it.
                    CreateGeometry(myLine, geomItemFactory);
                    //Line geometry add
                    surfaceLocation.Add(laserNumber, myLine.Geometry);
                    laserNumber++;



                    SetName(myLine, "Profile");
                    // A support node goes on every point, including the inner support of a two-bay
                    // beam. RX is fixed, RY and RZ are free; X (across the member, the wind's direction)
                    // is held everywhere and Y is free, so the member is a simple or continuous beam.
                    for (int i = 0; i < _Points.Count; i++)
                    {
                        IPointSupportNode node = structItemFactory.CreatePointSupportNode();
                        node.GeoPoint = _Points[i];
                        // Nodes are named 1 to n along the member, so a TwoBeams member gets nodes
                        // 1, 2 and 3.
                        node.Name = (i + 1).ToString();
                        node.SupportTypeRX = CI.StructModel.Structure.SupportTypeInDirrection.Yes;
                        node.SupportTypeRY = CI.StructModel.Structure.SupportTypeInDirrection.Nothing;
                        node.SupportTypeRZ = CI.StructModel.Structure.SupportTypeInDirrection.Nothing;
                        // Z starts as held and is released only for the first node (i == 0). Under
                        // TwoBeams this leaves Z free at node 1 and held at nodes 2 and 3.
                        node.SupportTypeZ = CI.StructModel.Structure.SupportTypeInDirrection.Yes;
                        if (i == 0)
                        {
                            node.SupportTypeZ = CI.StructModel.Structure.SupportTypeInDirrection.Nothing;
                        }

                        node.SupportTypeY = CI.StructModel.Structure.SupportTypeInDirrection.Nothing;
                        node.SupportTypeX = CI.StructModel.Structure.SupportTypeInDirrection.Yes;

                    }

                }


                // The member container feeds the geometry array used for point loads, and the load
                // case container goes to the point-load builder.
                var cont_elements1d = structuralModel.ContainerStorage.GetContainer<IMember1D>();
                var cont_loadCases = structuralModel.ContainerStorage.GetContainer<ILoadCase>();

                var loadGroups = loadItemFactory.RefreshLoadGroupsCache();

                //Create Load cases
                ILoadCase loadCase;
                //Dead - standard
                loadCase = loadItemFactory.CreateLoadCase(1);
                // Created with number 1 and also stored under key 1 in loadCaseDictionary; the
                // caller's map gets SW for it.
                loadCase.LoadType = LoadCaseType.Total;
                loadCase.Type = CI.StructModel.Loading.LoadCaseSubType.Load_dead_include_self_weightA1_A2;
                loadCase.Variable = CI.StructModel.Loading.VariableType.Long_Dead;
                loadCase.LoadGroup = loadGroups["Dead"];
                SetName(loadCase, "Dead");
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.SW);

                loadCaseDictionary.Add(1, loadCase);

                //Dead - excluded
                loadCase = loadItemFactory.CreateLoadCase();
                // Created without an explicit number and stored under key 2; the caller's map gets
                // Dead for it.
                loadCase.LoadType = LoadCaseType.Total;
                loadCase.Type = CI.StructModel.Loading.LoadCaseSubType.Load_dead_exclude_self_weight;
                loadCase.Variable = CI.StructModel.Loading.VariableType.Long_Dead;
                loadCase.LoadGroup = loadGroups["Dead"];
                SetName(loadCase, "Dead-excluded");
                loadCaseDictionary.Add(2, loadCase);
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.Dead);


                /******Live load +******/
                loadCase = loadItemFactory.CreateLoadCase(7);
                // Created with number 7; every wind line load in the next loop goes into this
                // case.
                loadCase.LoadType = LoadCaseType.Simple;
                loadCase.Type = CI.StructModel.Loading.LoadCaseSubType.NaN;
                loadCase.Variable = CI.StructModel.Loading.VariableType.Var_Accompaining;
                loadCase.LoadGroup = loadGroups["Temporary"];
                SetName(loadCase, "Wind +");
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.WPw);
                loadCaseDictionary.Add(7, loadCase);


                foreach (var polyLine in surfaceLocation)
                {
                    // The line load is WindPressure times LoadWidth. For example, 0.8 × 1.5 gives
                    // 1.2 per unit length, applied in local X with start and end positions 0.0 and
                    // 1.0 on every member line.
                    BuildLoadOnLine(loadItemFactory, loadCase, ((DataModel.Universal.FacadeData)model).WindPressure * ((DataModel.Universal.FacadeData)model).LoadWidth, polyLine.Value, 0.0, 1.0, Pelvilor.CalcController.Purlins.StructuralModelBuilder.Direction.X, LoadDirection.Local);
                }


                /*****Live load -******/
                loadCase = loadItemFactory.CreateLoadCase(8);
                loadCase.LoadType = LoadCaseType.Simple;
                loadCase.Type = CI.StructModel.Loading.LoadCaseSubType.NaN;
                loadCase.Variable = CI.StructModel.Loading.VariableType.Var_Accompaining;
                loadCase.LoadGroup = loadGroups["Temporary"];
                SetName(loadCase, "Wind -");
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.WUw);
                loadCaseDictionary.Add(8, loadCase);

                foreach (var polyLine in surfaceLocation)
                {

                    // The uplift product is negated, so a positive WindUplift of 0.6 with
                    // LoadWidth 1.5 gives -0.9, acting opposite to the pressure case.
                    BuildLoadOnLine(loadItemFactory, loadCase, -((DataModel.Universal.FacadeData)model).WindUplift * ((DataModel.Universal.FacadeData)model).LoadWidth, polyLine.Value, 0.0, 1.0, Pelvilor.CalcController.Purlins.StructuralModelBuilder.Direction.X, LoadDirection.Local);
                }


                //Live load +50%
                loadCase = loadItemFactory.CreateLoadCase();
                // This case and the next one get map entries and names, but no line load is added
                // to them here.
                loadCase.LoadType = LoadCaseType.Simple;
                loadCase.Type = CI.StructModel.Loading.LoadCaseSubType.NaN;
                loadCase.Variable = CI.StructModel.Loading.VariableType.Var_Accompaining;
                loadCase.LoadGroup = loadGroups["Temporary"];
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.LineLoad_Wind_pressure2);
                SetName(loadCase, "Wind +50% ");

                //Live load -50%
                loadCase = loadItemFactory.CreateLoadCase();
                loadCase.LoadType = LoadCaseType.Simple;
                loadCase.Type = CI.StructModel.Loading.LoadCaseSubType.NaN;
                loadCase.Variable = CI.StructModel.Loading.VariableType.Var_Accompaining;
                loadCase.LoadGroup = loadGroups["Temporary"];
                loadCaseSM_ToTypeLoadCaseMap.Add(loadCase.Id, TypeOfLoadCase.LineLoad_Wind_suction2);
                SetName(loadCase, "Wind -50%");

                // Takes the geometry of every member in the model's container, in container order.
                var loadCasesArray = cont_elements1d.Select(member => member.Geometry).ToArray();

                //Loads MLP and MLM
                bool effectiveStiffness = true;
                // Point loads are built only when IsLoadForces is set, and effectiveStiffness
                // stays true for both calls.
                if (((DataModel.Universal.FacadeData)model).IsLoadForces)
                {
                    // The first pass uses Value with TypeOfLoadCase01 and takes its sign from
                    // loadForce; the second pass uses Value2 with TypeOfLoadCase02 and loadForce2.
                    StructuralModelBuilder.BuildPointsLoadsOnLine(loadItemFactory, cont_loadCases, loadCasesArray, ((DataModel.Universal.FacadeData)model).LoadForces, loadCaseSM_ToTypeLoadCaseMap, (loadForce) => (double)(loadForce.Value), (loadForce) => loadForce.TypeOfLoadCase01.GetTypeOfLoadCase(effectiveStiffness, (model as DataModel.Universal.FacadeData).CountryCode), this.loadForce
                    );
                    StructuralModelBuilder.BuildPointsLoadsOnLine(loadItemFactory, cont_loadCases, loadCasesArray, ((DataModel.Universal.FacadeData)model).LoadForces, loadCaseSM_ToTypeLoadCaseMap, (loadForce) => (double)(loadForce.Value2), (loadForce) => loadForce.TypeOfLoadCase02.GetTypeOfLoadCase(effectiveStiffness, (model as DataModel.Universal.FacadeData).CountryCode), this.loadForce2
                    );
                }



                // The finally block still runs before the caller receives this object.
                return serviceInputParam;
            }
            finally
            {

                // Runs on success and on failure, deselecting before the transaction is closed.
                mssManipulator.DeselectAll(serviceInputParam.StructuralModel);
                structuralModel.ContainerStorage.EndTransaction();
            }
        }
        /// <summary>
        /// Throws for every call.
        /// </summary>
        public override IServiceInputParam Build(object model, string projectWorkingPath, out IDictionary<IElement1D, ICrossSection> effectiveStiffnesses)
        {
            throw new NotSupportedException();
        }
        private static class mssManipulator
        {
            // The structural model keeps no selection of its own, so nothing is left selected.
            internal static void DeselectAll(CI.StructModel.IStructuralModel model)
            {
            }
        }
        /// <summary>
        /// Passed to the first point-load pass as its sign function.
        /// </summary>
        private double loadForce(DataModel.Purlins.LoadForce loadForce)
        {
            return LoadForceSign(loadForce.TypeOfLoadCase01);
        }
        /// <summary>
        /// Passed to the second point-load pass as its sign function.
        /// </summary>
        private double loadForce2(DataModel.Purlins.LoadForce loadForce)
        {
            return LoadForceSign(loadForce.TypeOfLoadCase02);
        }
        /// <summary>
        /// Returns 1 for Symmetrical and -1 for every other value.
        /// </summary>
        private double LoadForceSign(TypeOfUILoadCase tc)
        {
            if (tc == TypeOfUILoadCase.Symmetrical) return 1;
            return -1;
        }
    }
}
