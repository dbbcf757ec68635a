/*
 * Turns finite-element solver results for a column model into per-member section forces and
 * deflections per load case, self-weight support reactions, and support reactions per load case.
 * InitializeResults with ColumnData must run first. It stores the column data and input
 * parameters, takes result providers from the first solver result manager, and builds three result
 * settings: internal forces, support reactions and displacements. Their selections are refilled
 * from the current structural model on every call. The query methods isolate one load case at a
 * time in a CombiDescription that holds one coefficient per load case, setting it to 1 and back to
 * 0. Several interface members only throw NotSupportedException, and the results dictionary is
 * only stored and handed back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.Services.Common;
using CI.StructModel;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Results service for the column model; every field except the results dictionary is set by
    /// InitializeResults, and the query methods read that state.
    /// </summary>
    public class ColumnModelFemResultsService : IFemResultsService
    {
        /// <summary>
        /// Analysis model descriptor passed with the result settings whenever results are read from
        /// the solver.
        /// </summary>
        private IAnalysisModelDescriptor _analysisModelManagerData;
        /// <summary>
        /// Column data from InitializeResults. GetResults takes the wall moment from its own
        /// facadeData argument, but the normal force, profile doubling and deflection come from
        /// this field.
        /// </summary>
        private ColumnData _facadeData;
        /// <summary>
        /// Displacement settings, created on the first InitializeResults and reused; its selection
        /// holds every 1D member.
        /// </summary>
        private IResultsSettings _femSettingsLoad;
        /// <summary>
        /// Reaction settings, created once and reused; its selection holds point supports and, when
        /// present, line support segments.
        /// </summary>
        private IResultsSettings _femSettingsSupport;
        /// <summary>
        /// Internal-force settings used by GetResults when reading from the solver; created once,
        /// with local directions and 2D forces.
        /// </summary>
        private IResultsSettings _femSettingsUls;
        /// <summary>
        /// Reaction provider used by GetSWReaction and GetLoadCaseReactions; stays null when no
        /// solver result manager exists.
        /// </summary>
        private IFemResultsProvider _reactionResultProvider;
        /// <summary>
        /// Provider for internal forces and displacements; when it is null, GetResults returns
        /// without adding anything.
        /// </summary>
        private IFemResultsProvider _resultProvider;
        private IServiceInputParam _serviceInputParam;
        /// <summary>
        /// Readonly, so SetFemResults refills this same instance rather than replacing it.
        /// </summary>
        private readonly Dictionary<string, IFemResults> _results = new Dictionary<string, IFemResults>();

        public ColumnModelFemResultsService()
        {
        }

        public object GetFemResults()
        {
            // Returns the dictionary itself, so a caller that changes it changes this service's
            // state.
            return _results;
        }

        public void SetFemResults(IDictionary<string, IFemResults> results)
        {
            // Replaces the contents: earlier entries are dropped, then each pair from the argument
            // is copied in.
            _results.Clear();
            foreach (var item in results)
            {
                _results.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Not available for the column model; the three queries by critical combination index only
        /// throw.
        /// </summary>
        public bool HasDeformation(int indexOfCombinationCritical)
        {
            throw new NotSupportedException();
        }

        public IFemCombiResults GetBaysDeformations(int indexOfCombinationCritical)
        {
            throw new NotSupportedException();
        }

        public IFemCombiResults GetBaysForces(int indexOfCombinationCritical)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Appends one BeamResults per 1D member to beamsResultsLC, each holding one
        /// LoadCaseCombiResults per load case with one SectionForces3D per solver section. The map
        /// must contain every load case Id, and _profiles must have an entry at index Id - 1 for
        /// every member.
        /// </summary>
        public void GetResults(ColumnData facadeData, IList<ProfileChars> _profiles, ref List<BeamResults> beamsResultsLC, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            // With no provider, beamsResultsLC is left unchanged.
            if (_resultProvider == null)
                return;
            var members = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            var loadCases = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            // Every load case gets coefficient 0 at the position equal to its order in the
            // container; the loops below switch one position on at a time.
            var combiDescription = new CombiDescription();
            var cnt = 0;
            foreach (var loadCase in loadCases)
            {
                combiDescription.CombiRule.Add(new CombiCoefficient(0.0f, cnt, loadCase));
                ++cnt;
            }

            IIdentSection section = null;
            // Temporary results are cleared before reading with the ULS settings, so values from
            // an earlier read are not mixed in.
            _resultProvider.ClearTemporaryResultsInProvider();
            var readResultsFromSolver = _resultProvider.ReadResultsFromSolver(_femSettingsUls, _analysisModelManagerData);
            var wallLoadMoment = 0.0;
            // Extra moment from the eccentric wall load, added to My of every section of the Dead (wall) case. The
            // wall height taken is at most 1.5; with ColumnWeight 2, LoadWidth 3,
            // ColumnExcentricity 0.1 and HeightOfWall 4 it gives 2 * 3 * 0.1 * 1.5 = 0.9.
            if (facadeData.IsHeightOfWall)
                wallLoadMoment = facadeData.ColumnWeight * facadeData.LoadWidth * facadeData.ColumnExcentricity * Math.Min(1.5, facadeData.HeightOfWall);
            foreach (var member in members)
            {
                var beamResult = new BeamResults();
                beamResult.BeamId = member.Id;
                beamResult.BeamId = member.Id;
                var profile = _profiles[member.Id - 1];
                // The section count comes from the provider per member, so members may have
                // different numbers of sections.
                var numberOfSection = _resultProvider.GetNumSection(member);
                // cnt restarts for each member because it indexes the same CombiRule positions
                // filled above.
                cnt = 0;
                foreach (var loadCase in loadCases)
                {
                    var loadCaseCombiResults = new LoadCaseCombiResults();
                    var sectionForces3DList = new List<SectionForces3D>();
                    loadCaseCombiResults.Results = sectionForces3DList;
                    loadCaseCombiResults.TypeOfLoadCase = loadCaseSM_ToTypeLoadCaseMap[loadCase.Id];
                    // The coefficient is read out, set to 1 and written back, so only this load
                    // case contributes to the values read below; it is reset to 0 after the
                    // section loop.
                    var combiCoefficient = combiDescription.CombiRule[cnt];
                    combiCoefficient.LcCoeff = 1f;
                    combiDescription.CombiRule[cnt] = combiCoefficient;
                    for (var sectionIndex = 0; sectionIndex < numberOfSection; ++sectionIndex)
                    {
                        section = null;
                        // The ident selects the section by index; GetDx fills section, and its
                        // GetDx() position is then used to look up values.
                        var ident = new FEMIdent(true, sectionIndex);
                        _resultProvider.GetDx(TypeResults.Internal_Forces, member, ident, ref section);
                        _resultProvider.GetResultsVal(
                            TypeResults.Internal_Forces,
                            member,
                            FEMIdent.NotUseInx,
                            section.GetDx(),
                            ref combiDescription,
                            out var resultValues);
                        var forces3D = new SectionForces3D();
                        forces3D.SectionId = section.GetDx();
                        forces3D.SectionIndex = sectionIndex;
                        // Only the first and last sections are marked for checking: with 5
                        // sections, indices 0 and 4. With a single section, index 0 is both.
                        if (sectionIndex == 0 || sectionIndex == numberOfSection - 1)
                            forces3D.CheckSection = true;
                        forces3D.SectionIndex = sectionIndex;
                        // Normal force from the solver is not used; Nx is built here only from
                        // self-weight for load case 1 and from the wall load for the Dead (wall) case, and is zero
                        // for all other cases.
                        forces3D.Nx = 0.0;
                        if (loadCase.Id == 1)
                        {
                            // Example: profile.Values[15] = 0.5 and BayLength = 6 give 0.5 * 6 *
                            // 10 = 30, or 60 for a double profile.
                            forces3D.Nx = profile.Values[15] * _facadeData.BayLength * 10.0;
                            if (_facadeData.DoubleProfile)
                                forces3D.Nx *= 2.0;
                        }
                        if (loadCaseCombiResults.TypeOfLoadCase == TypeOfLoadCase.Dead)
                        {
                            if (_facadeData.IsHeightOfWall)
                                forces3D.Nx += _facadeData.HeightOfWall * _facadeData.LoadWidth * _facadeData.ColumnWeight;
                        }
                        // Force components are taken from indices 1, 2, 4 and 5 as Vy, Vz, My and
                        // Mz; indices 0 and 3 are not read.
                        forces3D.Vy = resultValues[1];
                        forces3D.Vz = resultValues[2];
                        forces3D.My = resultValues[4];
                        if (loadCaseCombiResults.TypeOfLoadCase == TypeOfLoadCase.Dead)
                            forces3D.My += wallLoadMoment;
                        forces3D.Mz = resultValues[5];
                        // The same resultValues variable now receives displacements; index 2 is read
                        // as the deflection.
                        _resultProvider.GetResultsVal(
                            TypeResults.Displacements,
                            member,
                            FEMIdent.NotUseInx,
                            section.GetDx(),
                            ref combiDescription,
                            out resultValues);
                        // The deflection is negated and, for a double profile, halved: a value of
                        // 0.008 gives Wz = -0.008, or -0.004 when doubled.
                        forces3D.Wz = _facadeData.DoubleProfile ? -resultValues[2] / 2.0f : -resultValues[2];
                        sectionForces3DList.Add(forces3D);
                    }
                    // Setting the coefficient back to 0 keeps this load case out of the next
                    // case's results.
                    combiCoefficient.LcCoeff = 0.0f;
                    combiDescription.CombiRule[cnt] = combiCoefficient;
                    ++cnt;
                    beamResult.LoadCaseCombiResults.Add(loadCaseCombiResults);
                }
                // The member's results are appended only after all its load cases are filled.
                beamsResultsLC.Add(beamResult);
            }
        }

        /// <summary>
        /// The untyped overload is not supported; the ColumnData overload must be used.
        /// </summary>
        public void InitializeResults(IServiceInputParam serviceInputParam, object model)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Must run before the query methods. Data and input parameters are stored first, so they
        /// are set even when the early return leaves the providers null.
        /// </summary>
        public void InitializeResults(IServiceInputParam serviceInputParam, ColumnData model)
        {
            _facadeData = model;
            _serviceInputParam = serviceInputParam;
            var solverResultManager = serviceInputParam.ProjectResultManager.GetFirstSolverResultManager();
            if (solverResultManager == null)
                return;
            _reactionResultProvider = solverResultManager.GetResultProvider(serviceInputParam, TypeResults.Reactions);
            _resultProvider = solverResultManager.GetResultProvider(serviceInputParam, TypeResults.Internal_Forces);
            _analysisModelManagerData = serviceInputParam.StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData;
            var structuralModel = serviceInputParam.StructuralModel;
            // Each settings object is created only on the first call; later calls reuse it and
            // only rebuild its selection.
            if (_femSettingsUls == null)
            {
                _femSettingsUls = new ResultsSettings()
                {
                    ResultsSettingsGlobal =
                    new ResultsSettingsGlobal()
                };
                _femSettingsUls.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.Local;
                _femSettingsUls.TypeResults = TypeResults.Internal_Forces;
                _femSettingsUls.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = InternalForcesSolverDimensional.Dim2D;
                _femSettingsUls.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
                _femSettingsUls.ResultsSettingsGlobal.DeformationDirection = DeformationDirection.Local;
            }
            // ClearUI(true) empties the selection before every current member is added again, so
            // removed members do not stay selected.
            _femSettingsUls.SelectionItemList.ClearUI(true);
            var container1 = structuralModel.ContainerStorage.GetContainer<IMember1D>();
            foreach (var member1D in container1)
                _femSettingsUls.SelectionItemList.AddItemToSelectionUI(member1D);
            if (_femSettingsSupport == null)
            {
                var resultsSettings = new ResultsSettings()
                {
                    ResultsSettingsGlobal =
                    new ResultsSettingsGlobal()
                };
                _femSettingsSupport = resultsSettings;
                _femSettingsSupport.TypeResults = TypeResults.Reactions;
                _femSettingsSupport.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }
            _femSettingsSupport.SelectionItemList.ClearUI(true);
            foreach (var pointSupportNode in serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>())
                _femSettingsSupport.SelectionItemList.AddItemToSelectionUI(pointSupportNode);
            IContainer<ILineSupportSegment> container2;
            // Line support segments are added only when the model has that container; point
            // supports are always added.
            if (serviceInputParam.StructuralModel.ContainerStorage.TryGetContainer(out container2))
            {
                foreach (ILineSupportSegment lineSupportSegment in container2)
                    _femSettingsSupport.SelectionItemList.AddItemToSelectionUI(lineSupportSegment);
            }
            if (_femSettingsLoad == null)
            {
                var resultsSettings = new ResultsSettings()
                {
                    ResultsSettingsGlobal =
                    new ResultsSettingsGlobal()
                };
                _femSettingsLoad = resultsSettings;
                _femSettingsLoad.ResultsSettingsGlobal.DeformationDirection = DeformationDirection.Local;
                _femSettingsLoad.TypeResults = TypeResults.Displacements;
                _femSettingsLoad.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }
            // The displacement selection reuses the member container fetched for the ULS settings.
            _femSettingsLoad.SelectionItemList.ClearUI(true);
            foreach (var member1D in container1)
                _femSettingsLoad.SelectionItemList.AddItemToSelectionUI(member1D);
        }

        public IList<IDangerousCombinationUlsSls> GetDangerousCombinations()
        {
            throw new NotSupportedException();
        }

        public IList<IDangerousCombinationUlsSls> GetDangerousCombinationsNew(IList<CombinationCritical> combinationsCR, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            throw new NotSupportedException();
        }

        public object GetResults(IDangerousCombinationUlsSls combination)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds the self-weight reactions for the members at array positions begMember to
        /// endMember inclusive. It walks their elements in order and records each point support
        /// that sits on an element end point, until two supports are found. Node names are "1", "2"
        /// in the order found. Each Rx is component 2 of the reaction for the self-weight load case
        /// alone.
        /// </summary>
        public ModelSWReaction3D GetSWReaction(int begMember, int endMember, int modelID)
        {
            var modelSwReaction = new ModelSWReaction3D()
            {
                ModelId = modelID
            };
            var members = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            var loadCases = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            var elements = new List<IElement1D>();
            // Both bounds are zero-based array positions and inclusive: begMember 0 and endMember
            // 2 take the elements of three members.
            for (var index = begMember; index <= endMember; ++index)
                elements.AddRange(members[index].Elements1D);
            var combiDescription = new CombiDescription();
            // Only the first self-weight load case, with coefficient 1 at position 0, forms the
            // combination.
            var loadCase = loadCases.FirstOrDefault(c => c.IsSelfWeight);
            combiDescription.CombiRule.Add(new CombiCoefficient(1f, 0, loadCase));
            var pointSupportNodes = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();
            var ident = new FEMIdent(true, 0);
            IIdentSection section = null;
            var nodeNumber = 1;
            using (var enumerator = elements.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var m = enumerator.Current;
                    // Supports are matched by comparing their GeoPoint with the element's start
                    // and end points.
                    var pointSupportNode1 = pointSupportNodes.FirstOrDefault(p => p.GeoPoint == m.LineSegment.StartPoint);
                    var pointSupportNode2 = pointSupportNodes.FirstOrDefault(p => p.GeoPoint == m.LineSegment.EndPoint);
                    // A support already recorded is skipped, so a node shared by two consecutive
                    // elements is read once.
                    if (pointSupportNode1 != null && modelSwReaction.NodeReaction3D.FirstOrDefault(r => r.NodeId == pointSupportNode1.Id) == null)
                    {
                        _reactionResultProvider.GetDx(TypeResults.Reactions, pointSupportNode1, ident, ref section);
                        _reactionResultProvider.GetResultsVal(
                            TypeResults.Reactions,
                            pointSupportNode1,
                            FEMIdent.NotUseInx,
                            section.GetDx(),
                            ref combiDescription,
                            out var reactionValues);
                        var reaction3D = new Reaction3D()
                        {
                            Rx = reactionValues[2],
                            NodeId = pointSupportNode1.Id,
                            NodeName = nodeNumber.ToString()
                        };
                        // The reaction is divided by 9.81, multiplied by 10 and doubled for a
                        // double profile, at both the start and the end node.
                        reaction3D.Rx = reaction3D.Rx / 9.81 * 10.0;
                        if (_facadeData.DoubleProfile)
                            reaction3D.Rx *= 2.0;
                        ++nodeNumber;
                        modelSwReaction.NodeReaction3D.Add(reaction3D);
                    }
                    if (pointSupportNode2 != null && modelSwReaction.NodeReaction3D.FirstOrDefault(r => r.NodeId == pointSupportNode2.Id) == null)
                    {
                        _reactionResultProvider.GetDx(TypeResults.Reactions, pointSupportNode2, ident, ref section);
                        _reactionResultProvider.GetResultsVal(
                            TypeResults.Reactions,
                            pointSupportNode2,
                            FEMIdent.NotUseInx,
                            section.GetDx(),
                            ref combiDescription,
                            out var reactionValues);
                        var reaction3D = new Reaction3D()
                        {
                            Rx = reactionValues[2],
                            NodeId = pointSupportNode2.Id,
                            NodeName = nodeNumber.ToString()
                        };
                        reaction3D.Rx = reaction3D.Rx / 9.81 * 10.0;
                        if (_facadeData.DoubleProfile)
                            reaction3D.Rx *= 2.0;
                        ++nodeNumber;
                        modelSwReaction.NodeReaction3D.Add(reaction3D);
                    }
                    // The loop stops after two reactions. If fewer supports lie on the elements,
                    // fewer reactions are returned.
                    if (modelSwReaction.NodeReaction3D.Count == 2)
                        break;
                }
            }
            return modelSwReaction;
        }

        /// <summary>
        /// Reads reactions with the support settings and returns, for each load case in container
        /// order, one LoadCasesReaction3D. It holds one Reaction3D per point support node, named
        /// after the node, with MemberId set to 1. The map must contain every load case Id.
        /// </summary>
        internal IList<LoadCasesReaction3D> GetLoadCaseReactions(IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            var loadCasesReaction3DList = new List<LoadCasesReaction3D>();
            var readResultsFromSolver = _reactionResultProvider.ReadResultsFromSolver(_femSettingsSupport, _analysisModelManagerData);
            var pointSupportNodes = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();
            var loadCases = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            var combiDescription = new CombiDescription();
            var cnt = 0;
            // As in GetResults, all coefficients start at 0 and each load case is switched on
            // alone in the loop below.
            foreach (var loadCase in loadCases)
            {
                combiDescription.CombiRule.Add(new CombiCoefficient(0.0f, cnt, loadCase));
                ++cnt;
            }
            cnt = 0;
            foreach (var loadCase in loadCases)
            {
                var typeOfLoadCase = loadCaseSM_ToTypeLoadCaseMap[loadCase.Id];
                var item = new LoadCasesReaction3D();
                item.TypeOfLoadCase = typeOfLoadCase;
                var combiCoefficient = combiDescription.CombiRule[cnt];
                combiCoefficient.LcCoeff = 1f;
                combiDescription.CombiRule[cnt] = combiCoefficient;
                var reactionComponent = 0;
                // reactionComponent picks the reaction component: self-weight and Dead (wall) cases store component 2
                // in Rx without sign change. All other cases stay at 0 and store the negated
                // component 0 in Rz; case 1 is never selected here.
                if (typeOfLoadCase == TypeOfLoadCase.SW || typeOfLoadCase == TypeOfLoadCase.Dead)
                    reactionComponent = 2;
                for (var index = 0; index < pointSupportNodes.Length; ++index)
                {
                    var pointSupportNode = pointSupportNodes[index];
                    // Reactions are read at the node's GeoPoint, not at the support node object
                    // used by GetSWReaction.
                    var reactionResultsVal = GetReactionResultsVal(pointSupportNode, combiDescription);
                    var reaction3D = new Reaction3D();
                    reaction3D.NodeId = pointSupportNode.Id;
                    reaction3D.NodeName = pointSupportNode.Name;
                    switch (reactionComponent)
                    {
                        case 0:
                            reaction3D.Rz = -reactionResultsVal[0];
                            break;
                        case 1:
                            reaction3D.Ry = -reactionResultsVal[1];
                            break;
                        case 2:
                            reaction3D.Rx = reactionResultsVal[2];
                            break;
                    }
                    reaction3D.MemberId = 1;
                    // The wall load is added only at even positions in the support array: with two
                    // supports, only the first receives HeightOfWall * LoadWidth * ColumnWeight,
                    // e.g. 4 * 3 * 2 = 24.
                    if (typeOfLoadCase == TypeOfLoadCase.Dead && _facadeData.IsHeightOfWall && index % 2 == 0)
                        reaction3D.Rx += _facadeData.HeightOfWall * _facadeData.LoadWidth * _facadeData.ColumnWeight;
                    item.NodeReaction3D.Add(reaction3D);
                }
                // Resetting the coefficient to 0 keeps the next load case isolated.
                combiCoefficient.LcCoeff = 0.0f;
                combiDescription.CombiRule[cnt] = combiCoefficient;
                ++cnt;
                loadCasesReaction3DList.Add(item);
            }
            return loadCasesReaction3DList;
        }

        /// <summary>
        /// Returns the raw reaction component array for one support point under the given
        /// combination, queried at position 0.0 without a section index; callers pick components 0
        /// or 2 from it.
        /// </summary>
        private float[] GetReactionResultsVal(IPointSupportNode pointSupportNode, CombiDescription combiDescription)
        {
            var geoPoint = pointSupportNode.GeoPoint as IModelItem;
            _reactionResultProvider.GetResultsVal(
                TypeResults.Reactions,
                geoPoint,
                FEMIdent.NotUseInx,
                0.0,
                ref combiDescription,
                out var reactionValues);
            return reactionValues;
        }
    }
}
