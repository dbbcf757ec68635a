/*
 * Turns a UniversalData model into a structural analysis model, and fills the caller's map from
 * load case id to TypeOfLoadCase. Build opens one storage transaction and creates a single steel
 * material and a cached cross-section. For each member, PointsBuilderMethod orders the member's
 * nodes, and FindIfExistPoint reuses any existing point within tolerance, so members that meet
 * share a node. Build then adds elements, supports and hinges, choosing end conditions by
 * comparing each member's LevelOfCalculation with the members one level above. Finally it creates
 * the fixed and wind load cases and fills them with self-weight, point forces and zone line loads,
 * which CreateLoad builds.
 */
using CI;
using CI.Geometry3D;
using GALVENO.Services.Common;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Common;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Builds the model for the universal layout only. The inherited Build overload with an out
    /// parameter and Equals both throw NotSupportedException, so callers must use the five-argument
    /// Build.
    /// </summary>
    public class UniversalModelStructuralModelBuilder: Purlins.StructuralModelBuilder, IEquatable<UniversalModelStructuralModelBuilder>
    {
        public UniversalModelStructuralModelBuilder()
        {
        }

        /// <summary>
        /// Preferred profile designation. It is used both as the section designation and as the key
        /// for the self-weight lookup in profileWeight. When profileWeight lacks this key, a
        /// country-dependent fallback name is used in both places.
        /// </summary>
        public static string CssCalculatedName = "C120X45X2,5";

        /// <summary>
        /// pointsOnMember must hold an entry for every member Id, and profileWeight must hold the
        /// chosen designation, or the dictionary indexers throw KeyNotFoundException. The
        /// loadCaseSM_ToTypeLoadCaseMap is only added to, never reassigned. Its Add calls throw
        /// ArgumentException if the caller's map already holds ids 1 to 5 or 7 to 9.
        /// </summary>
        public IServiceInputParam Build(object model, string projectWorkingPath, IDictionary<int, List<MemberImportantPoint>> pointsOnMember, IDictionary<string, double> profileWeight, ref IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {

            // A null model or a model of another type both end here, before any transaction is
            // opened.
            UniversalData universalModel = model as UniversalData;
            if (universalModel == null)
            {
                throw new ArgumentNullException("Неизвестный тип модели");
            }

            IServiceInputParam inputParam = CreateServiceInputParam(projectWorkingPath);

            IStructuralModel structuralModel = inputParam.StructuralModel;
            IGeomItemFactory3D geomItemFactory = structuralModel.GeomItemFactory;
            IStructureItemFactory structureItemFactory = structuralModel.StructureItemFactory;
            ILoadingItemFactory loadingFactory = structuralModel.LoadingFactory;
            // Enumerable.Max throws InvalidOperationException on an empty Members list. That
            // happens before the transaction starts, so the finally block does not run for it.
            int maxLevel = universalModel.Geometry.Members.Max((MemberData member) => member.LevelOfCalculation);
            // Members on this level are treated as the top of the hierarchy and get fully fixed
            // ends further down.
            int highestLevel = maxLevel;
            try
            {
                // Everything created below belongs to this transaction. The finally block ends it
                // whether Build returns or throws.
                structuralModel.ContainerStorage.BeginTransaction(CI.DataModel.TransactionType.Execution);
                double yieldStrength;
                double elasticModulus;
                // Yield strength and elastic modulus come from the profile catalogue of the
                // model's country. The one steel material built from them is shared by every
                // section.
                DataTools.ReadYieldAndModulus(ProfilesZ.GetInstance(universalModel.CountryCode), out yieldStrength, out elasticModulus);

                IMatSteel steel = structuralModel.MaterialFactory.CreateMatSteel(yieldStrength, elasticModulus);

                // Shared across all members. FindIfExistPoint appends new points here, so later
                // members find and reuse nodes created by earlier ones.
                IList<IPoint3D> points = new List<IPoint3D>();

                IDictionary<TypeOfLoadCase, ILoadCase> loadCases = new Dictionary<TypeOfLoadCase, ILoadCase>();

                // Cross-section cache keyed by designation, filled by GetOrAddCrossSection.
                Dictionary<string, ICrossSection> sections = new Dictionary<string, ICrossSection>();

                // Member Id to the polyline of its built member. The load steps below look up a
                // member's line geometry through this map, so a duplicate member Id makes Add
                // throw.
                Dictionary<int, IPolyLine3D> idMemberPointRelation = new Dictionary<int, IPolyLine3D>();

                // Designation choice: the preferred name is kept when profileWeight has it.
                // Otherwise a non-ES model uses "C120X45X2" and an ES model uses "CR120x45x2". The
                // self-weight lookup later applies the same rule.
                string designation = UniversalModelStructuralModelBuilder.CssCalculatedName;
                if (universalModel.CountryCode != CountryCode.ES)
                {
                    if (!profileWeight.ContainsKey(UniversalModelStructuralModelBuilder.CssCalculatedName))
                    {
                        designation = "C120X45X2";
                    }
                }
                else if (!profileWeight.ContainsKey(UniversalModelStructuralModelBuilder.CssCalculatedName))
                {
                    designation = "CR120x45x2";
                }

                foreach (MemberData memberData in universalModel.Geometry.Members)
                {
                    List<IElement1D> element1DS = new List<IElement1D>();
                    // Nodes arrive sorted by position along the member. Item2 marks strut nodes.
                    IList<(IPoint3D, bool)> tuples = this.PointsBuilderMethod(geomItemFactory, memberData, points, pointsOnMember, universalModel.Geometry.Width, universalModel.Geometry.Length);
                    List<(double, double, bool)> segments;
                    List<MemberImportantPoint> importantPoints = pointsOnMember[memberData.Id].Distinct((MemberImportantPoint first, MemberImportantPoint second) => first.BeginPos == second.BeginPos).Where((MemberImportantPoint importantPoint) => !importantPoint.FromPointForces).ToList<MemberImportantPoint>();
                    segments = UniversalModuleController.GetSegments(importantPoints, memberData);
                    // Each consecutive pair of nodes becomes one element, so n nodes give n-1
                    // elements. A member with a single node gets no elements.
                    ValueTuple<IPoint3D, bool> item = tuples[0];
                    for (int i = 0; i < tuples.Count - 1; i++)
                    {
                        ValueTuple<IPoint3D, bool> nextNode = tuples[i + 1];
                        ILineSegment3D lineSegment3D = geomItemFactory.CreateLineSegment(item.Item1, nextNode.Item1);
                        IElement1D referenceBegin = structureItemFactory.CreateElement1D();
                        referenceBegin.LineSegment = lineSegment3D;
                        // All elements share one cross-section object, cached in sections by
                        // designation. StiffForDefl set to Effective is passed on when the
                        // section is first created.
                        referenceBegin.CrossSectionBegin = (referenceBegin.CrossSectionEnd = GetOrAddCrossSection(designation, sections, steel, universalModel.CalculationSettings.StiffForDefl == StiffnessesType.Effective, universalModel.CountryCode));
                        element1DS.Add(referenceBegin);
                        // The end node of this element becomes the start node of the next, so the
                        // elements form one continuous chain.
                        item = nextNode;
                    }
                    IMember1D member1D = structureItemFactory.CreateMember1D();
                    member1D.Elements1D = element1DS;
                    // Geometry is read only after Recomputation has run on the assigned element
                    // list.
                    member1D.Recomputation(geomItemFactory);
                    idMemberPointRelation.Add(memberData.Id, member1D.Geometry);
                    member1D.SetName(memberData.Name);
                    // Only interior nodes are examined here (k runs from 1 to Count-2). The two
                    // end nodes get their supports or hinges in the level logic below.
                    if (universalModel.Supports != null)
                    {
                        for (int k = 1; k < tuples.Count - 1; k++)
                        {
                            ValueTuple<IPoint3D, bool> tuple = tuples[k];
                            foreach (Support support in universalModel.Supports)
                            {
                                // Support positions are stored as fractions of the plan size, so
                                // they are scaled by Width and Length before being compared with
                                // node coordinates at a 1E-10 tolerance. For example, X.Position
                                // 0.5 with Width 12 matches a node at X = 6.
                                if ((support.X.Position * universalModel.Geometry.Width).IsEqual(tuple.Item1.X, 1E-10) && (support.Y.Position * universalModel.Geometry.Length).IsEqual(tuple.Item1.Y, 1E-10))
                                {
                                    IPointSupportNode pointSupportNode = structureItemFactory.CreatePointSupportNode();
                                    pointSupportNode.GeoPoint = tuple.Item1;
                                    // All six directions start free. The letters and digits in
                                    // SupportType then fix directions. X or 1 fixes X. Y or 2
                                    // fixes the model's Z. Z or 3 fixes both Y and X. Rotations
                                    // stay free.
                                    pointSupportNode.SupportTypeX = SupportTypeInDirrection.Free;
                                    pointSupportNode.SupportTypeY = SupportTypeInDirrection.Free;
                                    pointSupportNode.SupportTypeZ = SupportTypeInDirrection.Free;
                                    pointSupportNode.SupportTypeRX = SupportTypeInDirrection.Free;
                                    pointSupportNode.SupportTypeRY = SupportTypeInDirrection.Free;
                                    pointSupportNode.SupportTypeRZ = SupportTypeInDirrection.Free;
                                    if (support.SupportType.Contains('X'))
                                    {
                                        pointSupportNode.SupportTypeX = SupportTypeInDirrection.Supported;
                                    }
                                    if (support.SupportType.Contains('Y'))
                                    {
                                        pointSupportNode.SupportTypeZ = SupportTypeInDirrection.Supported;
                                    }
                                    if (support.SupportType.Contains('Z'))
                                    {
                                        pointSupportNode.SupportTypeY = SupportTypeInDirrection.Supported;
                                        pointSupportNode.SupportTypeX = SupportTypeInDirrection.Supported;
                                    }
                                    if (support.SupportType.Contains('1'))
                                    {
                                        pointSupportNode.SupportTypeX = SupportTypeInDirrection.Supported;
                                    }
                                    if (support.SupportType.Contains('2'))
                                    {
                                        pointSupportNode.SupportTypeZ = SupportTypeInDirrection.Supported;
                                    }
                                    if (support.SupportType.Contains('3'))
                                    {
                                        pointSupportNode.SupportTypeY = SupportTypeInDirrection.Supported;
                                        pointSupportNode.SupportTypeX = SupportTypeInDirrection.Supported;
                                    }
                                }
                            }
                            // Strut nodes get their own support node that fixes one translation
                            // only. A horizontal member gets Y fixed; any other member gets X
                            // fixed.
                            if (tuple.Item2)
                            {
                                IPointSupportNode strutSupport = structureItemFactory.CreatePointSupportNode();
                                strutSupport.GeoPoint = tuple.Item1;
                                strutSupport.SupportTypeX = SupportTypeInDirrection.Free;
                                strutSupport.SupportTypeY = SupportTypeInDirrection.Free;
                                strutSupport.SupportTypeZ = SupportTypeInDirrection.Free;
                                strutSupport.SupportTypeRX = SupportTypeInDirrection.Free;
                                strutSupport.SupportTypeRY = SupportTypeInDirrection.Free;
                                strutSupport.SupportTypeRZ = SupportTypeInDirrection.Free;
                                if (memberData.IsHorizontal())
                                {
                                    strutSupport.SupportTypeY = SupportTypeInDirrection.Supported;
                                }
                                else
                                {
                                    strutSupport.SupportTypeX = SupportTypeInDirrection.Supported;
                                }
                            }
                        }
                    }
                    // Top-level members get both end nodes fixed in all three translations. One
                    // rotation is also fixed at each end: RX for a horizontal member and RY
                    // otherwise. RZ stays free.
                    if (memberData.LevelOfCalculation == highestLevel)
                    {
                        IPointSupportNode endSupport = structureItemFactory.CreatePointSupportNode();
                        endSupport.GeoPoint = tuples[0].Item1;
                        endSupport.SupportTypeRX = endSupport.SupportTypeRZ = SupportTypeInDirrection.Free;
                        endSupport.SupportTypeRY = SupportTypeInDirrection.Free;
                        if (memberData.IsHorizontal())
                        {
                            endSupport.SupportTypeRX = SupportTypeInDirrection.Supported;
                        }
                        else
                        {
                            endSupport.SupportTypeRY = SupportTypeInDirrection.Supported;
                        }
                        endSupport.SupportTypeX = SupportTypeInDirrection.Supported;
                        endSupport.SupportTypeY = (endSupport.SupportTypeZ = SupportTypeInDirrection.Supported);
                        // The variable is reused for the second node. The first support is already
                        // created through the factory, so reassigning the local does not discard
                        // it.
                        endSupport = structureItemFactory.CreatePointSupportNode();
                        endSupport.GeoPoint = tuples[tuples.Count - 1].Item1;
                        endSupport.SupportTypeRX = endSupport.SupportTypeRZ = SupportTypeInDirrection.Free;
                        endSupport.SupportTypeRY = SupportTypeInDirrection.Free;
                        endSupport.SupportTypeX = SupportTypeInDirrection.Supported;
                        endSupport.SupportTypeY = (endSupport.SupportTypeZ = SupportTypeInDirrection.Supported);
                        if (memberData.IsHorizontal())
                        {
                            endSupport.SupportTypeRX = SupportTypeInDirrection.Supported;
                        }
                        else
                        {
                            endSupport.SupportTypeRY = SupportTypeInDirrection.Supported;
                        }
                    }
                    else
                    {
                        // Lower-level members look only at members exactly one level higher to
                        // decide whether each end rests on one of them.
                        List<MemberData> membersAbove = universalModel.Geometry.Members.Where((MemberData other) => other.LevelOfCalculation == memberData.LevelOfCalculation + 1).ToList<MemberData>();
                        bool beginOnMemberAbove = false;
                        bool endOnMemberAbove = false;
                        // A horizontal member compares X coordinates only, and any other member
                        // compares Y coordinates only. The end check runs only when the begin
                        // check fails, so one member above can set at most one flag per pass.
                        // Example: a horizontal member spanning X 0 to 10, with a member above
                        // beginning at X 0, gets beginOnMemberAbove; its end stays unflagged
                        // unless another member above ends at X 10.
                        foreach (MemberData memberAbove in membersAbove)
                        {
                            Point aboveBeginPoint = new Point
                            {
                                X = memberAbove.X1.Position * universalModel.Geometry.Width,
                                Y = memberAbove.Y1.Position * universalModel.Geometry.Length
                            };
                            Point aboveEndPoint = new Point
                            {
                                X = memberAbove.X2.Position * universalModel.Geometry.Width,
                                Y = memberAbove.Y2.Position * universalModel.Geometry.Length
                            };
                            if (memberData.IsHorizontal())
                            {
                                if (tuples[0].Item1.X.IsEqual(aboveBeginPoint.X, 1E-10))
                                {
                                    beginOnMemberAbove = true;
                                }
                                else
                                {
                                    IPoint3D lastNode = tuples[tuples.Count - 1].Item1;
                                    if (lastNode.X.IsEqual(aboveEndPoint.X, 1E-10))
                                    {
                                        endOnMemberAbove = true;
                                    }
                                }
                            }
                            else if (tuples[0].Item1.Y.IsEqual(aboveBeginPoint.Y, 1E-10))
                            {
                                beginOnMemberAbove = true;
                            }
                            else
                            {
                                IPoint3D lastNode = tuples[tuples.Count - 1].Item1;
                                if (lastNode.Y.IsEqual(aboveEndPoint.Y, 1E-10))
                                {
                                    endOnMemberAbove = true;
                                }
                            }
                        }
                        // An end not resting on a member above gets a support fixing all
                        // translations with rotations free. An end that does rest on one gets a
                        // hinge on the member, with RY and RZ released instead of a support.
                        if (!beginOnMemberAbove)
                        {
                            IPointSupportNode beginSupport = structureItemFactory.CreatePointSupportNode();
                            ValueTuple<IPoint3D, bool> endNode = tuples[0];
                            beginSupport.GeoPoint = endNode.Item1;
                            beginSupport.SupportTypeRX = beginSupport.SupportTypeRZ = SupportTypeInDirrection.Free;
                            beginSupport.SupportTypeRY = SupportTypeInDirrection.Free;
                            beginSupport.SupportTypeX = SupportTypeInDirrection.Supported;
                            beginSupport.SupportTypeY = (beginSupport.SupportTypeZ = SupportTypeInDirrection.Supported);
                        }
                        else
                        {
                            IHingeElement1D beginHinge = structureItemFactory.CreateHingeElement1D();
                            beginHinge.HingeTypeRY = HingeTypeInDirrection.Free;
                            beginHinge.HingeTypeRZ = HingeTypeInDirrection.Free;
                            member1D.HingeBegin = beginHinge;
                        }
                        if (!endOnMemberAbove)
                        {
                            IPointSupportNode endSupport = structureItemFactory.CreatePointSupportNode();
                            ValueTuple<IPoint3D, bool> endNode = tuples[tuples.Count - 1];
                            endSupport.GeoPoint = endNode.Item1;
                            endSupport.SupportTypeRX = endSupport.SupportTypeRZ = SupportTypeInDirrection.Free;
                            endSupport.SupportTypeRY = SupportTypeInDirrection.Free;
                            endSupport.SupportTypeX = SupportTypeInDirrection.Supported;
                            endSupport.SupportTypeY = (endSupport.SupportTypeZ = SupportTypeInDirrection.Supported);
                        }
                        else
                        {
                            IHingeElement1D endHinge = structureItemFactory.CreateHingeElement1D();
                            endHinge.HingeTypeRY = HingeTypeInDirrection.Free;
                            endHinge.HingeTypeRZ = HingeTypeInDirrection.Free;
                            member1D.HingeEnd = endHinge;
                        }
                    }
                }
                IPolyLine3D[] polylines = structuralModel.ContainerStorage.GetContainer<IMember1D>().Select((IMember1D member) => member.Geometry).ToArray<IPolyLine3D>();
                // The LG1, LG2 and LG4 keys used below must be present in the group dictionary
                // returned here, or the indexer throws.
                IDictionary<string, ILoadGroup> loadGroups = loadingFactory.InitializeLoadGroup();
                IDictionary<TypeOfLoadCase, double> mainLoads = LoadAreaHelper.GetMainLoads(universalModel);
                IDictionary<TypeOfLoadCase, double> edgeLoads = LoadAreaHelper.GetEdgeLoads(universalModel);
                IDictionary<TypeOfLoadCase, double> uniformLoads = LoadAreaHelper.GetUniformLoads(universalModel);
                IDictionary<TypeOfLoadCase, double> uniformEdgeLoads = LoadAreaHelper.GetUniformLoads(universalModel);

                // Case ids 1 to 5 and 7 to 9 are created. Each one is registered both in the
                // caller's id map and in loadCases, keyed by TypeOfLoadCase. Every key in
                // mainLoads and uniformLoads must have a case in loadCases, or the lookups in the
                // zone loop throw KeyNotFoundException.
                ILoadCase sectionReactionCase = loadingFactory.CreateLoadCase(1);
                sectionReactionCase.LoadType = LoadCaseType.Fixed;
                sectionReactionCase.Type = LoadCaseSubType.Dead;
                sectionReactionCase.Variable = VariableType.Center_of_shear_SV2;
                sectionReactionCase.LoadGroup = loadGroups["LG1"];
                sectionReactionCase.SetName("Максимальный изгибающий момент в плоскости стенки");
                loadCaseSM_ToTypeLoadCaseMap.Add(sectionReactionCase.Id, TypeOfLoadCase.TypicalMomentM3);
                loadCases.Add(TypeOfLoadCase.TypicalMomentM3, sectionReactionCase);
                // Self-weight is looked up with the same key rule as the section designation. If
                // the fallback key is also missing, the indexer throws KeyNotFoundException.
                double selfWeight = 0.0;
                if (profileWeight.ContainsKey(UniversalModelStructuralModelBuilder.CssCalculatedName))
                {
                    selfWeight = profileWeight[UniversalModelStructuralModelBuilder.CssCalculatedName];
                }
                else if (universalModel.CountryCode != CountryCode.ES)
                {
                    selfWeight = profileWeight["C120X45X2"];
                }
                else
                {
                    selfWeight = profileWeight["CR120x45x2"];
                }
                // Self-weight goes only into case 1, as a line load over the whole member
                // (relative 0.0 to 1.0) in local Z.
                foreach (MemberData memberData in universalModel.Geometry.Members)
                {
                    BuildLoadOnLine(loadingFactory, sectionReactionCase, selfWeight, idMemberPointRelation[memberData.Id], 0.0, 1.0, Direction.Y, LoadDirection.LD_Z_Loc);
                }
                sectionReactionCase = loadingFactory.CreateLoadCase(2);
                sectionReactionCase.LoadType = LoadCaseType.Fixed;
                sectionReactionCase.Type = LoadCaseSubType.Dead;
                sectionReactionCase.Variable = VariableType.Center_of_shear_SV2;
                sectionReactionCase.LoadGroup = loadGroups["LG1"];
                sectionReactionCase.SetName("Максимальный крутящий момент");
                loadCaseSM_ToTypeLoadCaseMap.Add(sectionReactionCase.Id, TypeOfLoadCase.TypicalTorsionMx);
                loadCases.Add(TypeOfLoadCase.TypicalTorsionMx, sectionReactionCase);
                sectionReactionCase = loadingFactory.CreateLoadCase(3);
                sectionReactionCase.LoadType = LoadCaseType.Fixed;
                sectionReactionCase.Type = LoadCaseSubType.Dead;
                sectionReactionCase.Variable = VariableType.Center_of_shear_SV2;
                sectionReactionCase.LoadGroup = loadGroups["LG1"];
                sectionReactionCase.SetName("Максимальный изгибающий момент в плоскости полки");
                loadCaseSM_ToTypeLoadCaseMap.Add(sectionReactionCase.Id, TypeOfLoadCase.TypicalMomentM2);
                loadCases.Add(TypeOfLoadCase.TypicalMomentM2, sectionReactionCase);
                sectionReactionCase = loadingFactory.CreateLoadCase(4);
                sectionReactionCase.LoadType = LoadCaseType.MainCasesAndCombinations;
                sectionReactionCase.Type = LoadCaseSubType.Wind_no_1;
                sectionReactionCase.Variable = VariableType.Angle;
                sectionReactionCase.LoadGroup = loadGroups["LG2"];
                sectionReactionCase.SetName("Wind Xp");
                loadCaseSM_ToTypeLoadCaseMap.Add(sectionReactionCase.Id, TypeOfLoadCase.Xp);
                loadCases.Add(TypeOfLoadCase.Xp, sectionReactionCase);
                sectionReactionCase = loadingFactory.CreateLoadCase(5);
                sectionReactionCase.LoadType = LoadCaseType.MainCasesAndCombinations;
                sectionReactionCase.Type = LoadCaseSubType.Wind_no_1;
                sectionReactionCase.Variable = VariableType.Angle;
                sectionReactionCase.LoadGroup = loadGroups["LG2"];
                sectionReactionCase.SetName("Wind Xm");
                // Case 5 is registered under Xm, Yp or Ym depending on LoadingArea. For any other
                // LoadingArea value, the case is created but added to neither map.
                switch (universalModel.LoadingArea)
                {
                    case LoadingArea.CornerX:
                        loadCaseSM_ToTypeLoadCaseMap.Add(sectionReactionCase.Id, TypeOfLoadCase.Xm);
                        loadCases.Add(TypeOfLoadCase.Xm, sectionReactionCase);
                        break;
                    case LoadingArea.CornerY:
                        loadCaseSM_ToTypeLoadCaseMap.Add(sectionReactionCase.Id, TypeOfLoadCase.Yp);
                        loadCases.Add(TypeOfLoadCase.Yp, sectionReactionCase);
                        break;
                    case LoadingArea.CornerXY:
                        loadCaseSM_ToTypeLoadCaseMap.Add(sectionReactionCase.Id, TypeOfLoadCase.Ym);
                        loadCases.Add(TypeOfLoadCase.Ym, sectionReactionCase);
                        break;
                }
                sectionReactionCase = loadingFactory.CreateLoadCase(7);
                sectionReactionCase.LoadType = LoadCaseType.MainCasesAndCombinations;
                sectionReactionCase.Type = LoadCaseSubType.Wind_no_1;
                sectionReactionCase.Variable = VariableType.Auto;
                sectionReactionCase.LoadGroup = loadGroups["LG4"];
                sectionReactionCase.SetName("Pressure Qp");
                loadCaseSM_ToTypeLoadCaseMap.Add(sectionReactionCase.Id, TypeOfLoadCase.PressureQp);
                loadCases.Add(TypeOfLoadCase.PressureQp, sectionReactionCase);
                sectionReactionCase = loadingFactory.CreateLoadCase(8);
                sectionReactionCase.LoadType = LoadCaseType.MainCasesAndCombinations;
                sectionReactionCase.Type = LoadCaseSubType.Wind_no_1;
                sectionReactionCase.Variable = VariableType.Auto;
                sectionReactionCase.LoadGroup = loadGroups["LG4"];
                sectionReactionCase.SetName("Suction Qm");
                loadCaseSM_ToTypeLoadCaseMap.Add(sectionReactionCase.Id, TypeOfLoadCase.SuctionQm);
                loadCases.Add(TypeOfLoadCase.SuctionQm, sectionReactionCase);
                sectionReactionCase = loadingFactory.CreateLoadCase(9);
                sectionReactionCase.LoadType = LoadCaseType.MainCasesAndCombinations;
                sectionReactionCase.Type = LoadCaseSubType.Wind_no_1;
                sectionReactionCase.Variable = VariableType.Von_Mises_stress;
                sectionReactionCase.LoadGroup = loadGroups["LG4"];
                sectionReactionCase.SetName("Effective Normal Stress eqN");
                loadCaseSM_ToTypeLoadCaseMap.Add(sectionReactionCase.Id, TypeOfLoadCase.EffectiveNormalStressEqN);
                loadCases.Add(TypeOfLoadCase.EffectiveNormalStressEqN, sectionReactionCase);
                // Each non-zero Value is placed in PressureQp, and each non-zero Value2 is placed,
                // negated, in SuctionQm. Positions are relative and cumulative, so the order of
                // PointForces matters. With a member length of 6 and DistanceToPrevious of 1.5
                // then 3, the loads sit at 0.25 and 0.75.
                if (universalModel.IsLoadForces)
                {
                    foreach (MemberData memberData in universalModel.Geometry.Members)
                    {
                        double position = 0.0;
                        IPolyLine3D memberPolyLine = idMemberPointRelation[memberData.Id];
                        double memberLength = GeomOperation.GetLength(memberPolyLine);
                        foreach (PointForce pointForce in universalModel.PointForces.Where((PointForce force) => force.MemberId == memberData.Id))
                        {
                            if (!pointForce.Value.IsEqual(0.0, 1E-10))
                            {
                                BuildPointLoadOnLine(loadingFactory, loadCases[TypeOfLoadCase.PressureQp], memberPolyLine, position + pointForce.DistanceToPrevious / memberLength, pointForce.Value, Direction.Z);
                            }
                            if (!pointForce.Value2.IsEqual(0.0, 1E-10))
                            {
                                BuildPointLoadOnLine(loadingFactory, loadCases[TypeOfLoadCase.SuctionQm], memberPolyLine, position + pointForce.DistanceToPrevious / memberLength, -pointForce.Value2, Direction.Z);
                            }
                            // The position advances even for a force whose values are both zero,
                            // so the forces after it keep their places.
                            position += pointForce.DistanceToPrevious / memberLength;
                        }
                    }
                }
                // For every member, each load type in mainLoads and in uniformLoads is applied
                // once per left zone and once per right zone. CreateLoad skips zones that
                // contribute nothing.
                foreach (MemberData memberData in universalModel.Geometry.Members)
                {
                    Point memberBeginPoint = new Point
                    {
                        X = memberData.X1.Position * universalModel.Geometry.Width,
                        Y = memberData.Y1.Position * universalModel.Geometry.Length
                    };
                    Point memberEndPoint = new Point
                    {
                        X = memberData.X2.Position * universalModel.Geometry.Width,
                        Y = memberData.Y2.Position * universalModel.Geometry.Length
                    };
                    bool isHorizontal = memberData.IsHorizontal();
                    foreach (KeyValuePair<TypeOfLoadCase, double> keyValuePair in mainLoads)
                    {
                        ILoadCase loadCase = loadCases[keyValuePair.Key];
                        foreach (ZoneData zoneData in memberData.LoadWidthLeft)
                        {
                            // A local copy of the zone is passed, so each call receives its own
                            // reference.
                            ZoneData zoneDataLocal = zoneData;
                            CreateLoad(universalModel, loadingFactory, idMemberPointRelation, loadCase, mainLoads, edgeLoads, memberData, memberBeginPoint, memberEndPoint, isHorizontal, keyValuePair.Key, zoneDataLocal, true);
                        }
                        foreach (ZoneData zoneData in memberData.LoadWidthRight)
                        {
                            ZoneData zoneDataLocal = zoneData;
                            CreateLoad(universalModel, loadingFactory, idMemberPointRelation, loadCase, mainLoads, edgeLoads, memberData, memberBeginPoint, memberEndPoint, isHorizontal, keyValuePair.Key, zoneDataLocal, false);
                        }
                    }
                    foreach (KeyValuePair<TypeOfLoadCase, double> keyValuePair in uniformLoads)
                    {
                        ILoadCase loadCase = loadCases[keyValuePair.Key];
                        foreach (ZoneData zoneData in memberData.LoadWidthLeft)
                        {
                            ZoneData zoneDataLocal = zoneData;
                            CreateLoad(universalModel, loadingFactory, idMemberPointRelation, loadCase, uniformLoads, uniformEdgeLoads, memberData, memberBeginPoint, memberEndPoint, isHorizontal, keyValuePair.Key, zoneDataLocal, true);
                        }
                        foreach (ZoneData zoneData in memberData.LoadWidthRight)
                        {
                            ZoneData zoneDataLocal = zoneData;
                            CreateLoad(universalModel, loadingFactory, idMemberPointRelation, loadCase, uniformLoads, uniformEdgeLoads, memberData, memberBeginPoint, memberEndPoint, isHorizontal, keyValuePair.Key, zoneDataLocal, false);
                        }
                    }
                }
                return inputParam;
            }
            finally
            {
                // Runs before EndTransaction, so the document settings are applied inside the same
                // transaction. This happens on both the normal and the exceptional path.
                Steel_Thin_Walled_Structures.setDocmentSettings(inputParam.StructuralModel);
                structuralModel.ContainerStorage.EndTransaction();
            }
        }

        /// <summary>
        /// Turns one loading zone on one side of a member into a line load on loadCase. special and
        /// status supply the two values that GetLoadValue chooses between for the given key; both
        /// dictionaries must contain key.
        /// </summary>
        private static void CreateLoad(UniversalData universalModel, ILoadingItemFactory loadingFactory, Dictionary<int, IPolyLine3D> idMemberPointRelation, ILoadCase loadCase, IDictionary<TypeOfLoadCase, double> special, IDictionary<TypeOfLoadCase, double> status, MemberData memberData, Point memberBeginPoint, Point memberEndPoint, bool isHorizontal, TypeOfLoadCase key, ZoneData zoneData, bool isLeft)
        {
            double loadWidth = 0.0;
            // A zone with Distance at or near zero (tolerance 1E-09) has no width and adds
            // nothing.
            if (zoneData.Distance.IsZero(1E-09))
            {
                return;
            }
            // The load width is the zone Distance scaled by the side's width from
            // MemberDataHelper. For example, Distance 0.5 with a left width of 2 gives loadWidth
            // 1.
            if (isLeft)
            {
                loadWidth = zoneData.Distance * MemberDataHelper.GetLeftLoadWidth(universalModel, memberData, zoneData);
            }
            else
            {
                loadWidth = zoneData.Distance * MemberDataHelper.GetRightLoadWidth(universalModel, memberData, zoneData);
            }
            // The load area type depends on where the member and its loaded strip lie relative to
            // the model's load areas. GetLoadValue then picks the value for that type.
            LoadAreaType type = LoadAreasCenterTestProvider.GetLoadAreaType(universalModel.LoadAreas, universalModel.Geometry.Width, universalModel.Geometry.Length, memberBeginPoint, memberEndPoint, loadWidth, isLeft);
            double loadValue = 0.0;
            loadValue = UniversalModuleController.GetLoadValue(type, special[key], status[key]);
            // A zero value produces no load object, so empty cases are not filled with zero loads.
            if (loadValue.IsEqual(0.0, 1E-10))
            {
                return;
            }
            // The line load intensity is the area value times the load width: a value of 0.8 with
            // loadWidth 1 gives 0.8. Its span runs between the zone's begin and end positions
            // mapped onto the member. It acts in local Z, with direction Y used for the torsion
            // case and Z for all others.
            BuildLoadOnLine(loadingFactory, loadCase, loadValue * loadWidth, idMemberPointRelation[memberData.Id], MemberDataHelper.GetPosition(isHorizontal, memberData, zoneData.BeginPoint.Position), MemberDataHelper.GetPosition(isHorizontal, memberData, zoneData.EndPoint.Position), (key == TypeOfLoadCase.TypicalTorsionMx) ? Direction.Y : Direction.Z, LoadDirection.LD_Z_Loc);
        }

        /// <summary>
        /// Returns the member's nodes in order along its axis. These are its non-point-force
        /// important points, one per position (so Struts[i] is the user's i-th gap, as the scene
        /// draws it), plus evenly spaced strut points, each tagged true when it comes from a
        /// strut.
        /// </summary>
        private IList<(IPoint3D, bool)> PointsBuilderMethod(IGeomItemFactory3D geomItemFactory, MemberData memberData, IList<IPoint3D> points, IDictionary<int, List<MemberImportantPoint>> pointsOnMember, double width, double length)
        {
            // Result list. Each entry pairs a point, which may be shared with other members, with
            // the strut flag of its position.
            IList<(IPoint3D, bool)> pointsOnEngineeringCentral = new List<(IPoint3D, bool)>();
            IList<(double, bool)> positions = new List<(double, bool)>();
            bool isHor = memberData.IsHorizontal();
            List<MemberImportantPoint> memberPoints = pointsOnMember[memberData.Id];
            // Point-force positions are excluded here, so point forces never split a member into
            // extra elements.
            List<MemberImportantPoint> importantPoints = memberPoints.Where((MemberImportantPoint importantPoint) => !importantPoint.FromPointForces).Distinct((MemberImportantPoint first, MemberImportantPoint second) => first.BeginPos == second.BeginPos).ToList<MemberImportantPoint>();
            for (int k = 0; k < importantPoints.Count; k++)
            {
                MemberImportantPoint memberImportantPoint = importantPoints[k];
                positions.Add((memberImportantPoint.BeginPos, false));
            }
            List<MemberImportantPoint> sortedImportantPoints = (from importantPoint in importantPoints
                                                orderby importantPoint.BeginPos
                                                select importantPoint).ToList<MemberImportantPoint>();
            // Gap i lies between the i-th and (i+1)-th sorted important points, and it receives
            // the strut count of Struts[i]. Gaps beyond Struts.Count get no struts.
            for (int i = 0; i < sortedImportantPoints.Count - 1; i++)
            {
                double beginPos = sortedImportantPoints[i].BeginPos;
                double nextBeginPos = sortedImportantPoints[i + 1].BeginPos;
                if (memberData.Struts.Any<StrutsData>())
                {
                    if (i < memberData.Struts.Count)
                    {
                        // Struts split the gap evenly. A gap from 0 to 3 with StrutsCount 2 gives
                        // spacing 1, and struts at positions 1 and 2, each flagged true.
                        double strutSpacing = (nextBeginPos - beginPos) / (memberData.Struts[i].StrutsCount + 1);
                        for (int j = 0; j < memberData.Struts[i].StrutsCount; j++)
                        {
                            IList<(double, bool)> allPositions = positions;
                            (double, bool) item = new ValueTuple<double, bool>(strutSpacing * (j + 1) + beginPos, true);
                            allPositions.Add(item);
                        }
                    }
                }
            }
            // OrderBy is a stable sort and important points were added before struts. So at equal
            // positions the important point comes first and wins the duplicate check below.
            List<(double, bool)> sortedPositions = (from position in positions
                                          orderby position.Item1
                                          select position).ToList<(double, bool)>();
            for (int l = 0; l < sortedPositions.Count; l++)
            {
                ValueTuple<double, bool> nodePosition = sortedPositions[l];
                Point offsetPoint;
                // Positions are distances along the member from its first end. A horizontal member
                // shifts X and any other member shifts Y. For example, X1.Position 0.5 with width
                // 10 and position 2 gives X = 7.
                if (isHor)
                {
                    offsetPoint = new Point
                    {
                        X = memberData.X1.Position * width + nodePosition.Item1,
                        Y = memberData.Y1.Position * length
                    };
                }
                else
                {
                    offsetPoint = new Point
                    {
                        X = memberData.X1.Position * width,
                        Y = memberData.Y1.Position * length + nodePosition.Item1
                    };
                }
                bool isNewNode = true;
                // The lookup runs before the duplicate check, so the point is taken from, or added
                // to, the shared list either way.
                IPoint3D point = this.FindIfExistPoint(points, offsetPoint, geomItemFactory);
                using (IEnumerator<ValueTuple<IPoint3D, bool>> enumerator = pointsOnEngineeringCentral.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ValueTuple<IPoint3D, bool> keptNode = enumerator.Current;
                        // A node whose X and Y already appear in this member's list (tolerance
                        // 1E-10) is dropped, keeping the first one.
                        if (keptNode.Item1.X.IsEqual(offsetPoint.X, 1E-10) && keptNode.Item1.Y.IsEqual(offsetPoint.Y, 1E-10))
                        {
                            isNewNode = false;
                            break;
                        }
                    }
                }
                if (isNewNode)
                {
                    pointsOnEngineeringCentral.Add(ValueTuple.Create<IPoint3D, bool>(point, nodePosition.Item2));
                }
            }
            return pointsOnEngineeringCentral;
        }

        /// <summary>
        /// Linear search with a looser 1E-05 tolerance, comparing X and Y only. A miss creates a
        /// point at Z = 0 and appends it to allPoints, so the next search for nearby coordinates
        /// returns that same object.
        /// </summary>
        private IPoint3D FindIfExistPoint(IList<IPoint3D> allPoints, Point pointToFind, IGeomItemFactory3D geomItemFactory)
        {
            foreach (IPoint3D point3D in allPoints)
            {
                if (point3D.X.IsEqual(pointToFind.X, 1E-05) && point3D.Y.IsEqual(pointToFind.Y, 1E-05))
                {
                    return point3D;
                }
            }
            IPoint3D createdPoint = geomItemFactory.CreatePoint(pointToFind.X, pointToFind.Y, 0.0);
            allPoints.Add(createdPoint);
            return createdPoint;
        }

        /// <summary>
        /// Not available for this builder. Callers must use the Build overload that fills the load
        /// case map.
        /// </summary>
        public override IServiceInputParam Build(object model, string projectWorkingPath, out IDictionary<IElement1D, ICrossSection> effectiveStiffnesses)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws, so instances cannot be compared through IEquatable.
        /// </summary>
        public bool Equals(UniversalModelStructuralModelBuilder other)
        {
            throw new NotSupportedException();
        }
    }
}
