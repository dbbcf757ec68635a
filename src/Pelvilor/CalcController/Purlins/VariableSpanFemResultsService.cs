/*
 * Turns finite-element results for a continuous purlin of variable spans into per-bay and
 * per-support result objects. InitializeResults must run first: it stores the model and its bays,
 * reads member forces, support displacements and member deformations into three providers, builds
 * ULS and SLS dangerous-combination lists from the critical combinations, and combines them into
 * one FEM results object. The dangerous-combination getters pair list entries into ULS and
 * characteristic pairs filtered by load situation. GetResults takes one such pair and scans each
 * bay and support for extreme moments, zero-moment points, overlap and reinforcement forces and
 * reactions. Most reads go through the shared section field as the out target.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CI;
using CI.DataModel;
using CI.Mathematics;
using GALVENO.Results;
using GALVENO.Services.Common;
using CI.StructModel;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;

#endregion

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Implements IFemResultsService for VariableSpanData models. The state filled by
    /// InitializeResults is shared by every later call, so a second InitializeResults replaces the
    /// lists, providers and combined results that earlier callers relied on.
    /// </summary>
    public class VariableSpanFemResultsService : IFemResultsService
    {
        /// <summary>
        /// Offset added to or taken from overlap positions so that a read does not land exactly on
        /// an overlap edge. GetOverlap uses it to step just inside the overlap; the reinforcement
        /// reads in GetResults use it, together with 0.1, to step outside it. Example: a left bay
        /// of length 6 with OverlapEnd 0.6 is read at 6 - 0.6 + 1e-5 = 5.40001.
        /// </summary>
        private const double boardGap = 1e-5;
        /// <summary>
        /// Passed to every ReadResultsFromSolver call and to CombinationBuilder.BuildFemResults;
        /// set from the structural model's analysis model manager in InitializeResults.
        /// </summary>
        private IAnalysisModelDescriptor _analysisModelDesrcriptor;
        /// <summary>
        /// Bays from VariableSpanData.GetActualBays, indexed in step with the IMember1D container.
        /// GetResults casts the first entry to VariableSpanFirst and the last to VariableSpanLast
        /// and reads Reinforcement from them, so a bay list whose ends are other types fails there
        /// with a null reference.
        /// </summary>
        private List<VariableSpan> _bays;
        /// <summary>
        /// Built by OptimizeCombinationBasedOnFEMResults or replaced through SetFemResults.
        /// HasDeformation, GetBaysDeformations and GetBaysForces cast it to FemResults, so another
        /// IFemResults implementation makes them throw InvalidCastException.
        /// </summary>
        private IFemResults _femResults;
        /// <summary>
        /// Reset in OptimalizeCombinationBasedOnFEM and raised by one for each combination that
        /// AddDangerousCombinations builds, before any reduction.
        /// </summary>
        private int _femResultsCounter;
        private VariableSpanData _model;
        /// <summary>
        /// Despite the name, these settings request TypeResults.Deformation in the local direction
        /// for every member and feed _resultsTypeOfBayDeformation.
        /// </summary>
        private IResultsSettings _resultsSettingBayDisplacement;
        /// <summary>
        /// Despite the name, these settings request TypeResults.Displacement for point supports and
        /// line support segments and feed _resultsTypeOfBayDisplacement, the source of every
        /// support reaction read here.
        /// </summary>
        private IResultsSettings _resultsSettingDeformation;
        /// <summary>
        /// Requests local, one-dimensional internal forces for every member and feeds
        /// _resultsTotal. All three settings objects are created on the first InitializeResults and
        /// reused after that.
        /// </summary>
        private IResultsSettings _resultsSettingTotal;
        /// <summary>
        /// Internal forces per member section. Every moment scan, overlap read, reinforcement read
        /// and support force read goes through this provider.
        /// </summary>
        private IFemResultsProvider _resultsTotal;
        private IFemResultsProvider _resultsTypeOfBayDeformation;
        private IFemResultsProvider _resultsTypeOfBayDisplacement;
        private IServiceInputParam _serviceInputParam;
        /// <summary>
        /// Filled from SLS combinations: UDP and WUPL SLS, plus ILOnly for SE and WUOnly for FI.
        /// Its entries are paired with those of the other list by position in Add.
        /// </summary>
        private IList<DangerousCombination> DangerousCombinationsNegativeVariableBay = new List<DangerousCombination>();
        /// <summary>
        /// Filled from ULS combinations: UDP and WUPL ULS, plus the accidental and accidental snow
        /// situations when the model allows them.
        /// </summary>
        private IList<DangerousCombination> DangerousCombinationsPositiveVariableBay = new List<DangerousCombination>();
        /// <summary>
        /// Out target of every provider read. Each read assigns it the array the provider returns,
        /// and methods that return or store forces hand on that array.
        /// </summary>
        private float[] section = new float[6];

        /// <summary>
        /// Negative part of deflection moment  at intermediate supports - ratio of supports distribution
        /// </summary>
        public double NegativeDeflectionMomentRatioSS { get; set; } = 0.4;

        /// <summary>
        /// Limit positions of zero moment on bay at supports
        /// </summary>
        public double ZeroMomentLimitPositionSS { get; set; } = 0.3;

        /// <summary>
        /// Returns null before InitializeResults or SetFemResults has run.
        /// </summary>
        public object GetFemResults()
        {
            return _femResults;
        }

        public void SetFemResults(IFemResults results)
        {
            _femResults = results;
        }

        /// <summary>
        /// Tells whether GetBaysDeformations can index Deformations with this key.
        /// </summary>
        public bool HasDeformation(int indexOfCombinationCritical)
        {
            return ((FemResults) _femResults).Deformations.ContainsKey(indexOfCombinationCritical);
        }

        /// <summary>
        /// Indexes Deformations directly, with no existence check; HasDeformation tells whether the
        /// key is present.
        /// </summary>
        public IFemCombiResults GetBaysDeformations(int indexOfCombinationCritical)
        {
            return ((FemResults) _femResults).Deformations[indexOfCombinationCritical];
        }

        /// <summary>
        /// Indexes Forces directly; the key is the IndexOfCombinationCritical carried by a
        /// dangerous combination.
        /// </summary>
        public IFemCombiResults GetBaysForces(int indexOfCombinationCritical)
        {
            return ((FemResults) _femResults).Forces[indexOfCombinationCritical];
        }


        public void InitializeResults(IServiceInputParam serviceInputParam, object model)
        {
            // This overload is not supported; callers must use the overload with critical
            // combinations and the load case type map.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds ULS and characteristic pairs for each requested situation in turn, so the result
        /// is grouped by situation in request order. A situation listed twice in loadSituation adds
        /// its pairs twice.
        /// </summary>
        public IList<IDangerousCombinationUlsSls> GetDangerousCombinationsByType(
            IList<LoadSituationType> loadSituation,
            IList<CombinationCritical> combinationsCR)
        {
            // Within each situation group, Add interleaves the ULS list and the SLS list by
            // position.
            var combinationsCmp = new List<IDangerousCombinationUlsSls>();
            foreach (LoadSituationType situation in loadSituation)
            {
                // All expands into the variable situations, plus the accidental snow
                // situations when the model has them.
                if (situation == LoadSituationType.All)
                {
                    // The four variable situations are added in the fixed order UDP, ILOnly, WUPL,
                    // WUOnly. A situation with no matching entries adds nothing.
                    Add(combinationsCmp, LoadSituationType.UDP);
                    Add(combinationsCmp, LoadSituationType.ILOnly);

                    Add(combinationsCmp, LoadSituationType.WUPL);
                    Add(combinationsCmp, LoadSituationType.WUOnly);
                
                    // These two flags are the same ones that decide in
                    // OptimalizeCombinationBasedOnFEM whether ACEXSF and ACEXSD combinations were
                    // built at all.
                    if (_model.IsSnowLoadAcc_1)
                        Add(combinationsCmp, LoadSituationType.ACEXSF);
                
                    if (_model.IsSnowLoadAcc_2)
                        Add(combinationsCmp, LoadSituationType.ACEXSD);
                }
                else
                {
                    Add(combinationsCmp, situation);
                    Add(combinationsCmp, situation);
                }
            }

            return combinationsCmp;
        }

        public IServiceInputParam ServiceInputParam => _serviceInputParam;

        /// <summary>
        /// Uses the model's own LoadSituation instead of a caller's list. Example: for All with
        /// both snow flags set, the order is UDP, ACEXSF, ACEXSD, WUPL, WUOnly; for ILOnly, only
        /// ILOnly pairs are returned. Unlike GetDangerousCombinationsByType, All here does not
        /// bring in ILOnly.
        /// </summary>
        public IList<IDangerousCombinationUlsSls> GetDangerousCombinations()
        {
            var combinationsCmp = new List<IDangerousCombinationUlsSls>();
            LoadSituationType loadSituation = _model.LoadSituation;
            // All yields UDP and the snow situations, and then goes on as WUPL,
            // which also brings in WUOnly.
            if (loadSituation == LoadSituationType.All)
            {
                Add(combinationsCmp, LoadSituationType.UDP);
                // Changing the local value makes the shared code below add WUPL and then WUOnly,
                // as it would for a model whose situation is WUPL.
                loadSituation = LoadSituationType.WUPL;
                if (_model.IsSnowLoadAcc_1)
                    Add(combinationsCmp, LoadSituationType.ACEXSF);
                
                if (_model.IsSnowLoadAcc_2)
                    Add(combinationsCmp, LoadSituationType.ACEXSD);
            }

            Add(combinationsCmp, loadSituation);
            // WUPL always brings WUOnly with it, both when chosen directly and when reached
            // through All.
            if (loadSituation == LoadSituationType.WUPL)
                Add(combinationsCmp, LoadSituationType.WUOnly);

            return combinationsCmp;
        }

        public IList<IDangerousCombinationUlsSls> GetDangerousCombinationsNew(
            IList<CombinationCritical> combinationsCR,
            IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            // Not supported for variable spans; dangerous combinations come from InitializeResults
            // and the getters above.
            throw new NotSupportedException();
        }

        #region Implementation of IFemResultsService

        /// <summary>
        /// Works out which combination description serves ULS reads and which serves characteristic
        /// reads, then fills one ResultsContainer. Bays are processed first, then the supports from
        /// left to right, then the optional reinforcement forces, then all support reactions, and
        /// last the bay deformations for the characteristic description.
        /// </summary>
        public object GetResults(IDangerousCombinationUlsSls combination)
        {
            // Kept only if neither part of the pair is set; otherwise the part's own situation
            // replaces it.
            var loadSituation = LoadSituationType.UDP;
            CombiDescription combiDescrUls = null;
            CombiDescription combiDescrChar = null;

            if (combination.Uls != null)
            {
                combiDescrUls = combination.Uls.CombiDescr;
                loadSituation = combination.Uls.LoadSituation;
            }

            // When both parts are set, the characteristic part's situation wins, and that
            // situation drives the WUPL swap in ProcessBay.
            if (combination.Char != null)
            {
                combiDescrChar = combination.Char.CombiDescr;
                loadSituation = combination.Char.LoadSituation;
            }
            else
            {
                // With no characteristic part, the ULS description is reused for the deformation
                // pass.
                combiDescrChar = combiDescrUls;
            }

            // With no ULS part, the characteristic description is used for the force reads too, so
            // either part alone is enough.
            if (combiDescrUls == null) combiDescrUls = combiDescrChar;

            int bayCount = _bays.Count;
            var results = new ResultsContainer
            {
                Bays = new List<BayResult>(bayCount),
                Supports = new List<SupportResult>(bayCount + 1)
            };

            // Get ordered list of bays
            IList<IMember1D> bays =
                _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();

            // Get ordered list of supports
            IList<IPointSupportNode> supports =
                _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();

            // to find corresponding effects of internal forces
            IList<VariableSpan> bayDatas = _bays.GetOverlaps(_model.OverlapsType);

            // Get results of each bay
            for (var i = 0; i < bays.Count; ++i)
            {
                // _bays[i], bays[i] and bayDatas[i] must describe the same span. The loop runs
                // over the member count, so _bays and the overlap list need at least that many
                // entries.
                VariableSpan bayData = _bays[i];
                IMember1D bay = bays[i];

                var dataBay = new BayResult {BayIndex = i};
                results.Bays.Add(dataBay);

                // ProcessBay must run before ProcessNegativeDeflection, which reads the
                // ZeroMomentPosition array that ProcessBay stores on dataBay.
                ProcessBay(bayData, bay, dataBay, combiDescrUls, loadSituation, bayDatas[i]);
                ProcessNegativeDeflection(bayData, bay, dataBay, combiDescrUls, loadSituation, bayDatas[i]);
            }

            // The first support has only a bay to its right, so only RightForces is filled and no
            // overlap is read.
            var supportFirst = new SupportResult {SupportInx = 0};
            results.Supports.Add(supportFirst);
            GetSupportReaction(null, bays[0], supportFirst, combiDescrUls);

            // Intermediate support i sits between bay i-1 and bay i. Example: three bays have four
            // supports; the loop visits supports 1 and 2, which join bays 0/1 and 1/2.
            int countSupport = supports.Count;
            for (int i = 1; i < countSupport - 1; ++i)
            {
                VariableSpan dataBayIntermediate = _bays[i - 1];
                VariableSpan dataBayIntermediate2 = _bays[i];
                IMember1D bayInter = bays[i - 1];
                IMember1D bayInter2 = bays[i];

                var support = new SupportResult {SupportInx = i};
                results.Supports.Add(support);
                GetSupportReaction(bayInter, bayInter2, support, combiDescrUls);
                // Overlap forces need both neighbours' geometry and overlap data, which is why two
                // entries of _bays and bayDatas are passed.
                GetOverlap(dataBayIntermediate, dataBayIntermediate2, bayInter, bayInter2, bayDatas[i - 1],
                    bayDatas[i], support, combiDescrUls);
            }

            var supportLast = new SupportResult {SupportInx = countSupport - 1};
            results.Supports.Add(supportLast);
            // The last support has only a bay to its left, so only LeftForces is filled.
            GetSupportReaction(bays.Last(), null, supportLast, combiDescrUls);

            // reinforuzing forces
            if ((_bays[0] as VariableSpanFirst).Reinforcement != null)
            {
                IMember1D bayReinforcement = bays[0];
                // The read point lies before the overlap at the end of the first bay. Example:
                // length 6 and OverlapEnd 0.6 give 6 - 0.6 - 0.1 - 1e-5 = 5.29999.
                double positionReinforcement = _bays[0].Length - bayDatas[0].OverlapEnd - 0.1 -
                                               boardGap;

                results.ReinforcementForcesFirst =
                    GetBayResults(bayReinforcement, positionReinforcement, combiDescrUls);
            }

            if ((_bays[bayCount - 1] as VariableSpanLast).Reinforcement != null)
            {
                IMember1D bayReinforcement = bays.Last();
                // The read point lies after the overlap at the start of the last bay. Example:
                // OverlapBeg 0.6 gives 0.6 + 0.1 + 1e-5 = 0.70001.
                double positionReinforcement = bayDatas[bayCount - 1].OverlapBeg + 0.1 +
                                               boardGap;

                results.ReinforcementForcesLast =
                    GetBayResults(bayReinforcement, positionReinforcement, combiDescrUls);
            }

            // supports[i] and results.Supports[i] match because the supports list was built in
            // index order from 0 to countSupport - 1. The supportLast variable is reused here as
            // the loop's current entry.
            for (var i = 0; i < countSupport; ++i)
            {
                IPointSupportNode supp = supports[i];
                supportLast = results.Supports[i];
                GetSupportReactionDef(supp, supportLast, combiDescrUls);
            }


            // Deformations use the characteristic description, while everything above used the ULS
            // one.
            if (combiDescrChar != null)
            {
                for (var i = 0; i < bays.Count; ++i)
                {
                    IMember1D bay = bays[i];

                    BayResult dataBay = results.Bays[i];

                    ProcessBayDef(bay, dataBay, combiDescrChar);
                }
            }

            return results;
        }

        public IEnumerable<IDangerousCombinationUlsSls> GetLoadCasesCombinations()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads one component of the internal forces at the first or the last section of the
        /// member. Example: magnitude 4 returns the moment at that section, the same component
        /// ResultIndex.MomentIndex names.
        /// </summary>
        public double GetResultInPosition(int memberIndex, bool lastSection, CombiDescription combiDescr, int magnitude)
        {
            IList<IMember1D> bays = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>()
                .ToArray();

            int numSection = _resultsTotal.GetNumSection(bays[memberIndex]);
            IIdentSection identSection = null;

            int indexSection = 0;
            if (lastSection)
            {
                indexSection = numSection - 1;
            }

            // The read is addressed by section index. Elsewhere the code passes FEMIdent.NotUseInx
            // together with a position along the member.
            var identifier = new FEMIdent(true, indexSection);

            _resultsTotal.GetDx(TypeResults.Internalforces, bays[memberIndex], identifier, ref identSection);
            _resultsTotal.GetResultsVal(TypeResults.Internalforces, bays[memberIndex], identifier, 0, ref combiDescr,
                out section);

            return section[magnitude];
        }

        /// <summary>
        /// Combines both dangerous-combination lists into one FEM results object over every member,
        /// from index 0 to count - 1. It needs the lists filled and _resultsTotal read, so
        /// InitializeResults calls it last.
        /// </summary>
        private void OptimizeCombinationBasedOnFEMResults()
        {
            IList<IMember1D> bays = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>()
                .ToArray();
            IFemResults result = CombinationBuilder.BuildFemResults(
                _serviceInputParam,
                _resultsTotal,
                0,
                bays.Count - 1,
                _analysisModelDesrcriptor,
                _resultsSettingTotal,
                DangerousCombinationsPositiveVariableBay,
                DangerousCombinationsNegativeVariableBay);
            _femResults = result;
        }

        /// <summary>
        /// Walks the positive and negative lists in step, up to the longer length. An All
        /// filter accepts every combination. Each accepted combination is paired with its counter
        /// description as Char.
        /// </summary>
        private void Add(List<IDangerousCombinationUlsSls> combinationsCmp,
            LoadSituationType specialLoadSituation)
        {
            // Example: with three ULS entries and one SLS entry, the order is ULS 0, SLS 0, ULS 1,
            // ULS 2, each kept only if its situation matches the filter.
            var maxCount = Math.Max(DangerousCombinationsPositiveVariableBay.Count,
                DangerousCombinationsNegativeVariableBay.Count);
            for (int i = 0; i < maxCount; ++i)
            {
                // A fresh pair object is made for each accepted entry, so ULS and SLS entries
                // never share one pair.
                var stateSls = new DangerousCombinationUlsSls();
                if (i < DangerousCombinationsPositiveVariableBay.Count)
                {
                    DangerousCombination searchCombination = DangerousCombinationsPositiveVariableBay[i];
                    if (specialLoadSituation == LoadSituationType.All ||
                        specialLoadSituation == searchCombination.LoadSituation)
                    {
                        stateSls.Uls = searchCombination;
                        stateSls.Char = searchCombination.GetContraCombiDescription();
                        combinationsCmp.Add(stateSls);
                    }
                }

                if (i < DangerousCombinationsNegativeVariableBay.Count)
                {
                    stateSls = new DangerousCombinationUlsSls();
                    DangerousCombination searchCombination = DangerousCombinationsNegativeVariableBay[i];
                    // The continue only skips the rest of this iteration, which is already at its
                    // end, so the walk goes on with the next index.
                    if (specialLoadSituation != LoadSituationType.All &&
                        specialLoadSituation != searchCombination.LoadSituation) continue;
                    stateSls.Uls = searchCombination;
                    stateSls.Char = searchCombination.GetContraCombiDescription();
                    combinationsCmp.Add(stateSls);
                }
            }
        }

        /// <summary>
        /// Must be called before any other member that reads results. The order is fixed: model and
        /// bays, providers, solver reads for forces, displacements and deformations, then the
        /// dangerous lists built from those forces, then the combined results. A model that is not
        /// VariableSpanData becomes null and GetActualBays throws.
        /// </summary>
        public void InitializeResults(IServiceInputParam serviceInputParam, object model,
            IList<CombinationCritical> combinationsCR, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap,
            bool reduceCombi = true)
        {
            _model = model as VariableSpanData;
            _bays = _model.GetActualBays();
            _serviceInputParam = serviceInputParam;

            // Only the first solver result manager is read; all three providers come from it.
            ISolverResultManager solverRes = serviceInputParam.ProjectResultManager.GetFirstSolverResultManager();

            _resultsTotal = solverRes.GetResultProvider(serviceInputParam, TypeResults.Internalforces);
            _resultsTypeOfBayDisplacement =
                solverRes.GetResultProvider(serviceInputParam, TypeResults.Displacement);
            _resultsTypeOfBayDeformation =
                solverRes.GetResultProvider(serviceInputParam, TypeResults.Deformation);

            _analysisModelDesrcriptor = serviceInputParam.StructuralModel.AnalysisModelManagerData
                .AnalysisModelDescriptorData;
            IStructuralModel structModel = serviceInputParam.StructuralModel;


            // Created once and kept; later calls only rebuild the selection below, so the settings
            // always select the current members.
            if (_resultsSettingTotal == null)
            {
                _resultsSettingTotal = new ResultsSettings {ResultsSettingsGlobal = new ResultsSettingsGlobal()};
                _resultsSettingTotal.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection
                    = InternalForceDirection.Local;
                _resultsSettingTotal.TypeResults = TypeResults.Internalforces;
                _resultsSettingTotal.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional =
                    InternalForcesSolverDimensional.OneDimensional;
                _resultsSettingTotal.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }

            // Clearing before refilling keeps members from an earlier call out of the selection.
            _resultsSettingTotal.SelectionItemList.ClearUI(true);

            //Add Member1D into Selections List BTN

            IContainer<IMember1D> memberContainer = structModel.ContainerStorage.GetContainer<IMember1D>();
            foreach (IMember1D member1D in memberContainer)
            {
                _resultsSettingTotal.SelectionItemList.AddItemToSelectionUI(member1D);
            }


            // Temporary results are dropped first so the read reflects the current selection and
            // settings.
            _resultsTotal.ClearTemporaryResultsInProvider();
            bool typeOfResultMemberSet = _resultsTotal.ReadResultsFromSolver(_resultsSettingTotal,
                _analysisModelDesrcriptor);

            // Displacement settings select the support items, not members, because reactions are
            // read at supports.
            if (_resultsSettingDeformation == null)
            {
                _resultsSettingDeformation = new ResultsSettings {ResultsSettingsGlobal = new ResultsSettingsGlobal()};
                _resultsSettingDeformation.TypeResults = TypeResults.Displacement;
                _resultsSettingDeformation.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }

            _resultsSettingDeformation.SelectionItemList.ClearUI(true);

            foreach (IPointSupportNode supp in serviceInputParam.StructuralModel.ContainerStorage
                .GetContainer<IPointSupportNode>())
            {
                _resultsSettingDeformation.SelectionItemList.AddItemToSelectionUI(supp);
            }

            // Line support segments are optional; models without that container skip this step.
            if (serviceInputParam.StructuralModel.ContainerStorage.TryGetContainer<ILineSupportSegment>(
                out IContainer<ILineSupportSegment> linesContainer))
            {
                foreach (ILineSupportSegment linesupport1d in linesContainer)
                {
                    _resultsSettingDeformation.SelectionItemList.AddItemToSelectionUI(linesupport1d);
                }
            }

            _resultsTypeOfBayDisplacement.ClearTemporaryResultsInProvider();
            bool ok = _resultsTypeOfBayDisplacement.ReadResultsFromSolver(_resultsSettingDeformation,
                _analysisModelDesrcriptor);

            if (_resultsSettingBayDisplacement == null)
            {
                _resultsSettingBayDisplacement = new ResultsSettings {ResultsSettingsGlobal = new ResultsSettingsGlobal()};
                _resultsSettingBayDisplacement.ResultsSettingsGlobal.DeformationDirection = DeformationDirection.Local;
                _resultsSettingBayDisplacement.TypeResults = TypeResults.Deformation;
                _resultsSettingBayDisplacement.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces =
                    false;
            }

            _resultsSettingBayDisplacement.SelectionItemList.ClearUI(true);

            foreach (IMember1D member1D in memberContainer)
            {
                _resultsSettingBayDisplacement.SelectionItemList.AddItemToSelectionUI(member1D);
            }

            _resultsTypeOfBayDeformation.ClearTemporaryResultsInProvider();
            ok = _resultsTypeOfBayDeformation.ReadResultsFromSolver(_resultsSettingBayDisplacement,
                _analysisModelDesrcriptor);
            // Builds the ULS and SLS lists. ReduceCombinations reads member forces from
            // _resultsTotal, so this step must follow the reads above.
            OptimalizeCombinationBasedOnFEM(combinationsCR, loadCaseSM_ToTypeLoadCaseMap, reduceCombi);

            // Runs after the lists are complete and replaces _femResults.
            OptimizeCombinationBasedOnFEMResults();
        }

        /// <summary>
        /// Reads the vertical reaction Rz (component 2 of the displacement results) under self
        /// weight alone at every support touched by the elements of members begMember to endMember,
        /// each node once, in first-touched order. The first two reactions are kept as read, and
        /// the largest Rz among reactions 2 to 5 is renamed "X1" with NodeId 3. At least six
        /// distinct support nodes must be found, or the indexing below throws.
        /// </summary>
        public Checks.ModelSWReaction3D GetSWReaction(int begMember, int endMember, int modelID)
        {
            var swReaction3D = new Checks.ModelSWReaction3D() { ModelId = modelID};

            // Get ordered list of bays
            IList<IMember1D> bays =
                _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();

            IList<ILoadCase> lcs =
                _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();

            var elements = new List<IElement1D>();

            // The bounds are inclusive, so begMember equal to endMember takes one member's
            // elements.
            for (int i = begMember; i <= endMember; i++) elements.AddRange(bays[i].Elements1D);

            var comb = new CombiDescription();
            // The combination has one coefficient of 1 for the first load case flagged as self
            // weight.
            comb.CombiRule.Add(new CombiCoefficient(1, 0, lcs.FirstOrDefault(x => x.IsSelfWeight)));

            // Get ordered list of supports
            IList<IPointSupportNode> supports =
                _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();

            var identifier = new FEMIdent(true, 0);
            IIdentSection identSection = null;

            var supportReactions = new List<Reaction3D>();
            foreach (var one1DElement in elements)
            {
                // Supports are matched to element ends by reference identity of the geometric
                // point, not by coordinates, so the support and the element must share the same
                // point object.
                IPointSupportNode leftSupport = supports
                    .FirstOrDefault(xx => ReferenceEquals(xx.GeoPoint, one1DElement.LineSegment.StartPoint));
                IPointSupportNode rightSupport = supports
                    .FirstOrDefault(xx => ReferenceEquals(xx.GeoPoint, one1DElement.LineSegment.EndPoint));

                if (leftSupport != null)
                {
                    // A node shared by two adjacent elements is read once; the NodeId check blocks
                    // a second reaction for it.
                    if (supportReactions.FirstOrDefault(x => x.NodeId == leftSupport.Id) == null)
                    {
                        _resultsTypeOfBayDisplacement.GetDx(TypeResults.Displacement, leftSupport, identifier,
                            ref identSection);
                        // The position read from identSection comes from the GetDx call just
                        // before it, so that call has to come first.
                        _resultsTypeOfBayDisplacement.GetResultsVal(TypeResults.Displacement, leftSupport,
                            FEMIdent.NotUseInx,
                            identSection.GetDx(),
                            ref comb, out float[] result);

                        var tmpReaction = new Reaction3D() {Rz = result[2], NodeId = leftSupport.Id};
                        supportReactions.Add(tmpReaction);
                    }
                }

                if (rightSupport == null) continue;
                if (supportReactions.FirstOrDefault(x => x.NodeId == rightSupport.Id) != null) continue;
                _resultsTypeOfBayDisplacement.GetDx(TypeResults.Displacement, rightSupport, identifier,
                    ref identSection);
                _resultsTypeOfBayDisplacement.GetResultsVal(TypeResults.Displacement, rightSupport, FEMIdent.NotUseInx,
                    identSection.GetDx(),
                    ref comb, out float[] rightResult);

                var rightReaction = new Reaction3D() {Rz = rightResult[2], NodeId = rightSupport.Id};
                supportReactions.Add(rightReaction);
            }


            swReaction3D.NodeReaction3D.Add(supportReactions[0]);
            swReaction3D.NodeReaction3D.Add(supportReactions[1]);


            // Example: Rz values 10, 14, 12 and 9 at indices 2 to 5 select index 3. Ties keep the
            // earlier index because the comparison is strict.
            int theHighest = 2;
            double prediction = supportReactions[2].Rz;
            for (int i = 3; i < 6; i++)
            {
                if (prediction < supportReactions[i].Rz)
                {
                    theHighest = i;
                    prediction = supportReactions[i].Rz;
                }
            }

            // The chosen Reaction3D object itself is changed, so its original NodeId is lost in
            // the returned model.
            supportReactions[theHighest].NodeName = "X1";
            supportReactions[theHighest].NodeId = 3;
            swReaction3D.NodeReaction3D.Add(supportReactions[theHighest]);
            return swReaction3D;
        }

        /// <summary>
        /// Gives one LoadCasesReaction3D per load case, in container order, each with the reactions
        /// of only that case. A single combination holding every load case with coefficient 0 is
        /// built once; each case in turn gets coefficient 1, the reactions are read, and it is set
        /// back to 0.
        /// </summary>
        public IList<LoadCasesReaction3D> GetReaction(IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            IList<LoadCasesReaction3D> reactions = new List<LoadCasesReaction3D>();
            // Get ordered list of supports
            IList<IPointSupportNode> supports =
                _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();

            // Get ordered list of load cases
            IList<ILoadCase> lcs =
                _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();

            var comb = new CombiDescription();
            var loadCaseIndex = 0;
            foreach (ILoadCase lc in lcs)
            {
                comb.CombiRule.Add(new CombiCoefficient(0, loadCaseIndex, lc));
                loadCaseIndex++;
            }

            loadCaseIndex = 0;
            foreach (ILoadCase lc in lcs)
            {
                // The map must hold an entry for every load case id in the model.
                TypeOfLoadCase type = loadCaseSM_ToTypeLoadCaseMap[lc.Id];
                var lcReactions = new LoadCasesReaction3D();
                var supportReactions = new List<Reaction3D>();
                lcReactions.TypeOfLoadCase = type;
                CombiCoefficient lcUsed = comb.CombiRule[loadCaseIndex];
                // The coefficient is read out, changed and written back into CombiRule so the
                // combination carries the change.
                lcUsed.LcCoeff = 1;
                comb.CombiRule[loadCaseIndex] = lcUsed;

                foreach (IPointSupportNode supp in supports)
                {
                    float[] reaction = GetSupportReaction(supp, comb);
                    var rr3D = new Reaction3D
                    {
                        NodeId = supp.Id,
                        NodeName = supp.Name,
                        Rz = reaction[2],
                        MemberId = 1
                    };
                    supportReactions.Add(rr3D);

                    // Only the first six supports are read. The selection below reads indices 0 to
                    // 5, so at least six supports are needed.
                    if (supportReactions.Count == 6)
                        break;
                }

                lcReactions.NodeReaction3D.Add(supportReactions[0]);
                lcReactions.NodeReaction3D.Add(supportReactions[1]);


                int theHighest = 2;
                double prediction = supportReactions[2].Rz;
                for (int i = 3; i < 6; i++)
                {
                    // For WUr and PWU load cases the smallest Rz among indices 2 to 5 is chosen;
                    // for all other types, the largest. Example: -3, -5, -4, -1 under WUr select
                    // index 3, with Rz -5.
                    if (type == TypeOfLoadCase.WUr || type == TypeOfLoadCase.PWU)
                    {
                        if (prediction > supportReactions[i].Rz)
                        {
                            theHighest = i;
                            prediction = supportReactions[i].Rz;
                        }
                    }
                    else
                    {
                        if (prediction < supportReactions[i].Rz)
                        {
                            theHighest = i;
                            prediction = supportReactions[i].Rz;
                        }
                    }
                }

                // Renaming and renumbering the chosen reaction happens after the search, so the
                // comparison is made on the values as read.
                supportReactions[theHighest].NodeName = "X1";
                supportReactions[theHighest].NodeId = 3;
                lcReactions.NodeReaction3D.Add(supportReactions[theHighest]);

                // Resetting is needed because comb is shared across iterations; without it later
                // cases would add up.
                lcUsed.LcCoeff = 0;
                comb.CombiRule[loadCaseIndex] = lcUsed;
                loadCaseIndex++;
                reactions.Add(lcReactions);
            }

            return reactions;
        }

        /// <summary>
        /// Reads the displacement results at the support's geometric point for the given
        /// combination; component 2 is the Rz used by GetReaction.
        /// </summary>
        private float[] GetSupportReaction(IPointSupportNode supp, CombiDescription combiDescrChar)
        {
            var modelItem = supp.GeoPoint as IModelItem;

            _resultsTypeOfBayDisplacement.GetResultsVal(TypeResults.Displacement, modelItem,
                FEMIdent.NotUseInx, 0, ref combiDescrChar, out section);
            return section;
        }

        /// <summary>
        /// Both lists are cleared first, so repeated initialization does not pile up combinations.
        /// The filling order is UDP ULS, UDP SLS, WUPL ULS, WUPL SLS, then the country- and
        /// model-dependent situations; list order later decides pair order in Add.
        /// </summary>
        private void OptimalizeCombinationBasedOnFEM(IList<CombinationCritical> combinationsCR,
            IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap, bool reduceCombi)
        {
            _femResultsCounter = 0;
            DangerousCombinationsPositiveVariableBay.Clear();
            DangerousCombinationsNegativeVariableBay.Clear();
            ILoadCase[] loadCases =
                _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();

            LoadSituationType loadSituation = LoadSituationType.UDP;
            List<CombinationCritical> combinations = combinationsCR
                .Where(x => x.LoadSituation == LoadSituationType.UDP && x.CombinationType == CombinationType.ULS)
                .ToList();
            AddDangerousCombinations(loadCases, loadCaseSM_ToTypeLoadCaseMap, combinations, loadSituation,
                DangerousCombinationsPositiveVariableBay, CombinationType.ULS, reduceCombi);

            combinations = combinationsCR
                .Where(x => x.LoadSituation == LoadSituationType.UDP && x.CombinationType == CombinationType.SLS)
                .ToList();
            AddDangerousCombinations(loadCases, loadCaseSM_ToTypeLoadCaseMap, combinations, loadSituation,
                DangerousCombinationsNegativeVariableBay, CombinationType.SLS, reduceCombi);

            loadSituation = LoadSituationType.WUPL;
            combinations = combinationsCR
                .Where(x => x.LoadSituation == LoadSituationType.WUPL && x.CombinationType == CombinationType.ULS)
                .ToList();
            AddDangerousCombinations(loadCases, loadCaseSM_ToTypeLoadCaseMap, combinations, loadSituation,
                DangerousCombinationsPositiveVariableBay, CombinationType.ULS, reduceCombi);

            combinations = combinationsCR
                .Where(x => x.LoadSituation == LoadSituationType.WUPL && x.CombinationType == CombinationType.SLS)
                .ToList();
            AddDangerousCombinations(loadCases, loadCaseSM_ToTypeLoadCaseMap, combinations, loadSituation,
                DangerousCombinationsNegativeVariableBay, CombinationType.SLS, reduceCombi);

            // For SE, all ILOnly combinations, whatever their CombinationType, go into the SLS
            // list tagged as SLS.
            if (_model.CountryCode == CountryCode.SE)
            {
                loadSituation = LoadSituationType.ILOnly;
                combinations = combinationsCR.Where(x => x.LoadSituation == LoadSituationType.ILOnly).ToList();
                AddDangerousCombinations(loadCases, loadCaseSM_ToTypeLoadCaseMap, combinations, loadSituation,
                    DangerousCombinationsNegativeVariableBay, CombinationType.SLS, reduceCombi);
            }

            // For FI, all WUOnly combinations go into the SLS list tagged as SLS, which is where
            // GetDangerousCombinations finds its WUOnly pairs.
            if (_model.CountryCode == CountryCode.FI)
            {
                loadSituation = LoadSituationType.WUOnly;
                combinations = combinationsCR.Where(x => x.LoadSituation == LoadSituationType.WUOnly).ToList();
                AddDangerousCombinations(loadCases, loadCaseSM_ToTypeLoadCaseMap, combinations, loadSituation,
                    DangerousCombinationsNegativeVariableBay, CombinationType.SLS, reduceCombi);
            }

            // Accidental and accidental snow situations go into the ULS list tagged as ULS,
            // whatever their CombinationType.
            if (_model.CanBeAccidental())
            {
                loadSituation = LoadSituationType.ACCI_1;
                combinations = combinationsCR.Where(x => x.LoadSituation == LoadSituationType.ACCI_1).ToList();
                AddDangerousCombinations(loadCases, loadCaseSM_ToTypeLoadCaseMap, combinations, loadSituation,
                    DangerousCombinationsPositiveVariableBay, CombinationType.ULS, reduceCombi);

                loadSituation = LoadSituationType.ACCI_2;
                combinations = combinationsCR.Where(x => x.LoadSituation == LoadSituationType.ACCI_2).ToList();
                AddDangerousCombinations(loadCases, loadCaseSM_ToTypeLoadCaseMap, combinations, loadSituation,
                    DangerousCombinationsPositiveVariableBay, CombinationType.ULS, reduceCombi);
            }

            if (_model.IsSnowLoadAcc_1)
            {
                loadSituation = LoadSituationType.ACEXSF;
                combinations = combinationsCR.Where(x => x.LoadSituation == LoadSituationType.ACEXSF).ToList();
                AddDangerousCombinations(loadCases, loadCaseSM_ToTypeLoadCaseMap, combinations, loadSituation,
                    DangerousCombinationsPositiveVariableBay, CombinationType.ULS, reduceCombi);
            }

            if (_model.IsSnowLoadAcc_2)
            {
                loadSituation = LoadSituationType.ACEXSD;
                combinations = combinationsCR.Where(x => x.LoadSituation == LoadSituationType.ACEXSD).ToList();
                AddDangerousCombinations(loadCases, loadCaseSM_ToTypeLoadCaseMap, combinations, loadSituation,
                    DangerousCombinationsPositiveVariableBay, CombinationType.ULS, reduceCombi);
            }
        }

        /// <summary>
        /// Turns each critical combination into a coefficient vector with one entry per load case,
        /// in container order, and wraps it with its situation, type and source index. Each load
        /// case gets the Coeff of the first LoadCaseCalc of the same mapped TypeOfLoadCase, or 0.
        /// Example: load cases A of type G and B of type S, with only G at 1.35, give [1.35, 0].
        /// </summary>
        private void AddDangerousCombinations(IList<ILoadCase> loadCases,
            IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap, List<CombinationCritical> combinations,
            LoadSituationType loadSituation, IList<DangerousCombination> dangerousCombinations,
            CombinationType combinationType, bool reduceCombi)
        {
            string label = CombinationBuilder.FormatSituationLabel(combinationType.ToString(), loadSituation);
            IList<DangerousCombination> found = new List<DangerousCombination>();
            foreach (CombinationCritical combination in combinations)
            {
                var coefficients = new float[loadCases.Count];
                var index = 0;
                foreach (ILoadCase loadCase in loadCases)
                {
                    // Load cases that map to the same TypeOfLoadCase receive the same coefficient.
                    TypeOfLoadCase loadCaseType = loadCaseSM_ToTypeLoadCaseMap[loadCase.Id];
                    LoadCaseCalc loadCaseCalc =
                        combination.LoadCase.FirstOrDefault(x => x.TypeOfLoadCase == loadCaseType);
                    if (loadCaseCalc != null)
                    {
                        coefficients[index] = (float) loadCaseCalc.Coeff;
                    }

                    index++;
                }

                CombiDescription combiDescr = CombinationBuilder.BuildCombiDescription(coefficients, loadCases);
                _femResultsCounter++;
                var dangerousCombination = new DangerousCombination
                {
                    CombiDescr = combiDescr,
                    LoadSituation = loadSituation,
                    Coeffs = coefficients,
                    IndexOfCombinationCritical = combination.Index,
                    CombinationType = combinationType
                };
                found.Add(dangerousCombination);
            }

            // A single combination is never reduced; with more than one, only the combinations
            // that are decisive for some member remain.
            if (found.Count > 1 & reduceCombi)
            {
                found = ReduceCombinations(found, loadSituation);
            }

            dangerousCombinations.AddRange(found);
        }

        /// <summary>
        /// For each member, picks the combination with the extreme moment (component 4) over all
        /// its sections. WUPL looks for the minimum and every other situation for the maximum.
        /// The result holds each chosen combination once, ordered by IndexOfCombinationCritical.
        /// </summary>
        private IList<DangerousCombination> ReduceCombinations(IList<DangerousCombination> combinations,
            LoadSituationType loadSituation)
        {
            // A member's choice is stored as an index into combinations and resolved once all
            // members are done.
            var indexes = new List<int>(2);
            bool selectMax = loadSituation == LoadSituationType.WUPL;
            // The predicate captures currentExtreme by reference, so every later assignment to
            // currentExtreme changes what counts as better.
            float currentExtreme = selectMax ? float.PositiveInfinity : float.NegativeInfinity;
            Predicate<float> isBetterValue =
                value => !selectMax ? value > currentExtreme : value < currentExtreme;

            foreach (IMember1D member in _serviceInputParam.StructuralModel.ContainerStorage
                .GetContainer<IMember1D>().ToArray())
            {
                var extremes = new Tuple<float, int>[combinations.Count];
                for (var i = 0; i < combinations.Count; ++i)
                {
                    CombiDescription combiDescr = combinations[i].CombiDescr;
                    // Restarting the extreme for every combination makes extremes[i] that
                    // combination's own extreme moment over this member's sections. For WUPL it
                    // starts at positive infinity and falls; for other situations it starts at
                    // negative infinity and rises.
                    currentExtreme = selectMax ? float.PositiveInfinity : float.NegativeInfinity;
                    for (int numSection = _resultsTotal.GetNumSection(member), j = 0; j < numSection; ++j)
                    {
                        IIdentSection identSection = null;
                        var sectionIdent = new FEMIdent(true, j);
                        _resultsTotal.GetDx(TypeResults.Internalforces, member, sectionIdent, ref identSection);
                        _resultsTotal.GetResultsVal(TypeResults.Internalforces, member, sectionIdent, 0,
                            ref combiDescr, out section);
                        if (isBetterValue(section[4]))
                        {
                            currentExtreme = section[4];
                        }
                    }

                    extremes[i] = Tuple.Create(currentExtreme, i);
                }

                // Setting the captured value to zero turns the predicate into a sign test. Outside
                // WUPL, if no extreme is above zero the lowest extreme wins, otherwise the
                // highest: 5, 8 and 3 pick 8, and -2 and -7 pick -7. For WUPL, if no extreme is
                // below zero the lowest wins, otherwise the highest: -4 and -9 pick -4.
                currentExtreme = 0f;
                Tuple<float, int> best = extremes.All(x => !isBetterValue(x.Item1))
                    ? extremes.MinByCustom(x => x.Item1)
                    : extremes.MaxByCustom(x => x.Item1);
                indexes.Add(best.Item2);
            }

            var reduced = new List<DangerousCombination>();
            // Members that chose the same combination add it only once, and the result is sorted
            // by the source index, not by member order.
            indexes = indexes.Distinct().ToList();
            reduced.AddRange(indexes.Select(i => combinations[i]).OrderBy(x => x.IndexOfCombinationCritical));
            return reduced;
        }

        /// <summary>
        /// Get internal forces at position on bay
        /// </summary>
        /// <param name="bay"></param>
        /// <param name="positionReinforcement"></param>
        /// <param name="combiDescr"></param>
        /// <returns></returns>
        private float[] GetBayResults(IMember1D bay, double positionReinforcement,
            CombiDescription combiDescr)
        {
            // Reads at a position along the member instead of at a section index, so the position
            // may fall between sections.
            _resultsTotal.GetResultsVal(TypeResults.Internalforces, bay, FEMIdent.NotUseInx,
                positionReinforcement,
                ref combiDescr, out section);
            return section;
        }

        /// <summary>
        /// Over all deformation sections, keeps the signed value with the largest absolute size of
        /// component 2 and, separately, of component 4. Example: component 2 values -3, 5 and -7
        /// keep -7. Ties keep the earlier value, and a bay with all zeros yields zeros. The
        /// six-element result holds them at indices 2 and 4, with zeros elsewhere.
        /// </summary>
        private void ProcessBayDef(IMember1D bay, BayResult dataBay, CombiDescription combiDescr)
        {
            float deflectionMomentMax = 0f;
            float deflectionMomentMin = 0f;
            for (int idxSection = _resultsTypeOfBayDeformation.GetNumSection(bay), j = 0;
                j < idxSection;
                ++j)
            {
                IIdentSection identSection = null;
                var sectionIdent = new FEMIdent(true, j);

                //find deformation moment on bay
                _resultsTypeOfBayDeformation.GetDx(TypeResults.Deformation, bay, sectionIdent, ref identSection);

                _resultsTypeOfBayDeformation.GetResultsVal(TypeResults.Deformation, bay, sectionIdent, 0,
                    ref combiDescr, out section);

                if (Math.Abs(section[2]) > Math.Abs(deflectionMomentMax))
                    deflectionMomentMax = section[2];
                if (Math.Abs(section[4]) > Math.Abs(deflectionMomentMin))
                    deflectionMomentMin = section[4];
            }

            dataBay.DangerousSectionDeform = new[] {0, 0, deflectionMomentMax, 0, deflectionMomentMin, 0f};
        }

        private void ProcessNegativeDeflection(VariableSpan bayData, IMember1D bay, BayResult dataBay,
            CombiDescription combiDescr, LoadSituationType loadSituationType, VariableSpan bayGeometry)
        {
            (double, float[]) maxDeflectionMoment = GetMaxDeflectionMoment(bay, bayGeometry.OverlapBeg,
                bayData.Length - bayGeometry.OverlapEnd, combiDescr, ResultIndex.MomentIndex);

            // MedSupp and MedSupp2 are the moments at the bay's two supports, at its start and its end.
            var negativeDeflection =
                new NegativeDeflectionInfo(NegativeDeflectionMomentRatioSS, ZeroMomentLimitPositionSS)
                {
                    ZeroMomentPositions = dataBay.ZeroMomentPosition,
                    BayLength = bayData.Length,
                    Med = maxDeflectionMoment.Item2[4],
                    MedSupp = GetForcesInPosition(bay, 0, combiDescr)[4],
                    MedSupp2 = GetForcesInPosition(bay, bayData.Length, combiDescr)[4]
                };

            // Both slots hold found positions only when neither is the -1 default, which the -0.5
            // threshold separates from real positions. In that case the second slot is replaced by
            // the bay length minus its value.
            if (negativeDeflection.ZeroMomentPositions.Count > 1 &&
                negativeDeflection.ZeroMomentPositions[0] > -0.5 &&
                negativeDeflection.ZeroMomentPositions[1] > -0.5)
            {
                negativeDeflection.ZeroMomentPositions[1] =
                    bayData.Length - negativeDeflection.ZeroMomentPositions[1];
            }

            dataBay.NegativeDeflection = negativeDeflection;
        }

        /// <summary>
        /// Returns the position and forces of the largest moment in the window; the smallest, also
        /// found by the scan, is dropped.
        /// </summary>
        private (double, float[]) GetMaxDeflectionMoment(IMember1D bay, double posStart, double posEnd,
            CombiDescription combiDescr, ResultIndex magnitude)
        {
            (double, float[], double, float[]) extremes =
                FindDeflectionMomentExtremes(bay, posStart, posEnd, combiDescr, magnitude);
            return (extremes.Item1, extremes.Item2);
        }

        /// <summary>
        /// Scans every section and tracks the largest and smallest value of one force component
        /// inside the window from posStart to posEnd, with the position of each. Sections strictly
        /// inside the window are used as they are, and the window edges are added through
        /// interpolation between the neighbouring sections. Example: sections at 0, 1, 2, 3 with a
        /// window from 0.5 to 2.5 test an interpolated point at 0.5, section 1, section 2, and an
        /// interpolated point at 2.5.
        /// </summary>
        private (double, float[], double, float[]) FindDeflectionMomentExtremes(IMember1D bay, double posStart,
            double posEnd, CombiDescription combiDescr, ResultIndex resultIndex)
        {
            // Swapping keeps the window valid when the overlaps are longer than the bay.
            if (posStart > posEnd)
            {
                Tools.Swap(ref posStart, ref posEnd);
            }

            float[] maxForces = null;
            float[] minForces = null;
            float[] sectionInMomentPosition = null;
            double maxPosition = 0;
            double minPosition = 0;
            double previousPosition = 0;
            int magnitude = (int) resultIndex;

            for (int numSection = _resultsTotal.GetNumSection(bay), i = 0; i < numSection; ++i)
            {
                IIdentSection identSection = null;
                var sectionIdent = new FEMIdent(true, i);
                _resultsTotal.GetDx(TypeResults.Internalforces, bay, sectionIdent, ref identSection);
                double posSection = identSection.GetDx();
                // Every section is read, also those before the window, so that the previous
                // section's forces are at hand when the window's start is interpolated.
                _resultsTotal.GetResultsVal(TypeResults.Internalforces, bay, sectionIdent, 0, ref combiDescr,
                    out section);

                // A section takes part once it has reached the start and the previous section
                // still lies before the end; sections past the end after that are ignored.
                if (posStart <= posSection && previousPosition < posEnd)
                {
                    // The first section past the start brings in the interpolated start point
                    // before the section itself is tested.
                    if (previousPosition < posStart)
                    {
                        float[] sectionThenPosition = InterpolateSectionOnPos(previousPosition,
                            sectionInMomentPosition, posSection, section, posStart);

                        RetrieveDeflectionMoment(ref maxPosition, ref maxForces, ref sectionThenPosition,
                            ref posStart, magnitude);
                        RetrieveDeflectionMomentChange(ref minPosition, ref minForces, ref sectionThenPosition,
                            ref posStart, magnitude);
                    }
                    else if (posEnd <= posSection)
                    {
                        float[] sectionThenPosition = InterpolateSectionOnPos(previousPosition,
                            sectionInMomentPosition, posSection, section, posEnd);

                        RetrieveDeflectionMoment(ref maxPosition, ref maxForces, ref sectionThenPosition,
                            ref posEnd, magnitude);
                        RetrieveDeflectionMomentChange(ref minPosition, ref minForces, ref sectionThenPosition,
                            ref posEnd, magnitude);
                    }

                    if (posSection < posEnd)
                    {
                        RetrieveDeflectionMoment(ref maxPosition, ref maxForces, ref section, ref posSection,
                            magnitude);
                        RetrieveDeflectionMomentChange(ref minPosition, ref minForces, ref section, ref posSection,
                            magnitude);
                    }
                }

                // The current section and its position become the left neighbour for the next
                // step's interpolation.
                sectionInMomentPosition = section;
                previousPosition = posSection;
            }

            return (maxPosition, maxForces, minPosition, minForces);
        }

        /// <summary>
        /// Keeps the forces with the largest value of the given component and their position; the
        /// first call only takes the value, and ties keep the earlier one.
        /// </summary>
        private static void RetrieveDeflectionMoment(ref double deflectionMomentPos, ref float[] leftForces,
            ref float[] section, ref double position, int magnitude)
        {
            if (leftForces == null)
            {
                deflectionMomentPos = position;
                leftForces = section;
                return;
            }

            if (leftForces[magnitude] < section[magnitude])
            {
                deflectionMomentPos = position;
                leftForces = section;
            }
        }

        /// <summary>
        /// Mirrors RetrieveDeflectionMoment for the smallest value of the component; ties keep the
        /// earlier one.
        /// </summary>
        private static void RetrieveDeflectionMomentChange(ref double deflectionMomentPos,
            ref float[] rightForces, ref float[] section, ref double position, int magnitude)
        {
            if (rightForces == null)
            {
                deflectionMomentPos = position;
                rightForces = section;
                return;
            }

            if (rightForces[magnitude] > section[magnitude])
            {
                deflectionMomentPos = position;
                rightForces = section;
            }
        }

        /// <summary>
        /// Returns forces at a position along the member; ProcessNegativeDeflection reads the
        /// moment at 0 and at the bay length, the two supports.
        /// </summary>
        private float[] GetForcesInPosition(IMember1D bay, double position, CombiDescription combiDescr)
        {
            _resultsTotal.GetResultsVal(TypeResults.Internalforces, bay, FEMIdent.NotUseInx, position,
                ref combiDescr, out section);
            return section;
        }

        /// <summary>
        /// Scans every section of the bay once for three things: the largest and smallest moment
        /// (component 4) inside a window, the positions where the moment crosses zero, and the
        /// forces there. The window is cut by the overlaps scaled with BayForcesExtremeCoeff.
        /// Example: length 6, OverlapBeg 0.6, OverlapEnd 0.8 and a coefficient of 0.5 give a window
        /// from 0.3 to 5.6.
        /// </summary>
        private void ProcessBay(VariableSpan bayData, IMember1D bay, BayResult dataBay,
            CombiDescription combiDescr,
            LoadSituationType loadSituationType, VariableSpan bayGeometry)
        {
            double extremeCoeff = _model.BayForcesExtremeCoeff;
            double posStart = bayGeometry.OverlapBeg * extremeCoeff;
            double posEnd = bayData.Length - bayGeometry.OverlapEnd * extremeCoeff;
            if (posStart > posEnd)
            {
                Tools.Swap(ref posStart, ref posEnd);
            }

            float[] leftForces = null;
            float[] rightForces = null;
            float[] sectionInMomentPosition = null;
            // A slot still at -1 means no zero crossing was found for it.
            var zeroMomentPosition = new double[2] {-1, -1};
            var deflectionMomentPosChange = float.NegativeInfinity;
            var deflectionMomentNegChange = float.PositiveInfinity;
            double deflectionMomentPos = 0;
            double deflectionMomentNeg = 0;
            // Despite its name, this holds the position of the previous section throughout the
            // loop and serves as the left point for every interpolation.
            double zeroMomentPos = 0;
            int deflectionMomentPosIdInx = -1;
            int deflectionMomentNegIdInx = -1;
            int idxZeroM = 0;

            int numSection = _resultsTotal.GetNumSection(bay);
            for (var i = 0; i < numSection; ++i)
            {
                IIdentSection identSection = null;
                var sectionIdent = new FEMIdent(true, i);


                _resultsTotal.GetDx(TypeResults.Internalforces, bay, sectionIdent, ref identSection);
                _resultsTotal.GetResultsVal(TypeResults.Internalforces, bay, sectionIdent, 0,
                    ref combiDescr, out section);

                double posSection = identSection.GetDx();

                // Same window logic as FindDeflectionMomentExtremes: start and end points are
                // interpolated, sections strictly inside are used as they are.
                if (posStart <= posSection && zeroMomentPos < posEnd)
                {
                    if (zeroMomentPos < posStart)
                    {
                        float[] sectionThenPosition =
                            InterpolateSectionOnPos(zeroMomentPos, sectionInMomentPosition, posSection,
                                section, posStart);

                        RetrieveDeflectionMomentDef(ref deflectionMomentPos, ref leftForces,
                            ref deflectionMomentPosChange, ref deflectionMomentPosIdInx, i, posStart,
                            sectionThenPosition);
                        RetrieveDeflectionMomentNegDef(ref deflectionMomentNeg, ref rightForces,
                            ref deflectionMomentNegChange, ref deflectionMomentNegIdInx, i, posStart,
                            sectionThenPosition);
                    }
                    else if (posEnd <= posSection)
                    {
                        float[] sectionThenPosition
                            = InterpolateSectionOnPos(zeroMomentPos, sectionInMomentPosition, posSection,
                                section,
                                posEnd);

                        RetrieveDeflectionMomentDef(ref deflectionMomentPos, ref leftForces,
                            ref deflectionMomentPosChange, ref deflectionMomentPosIdInx, i,
                            posEnd,
                            sectionThenPosition);
                        RetrieveDeflectionMomentNegDef(ref deflectionMomentNeg, ref rightForces,
                            ref deflectionMomentNegChange, ref deflectionMomentNegIdInx, i, posEnd,
                            sectionThenPosition);
                    }


                    if (posSection < posEnd)
                    {
                        RetrieveDeflectionMomentDef(ref deflectionMomentPos, ref leftForces,
                            ref deflectionMomentPosChange, ref deflectionMomentPosIdInx,
                            i, posSection, section);
                        RetrieveDeflectionMomentNegDef(ref deflectionMomentNeg, ref rightForces,
                            ref deflectionMomentNegChange, ref deflectionMomentNegIdInx, i,
                            posSection,
                            section);
                    }
                }

                // The first section has no predecessor, so a zero moment exactly there is not
                // recorded.
                if (i != 0)
                {
                    // A moment within 1e-9 of zero counts as a zero point at the section itself,
                    // with no interpolation.
                    if (section[4].IsZero(1e-9f))
                    {
                        zeroMomentPosition[idxZeroM] = posSection;
                        // The first zero goes to slot 0 and every later zero overwrites slot 1, so
                        // slot 1 ends with the last zero along the bay.
                        if (idxZeroM == 0)
                            idxZeroM = 1;
                    }
                    else if (Math.Sign(sectionInMomentPosition[4]) != Math.Sign(section[4]))
                    {
                        // The moment takes the role of the interpolation argument and the position
                        // the role of the value, with target 0, which gives the position where the
                        // moment changes sign between the two sections.
                        double zeroPosition = MathHelper.Interpolate(sectionInMomentPosition[4], zeroMomentPos,
                            section[4], posSection,
                            0);
                        zeroMomentPosition[idxZeroM] = zeroPosition;
                        if (idxZeroM == 0)
                            idxZeroM = 1;
                    }
                }

                sectionInMomentPosition = section;
                zeroMomentPos = posSection;
            }

            // A found last zero is turned into its distance from the bay end. Example: length 6
            // and a last zero at 5.2 store 0.8.
            if (zeroMomentPosition[1] > 0)
            {
                zeroMomentPosition[1] = bayData.Length - zeroMomentPosition[1];
            }

            // For WUPL the two slots are exchanged, so the first slot holds the minimum
            // moment and the second the maximum. For every other situation the first slot holds
            // the maximum.
            if (loadSituationType == LoadSituationType.WUPL)
            {
                Tools.Swap(ref deflectionMomentPos, ref deflectionMomentNeg);
                Tools.Swap(ref leftForces, ref rightForces);
            }


            // The first pair is the maximum moment for non-WUPL situations and the minimum for
            // WUPL, after the swap above.
            dataBay.DangerousSectionAbsPos = deflectionMomentPos;
            dataBay.DangerousSectionForces = leftForces;

            dataBay.DangerousSectionAbsPos2 = deflectionMomentNeg;
            dataBay.DangerousSectionForces2 = rightForces;
            dataBay.ZeroMomentPosition = zeroMomentPosition;
        }

        /// <summary>
        /// Returns one of the given arrays itself when the target position equals either end.
        /// Otherwise it builds a new array and interpolates each component with
        /// MathHelper.Interpolate between the two sections. oldSection must not be null, so a
        /// predecessor section has to exist.
        /// </summary>
        private static float[] InterpolateSectionOnPos(double oldPosition, float[] oldSection,
            double newPositions,
            float[] newSection, double resultPosition)
        {
            if (resultPosition == oldPosition)
            {
                return oldSection;
            }

            if (resultPosition == newPositions)
            {
                return newSection;
            }

            var resultSection = new float[oldSection.Length];
            for (int j = oldSection.Length - 1; j >= 0; --j)
            {
                resultSection[j] =
                    (float) MathHelper.Interpolate(oldPosition, oldSection[j], newPositions, newSection[j],
                        resultPosition);
            }

            return resultSection;
        }

        /// <summary>
        /// Keeps the section with the highest moment (component 4) and its position; ties keep the
        /// earlier section.
        /// </summary>
        private static void RetrieveDeflectionMomentDef(ref double deflectionMomentPos, ref float[] leftForces,
            ref float deflectionMomentPosChange, ref int deflectionMomentPosIdInx, int indexSection, double position, float[] section)
        {
            if (section[4] > deflectionMomentPosChange)
            {
                deflectionMomentPosChange = section[4];
                leftForces = section;
                deflectionMomentPosIdInx = indexSection;
                deflectionMomentPos = position;
            }
        }

        /// <summary>
        /// Keeps the section with the lowest moment (component 4) and its position; ties keep the
        /// earlier section.
        /// </summary>
        private static void RetrieveDeflectionMomentNegDef(ref double deflectionMomentPos, ref float[] leftForces,
            ref float deflectionMomentPosChange, ref int deflectionMomentPosIdInx, int indexSection, double position, float[] section)
        {
            if (section[4] < deflectionMomentPosChange)
            {
                deflectionMomentPosChange = section[4];
                leftForces = section;
                deflectionMomentPosIdInx = indexSection;
                deflectionMomentPos = position;
            }
        }

        /// <summary>
        /// Reads the forces just inside the overlap on both sides of an intermediate support: on
        /// the left bay just past the start of its end overlap, and on the right bay just before
        /// the end of its start overlap. Example: OverlapBeg 0.6 on the right bay is read at
        /// 0.59999.
        /// </summary>
        private void GetOverlap(VariableSpan leftBayGeometry, VariableSpan rightBayGeometry, IMember1D leftBay,
            IMember1D rightBay, VariableSpan leftBayData,
            VariableSpan rightBayData, SupportResult support, CombiDescription combiDescr)
        {
            double positionFirst = leftBayGeometry.Length - leftBayData.OverlapEnd + boardGap;
            _resultsTotal.GetResultsVal(TypeResults.Internalforces, leftBay, FEMIdent.NotUseInx,
                positionFirst,
                ref combiDescr, out section);
            support.OverlapLeftForces = section;

            double positionSecond = rightBayData.OverlapBeg - boardGap;
            _resultsTotal.GetResultsVal(TypeResults.Internalforces, rightBay, FEMIdent.NotUseInx,
                positionSecond,
                ref combiDescr, out section);
            support.OverlapRighForces = section;
        }

        /// <summary>
        /// The forces on each side of a support come from the left bay's last section and the right
        /// bay's first section. A null bay leaves that side null, which is how the end supports get
        /// only one side.
        /// </summary>
        private void GetSupportReaction(IMember1D leftBay, IMember1D rightBay, SupportResult support,
            CombiDescription combiDescr)
        {
            if (leftBay != null)
            {
                int supportIndex = _resultsTotal.GetNumSection(leftBay) - 1;
                var identifier = new FEMIdent(true, supportIndex);
                _resultsTotal.GetResultsVal(TypeResults.Internalforces, leftBay, identifier, 0,
                    ref combiDescr, out section);
                support.LeftForces = section;
            }

            if (rightBay != null)
            {
                int supportIndex = 0;
                var identifier = new FEMIdent(true, supportIndex);
                _resultsTotal.GetResultsVal(TypeResults.Internalforces, rightBay, identifier, 0,
                    ref combiDescr, out section);
                support.RightForces = section;
            }
        }

        // Získá rezultanty pro podpory
        private void GetSupportReactionDef(IPointSupportNode supp, SupportResult support, CombiDescription combiDescr)
        {
            // The support's geometric point, as a model item, is what the displacement provider is
            // queried with; the result goes into Reactions.
            var modelItem = supp.GeoPoint as IModelItem;

            _resultsTypeOfBayDisplacement.GetResultsVal(TypeResults.Displacement, modelItem, FEMIdent.NotUseInx, 0,
                ref combiDescr, out section);
            support.Reactions = section;
        }
        #endregion

        /// <summary>
        /// Per-bay output of GetResults, filled by ProcessBay, ProcessNegativeDeflection and
        /// ProcessBayDef.
        /// </summary>
        [DebuggerDisplay("BayIndex={BayIndex}")]
        internal sealed class BayResult
        {
            public int BayIndex { get; set; }

            /// <summary>
            /// Position along the bay of the first extreme-moment section: the maximum outside
            /// WUPL, the minimum for WUPL.
            /// </summary>
            public double DangerousSectionAbsPos { get; set; }

            public double DangerousSectionAbsPos2 { get; set; }

            /// <summary>
            /// Six components from ProcessBayDef with only indices 2 and 4 set; it stays null when
            /// GetResults has no characteristic description.
            /// </summary>
            public float[] DangerousSectionDeform { get; set; }

            public float[] DangerousSectionForces { get; set; }

            public float[] DangerousSectionForces2 { get; set; }

            /// <summary>
            /// Slot 0 is the position of the first zero moment from the bay start; slot 1 is the
            /// last zero as distance from the bay end; -1 means none.
            /// </summary>
            public double[] ZeroMomentPosition { get; set; }

            public NegativeDeflectionInfo NegativeDeflection { get; internal set; }
        }

        /// <summary>
        /// Holds one BayResult per member and one SupportResult per support, both in index order.
        /// </summary>
        internal sealed class ResultsContainer
        {
            public List<BayResult> Bays { get; set; }

            /// <summary>
            /// Stays null unless the first bay has reinforcement; the same holds for the last bay
            /// below.
            /// </summary>
            public float[] ReinforcementForcesFirst { get; set; }

            public float[] ReinforcementForcesLast { get; set; }

            public List<SupportResult> Supports { get; set; }
        }

        [DebuggerDisplay("SupportInx={SupportInx}")]
        internal sealed class SupportResult
        {
            /// <summary>
            /// Forces from the last section of the bay to the left; null at the first support.
            /// </summary>
            public float[] LeftForces { get; set; }

            /// <summary>
            /// Overlap forces are set only at intermediate supports and stay null at both ends.
            /// </summary>
            public float[] OverlapLeftForces { get; set; }

            public float[] OverlapRighForces { get; set; }

            /// <summary>
            /// Displacement-provider results at the support node; GetReaction and GetSWReaction
            /// take Rz from component 2 of the same kind of array.
            /// </summary>
            public float[] Reactions { get; set; }

            /// <summary>
            /// Forces from the first section of the bay to the right; null at the last support.
            /// </summary>
            public float[] RightForces { get; set; }

            public int SupportInx { get; set; }
        }

        /// <summary>
        /// Several names share each value, so a cast to int gives only the position in the force
        /// array.
        /// </summary>
        private enum ResultIndex
        {
            FirstNode = 0,
            FirstNodeAlt = 0,
            FirstNodeOther = 0,
            SecondNode = 1,
            SecondNodeAlt = 1,
            SecondNodeOther = 1,
            ThirdNode = 2,
            ThirdNodeAlt = 2,
            ThirdNodeOther = 2,
            FourthNode = 3,
            FourthNodeAlt = 3,
            FourthNodeOther = 3,
            /// <summary>
            /// FindDeflectionMomentExtremes receives this value, 4, the same component the other
            /// scans read directly as section[4].
            /// </summary>
            MomentIndex = 4,
            MomentIndexAlt = 4,
            MomentIndexOther = 4,
            FifthNode = 5,
            FifthNodeAlt = 5,
            FifthNodeOther = 5
        }
    }
}
