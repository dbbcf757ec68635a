/*
 * Turns finite-element results for a run of 1D members into the section values, support forces and
 * reactions that the purlin checks read, with the first member treated as a cantilever.
 * InitializeResults must run first: it stores the model and the bay spans, and it loads internal
 * forces, deformations and nodal reactions from the first solver result manager into three
 * providers. GetResults then samples those providers for one combination across up to three
 * members starting at begMember. GetReaction and GetSWReaction read vertical support reactions.
 * Dangerous combinations and per-profile results stay cached until ClearCache, and every provider
 * read passes through the shared field _facturedValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.DataModel;
using CI.Geometry3D;
using CI.Mathematics;
using GALVENO.Results;
using GALVENO.Services.Common;
using CI.StructModel;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Apart from the cache accessors and CacheResults' dictionary, every member below reads
    /// _model, _bays, _serviceInputParam or a provider, so the five-argument InitializeResults has
    /// to be called before any of them.
    /// </summary>
    public class CantileverFemResultsService : IFemResultsCache, IFemResultsService
    {
        /// <summary>
        /// Small offset that moves sample positions just off an overlap edge or a support. For
        /// example, an end at 5.4 with no offset becomes 5.39999.
        /// </summary>
        private const double E_PRECISION = 0.00001;
        private IAnalysisModelDescriptor _analysisModelDescriptor;

        private CantileverData _model;
        private IList<VariableSpan> _bays;
        private IResultsSettings _resultsSettings;
        private IResultsSettings _resultsSettingsRes;
        private IResultsSettings _resultsSettingsReaction;
        private IFemResultsProvider _femResultsProvider;
        private IFemResultsProvider _femResultsProviderDisplace;
        private IServiceInputParam _serviceInputParam;
        /// <summary>
        /// Keyed by profile name. GetFemResults hands out this same instance, and SetFemResults and
        /// ClearCache empty it in place.
        /// </summary>
        private readonly Dictionary<string, IFemResults> _femResultsCache = new Dictionary<string, IFemResults>();
        /// <summary>
        /// Shared by GetDangerousCombinations and GetDangerousCombinationsNew: whichever runs first
        /// fills it, and both return that list until ClearCache sets it back to null.
        /// </summary>
        private List<IDangerousCombinationUlsSls> _dangerousCombinations;
        private IFemResultsProvider _femResultsReactionProvider;
        /// <summary>
        /// Holds whatever array the latest provider read returned through out. GetValues,
        /// GetFvReaction and the section loops return or keep that reference, so one read's values
        /// are reached through the same field the next read overwrites.
        /// </summary>
        private float[] _facturedValues = new float[6];

        public CantileverFemResultsService()
            : base()
        {
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, typed as object.
        /// </summary>
        public object GetFemResults()
        {
            return _femResultsCache;
        }

        /// <summary>
        /// Replaces the cache contents with the given entries. Because the cache is cleared first,
        /// no key can clash with an earlier one.
        /// </summary>
        public void SetFemResults(IDictionary<string, IFemResults> results)
        {
            _femResultsCache.Clear();

            foreach (var kvp in results)
            {
                _femResultsCache.Add(kvp.Key, kvp.Value);
            }
        }

        // The cantilever's results are held per profile and purlin: the members of
        // IFemResultsService without them are not supported, as in the other purlin services.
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

        public object GetResults(IDangerousCombinationUlsSls combination)
        {
            throw new NotSupportedException();
        }

        public void InitializeResults(IServiceInputParam serviceInputParam, object model)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns null when the profile has not been cached or has no entry for that combination
        /// index. The cast throws if the cached value is not a FemResults.
        /// </summary>
        public IFemCombiResults GetBaysDeformations(string profile, int indexOfCombinationCritical)
        {
            if (_femResultsCache.TryGetValue(profile, out var femResults))
            {
                if (((FemResults)femResults).Deformations.ContainsKey(indexOfCombinationCritical))
                {
                    return ((FemResults)femResults).Deformations[indexOfCombinationCritical];
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup as GetBaysDeformations, but it reads the Forces map of the cached
        /// FemResults.
        /// </summary>
        public IFemCombiResults GetBaysForces(string profile, int indexOfCombinationCritical)
        {
            if (_femResultsCache.TryGetValue(profile, out var femResults))
            {
                if (((FemResults)femResults).Forces.ContainsKey(indexOfCombinationCritical))
                {
                    return ((FemResults)femResults).Forces[indexOfCombinationCritical];
                }
            }

            return null;
        }
        
        /// <summary>
        /// Builds ULS/SLS combinations from every load case in the model. The two psi callbacks let
        /// CombinationBuilder pull factor rows from _model. After the first call the cached list is
        /// returned even if the load cases have changed.
        /// </summary>
        public IList<IDangerousCombinationUlsSls> GetDangerousCombinations()
        {
            if (_dangerousCombinations != null)
            {
                return _dangerousCombinations;
            }

            var loadCases = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            var isSnowLoadAccidental = _model.IsSnowLoadAccidental;

            _dangerousCombinations = CombinationBuilder.CreateUlsSlsCombinations(loadCases, false, isSnowLoadAccidental, false, _model.CountryCode,
                GetCharacteristicLoadsPsi, GetPermanentLoadsPsi);
            return _dangerousCombinations;
        }

        /// <summary>
        /// Builds from the given critical combinations and load-case type map instead of the psi
        /// callbacks. It shares the cache with GetDangerousCombinations, so it returns that list
        /// unchanged if that method ran first.
        /// </summary>
        public IList<IDangerousCombinationUlsSls> GetDangerousCombinationsNew(IList<CombinationCritical> combinationsCR, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            if (_dangerousCombinations != null)
            {
                return _dangerousCombinations;
            }

            var loadCases = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            var isSnowLoadAccidental = _model.IsSnowLoadAccidental;

            _dangerousCombinations = CombinationBuilder.CreateCriticalCombinations(loadCases, false, isSnowLoadAccidental, false, _model.CountryCode,
                combinationsCR, loadCaseSM_ToTypeLoadCaseMap);
            return _dangerousCombinations;
        }
        /// <summary>
        /// Samples one combination over the members begMember, begMember+1 and, where the range
        /// allows, begMember+2. Member begMember is the cantilever and becomes Bays[0]. Bays[1] and
        /// Bays[2] follow, then support results. Member indices are absolute positions in the
        /// model's member container, while _bays is indexed from 0 for the same three members.
        /// </summary>
        public object GetResults(IDangerousCombinationUlsSls combination, int begMember, int endMember)
        {
            CombiDescription combiDescrDesign = null;
            CombiDescription combiDescr = null;
            // The design description comes from Uls and the deflection description from Char. Each
            // falls back to the other when missing. If both are null, both descriptions stay null
            // and the per-bay Deflection step at the end is skipped.
            if (combination.Uls != null)
            {
                combiDescrDesign = combination.Uls.CombiDescr;
                var loadSituation = combination.Uls.LoadSituation;
            }
            if (combination.Char != null)
            {
                combiDescr = combination.Char.CombiDescr;
                var loadSituation = combination.Char.LoadSituation;
            }
            else
            {
                combiDescr = combiDescrDesign;
            }

            if (combiDescrDesign == null)
            {
                combiDescrDesign = combiDescr;
            }

            IList<IMember1D> members = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            var nodes = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();

            var typeBays = new MemberResults();

            var member1 = members[begMember];

            // add values from first profile (cantilever - first coordinate of bay)
            var span = _bays[0];
            // Samples the cantilever at NearSupportPosition back from its far end. For example, a
            // length of 1.2 with a NearSupportPosition of 0.1 gives 1.1.
            var position = GeomOperation.GetLength(member1.Geometry) - _model.CalculationSettings.NearSupportPosition;

            var femValues_Barrier_forces = new SectionPoint();
            femValues_Barrier_forces.Position = position;
            femValues_Barrier_forces.Values = GetValues(member1, position, combiDescrDesign);
            femValues_Barrier_forces.Profile = GetProfile(member1, position);
            femValues_Barrier_forces.IsSupportSection = true;
            var cantileverBeginning_forces = new BayResult();
            cantileverBeginning_forces.Forces.Add(femValues_Barrier_forces);

            typeBays.Bays.Add(cantileverBeginning_forces);
            // add forces and deflections from first coordinate of bay
            member1 = members[begMember+1];
            span = _bays[1];
            // On the first full bay, the start sample sits NearSupportPosition from its beginning
            // and is marked as a support section.
            position = _model.CalculationSettings.NearSupportPosition;
            var cantileverBeginning_deflections = new BayResult();
            var femValues_begin_deflections = new SectionPoint();
            femValues_begin_deflections.Position = position;
            femValues_begin_deflections.Values = GetValues(member1, position, combiDescrDesign);
            femValues_begin_deflections.Profile = GetProfile(member1, position);
            femValues_begin_deflections.IsSupportSection = true;
            femValues_begin_deflections.Index = 0; // deflection
            cantileverBeginning_deflections.Forces.Add(femValues_begin_deflections);

            // The search window for the middle value starts just past the start sample.
            var realCantileverBeginning = position + E_PRECISION;
            // add deflections from the middle of cantilever
            var realCantileverEnd = CI.Geometry3D.GeomOperation.GetLength(member1.Geometry);
            // The window ends before the end overlap. For example, a length of 6.0 with OverlapEnd
            // 0.6 gives 5.39999. With no overlap it ends E_PRECISION short of the member end.
            var zeroMomemntPosition = realCantileverEnd - span.OverlapEnd - E_PRECISION;
            // Picks a point in the window by component 4 of the internal forces (StationFourth).
            // See GetMaxDeflection for which extreme is returned.
            var deflectionOverlapEnd = GetMaxDeflection(member1, realCantileverBeginning, zeroMomemntPosition, combiDescrDesign, SectionStation.StationFourth);

            var femValues_min_deflections = new SectionPoint();
            femValues_min_deflections.Position = deflectionOverlapEnd.Item1;
            femValues_min_deflections.Values = deflectionOverlapEnd.Item2;
            femValues_min_deflections.Profile = GetProfile(member1, deflectionOverlapEnd.Item1);
            femValues_min_deflections.Index = 1; // deflection mid

            cantileverBeginning_deflections.Forces.Add(femValues_min_deflections);

            // add deflections from the end of cantilever
            var femValues_end_deflections = new SectionPoint();
            femValues_end_deflections.Position = zeroMomemntPosition;
            femValues_end_deflections.Values = GetValues(member1, zeroMomemntPosition, combiDescrDesign);
            // An end overlap makes this end sample a lap section. Only an overlap of exactly 0
            // makes it a support section instead.
            femValues_end_deflections.IsLap = span.OverlapEnd > 0;
            femValues_end_deflections.Profile = GetProfile(member1, zeroMomemntPosition);
            femValues_end_deflections.IsSupportSection = span.OverlapEnd == 0;
            femValues_end_deflections.Index = 2; // deflection end
            cantileverBeginning_deflections.Forces.Add(femValues_end_deflections);

            // we have to also pass information for checking if negative deflection is not
            // big enough near the imaginary support

            cantileverBeginning_deflections.NegativeDeflection = new NegativeDeflectionInfo
            (
                _model.CalculationSettings.NegativeDeflectionMomentRatio,
                _model.CalculationSettings.ZeroMomentLimitPosition
            )
            {
                ZeroMomentPositions = GetZeroMomentPositions(member1, combiDescrDesign),
                BayLength = realCantileverEnd,
                Med = deflectionOverlapEnd.Item2[4],
                MedSupp = GetValues(member1, 0, combiDescrDesign)[4],
            };
            // NegativeDeflection is set before the bay is added. Its Med is component 4 at the
            // chosen middle point, MedSupp is component 4 at position 0 of the same member, and
            // ZeroMomentPositions may be null (see GetZeroMomentPositions).
            typeBays.Bays.Add(cantileverBeginning_deflections);

            // The bound caps the bay list at three. For example, with 5 members and a range of 3,
            // the bound is 3 and only i = 2 runs; with a range of 2, the loop body never runs.
            for (var i = 2; i < MathHelper.Min(members.Count, 3, endMember - begMember + 1); i++)
            {
                member1 = members[begMember + i];
                // The start sample is the larger of OverlapBeg+E_PRECISION and
                // NearSupportPosition. For example, OverlapBeg 0.6 with NearSupportPosition 0.1
                // gives 0.60001, and OverlapBeg 0 gives 0.1.
                span = _bays[i];

                // add values from second coordinate from j-th bay
                position = Math.Max(span.OverlapBeg + E_PRECISION, _model.CalculationSettings.NearSupportPosition);
                var femValues_Barrier = new SectionPoint();
                femValues_Barrier.Position = position;
                femValues_Barrier.Values = GetValues(member1, position, combiDescrDesign);
                femValues_Barrier.IsLap = span.OverlapBeg > 0;
                femValues_Barrier.Profile = GetProfile(member1, position);
                femValues_Barrier.Index = 0;
                var bayTemplate_forces = new BayResult();
                bayTemplate_forces.Forces.Add(femValues_Barrier);

                // get deflection from member
                realCantileverBeginning = position;
                // The window end is trimmed the same way from the member end, so both overlaps
                // stay outside the search.
                realCantileverEnd = CI.Geometry3D.GeomOperation.GetLength(member1.Geometry) - Math.Max(span.OverlapEnd + E_PRECISION, _model.CalculationSettings.NearSupportPosition);
                deflectionOverlapEnd = GetMaxDeflection(member1, realCantileverBeginning, realCantileverEnd, combiDescrDesign, SectionStation.StationFourth);

                // add deflection in the middle of j-th bay
                var femValues_Deflection = new SectionPoint();
                femValues_Deflection.Position = deflectionOverlapEnd.Item1;
                femValues_Deflection.Values = deflectionOverlapEnd.Item2;
                femValues_Deflection.Profile = GetProfile(member1, deflectionOverlapEnd.Item1);
                femValues_Deflection.Index = 1; // deflection mid
                bayTemplate_forces.Forces.Add(femValues_Deflection);
                typeBays.Bays.Add(bayTemplate_forces);

            }

            // Support 0 lies between the cantilever and the first bay. LeftForces are read at the
            // cantilever's full length and RightForces at 0 on the next member.
            var currentSupport = new VariableSpanFemResultsService.SupportResult();
            currentSupport.SupportInx = 0;
            // First support: LeftForces are taken at the far end of the cantilever member and
            // RightForces at the start of the next member.
            currentSupport.LeftForces = GetValues(members[begMember], GeomOperation.GetLength(members[begMember].Geometry), combiDescrDesign);
            currentSupport.RightForces = GetValues(members[begMember + 1], 0, combiDescrDesign);
            var support = currentSupport;
            typeBays.Supports.Add(support);

            var firstSecondSupport = new VariableSpanFemResultsService.SupportResult();
            firstSecondSupport.SupportInx = 1; // so, it will be middle support
            firstSecondSupport.LeftForces = GetValues(members[begMember + 1], GeomOperation.GetLength(members[begMember + 1].Geometry), combiDescrDesign);
            support = firstSecondSupport;
            // Support 1 gets right-hand forces only when a third member exists in the range.
            // Otherwise only LeftForces are set. Overlap forces are read at the overlap edges, so
            // for example an OverlapEnd of 0.6 on a 6.0 member is read at 5.4.
            if (members.Count > 2 && endMember - begMember + 1 > 2)
            {
                support.RightForces = GetValues(members[begMember + 2], 0, combiDescrDesign);

                if (_bays[1].OverlapEnd > 0)
                {
                    support.OverlapLeftForces = GetValues(members[begMember + 1], GeomOperation.GetLength(members[begMember + 1].Geometry) - _bays[1].OverlapEnd, combiDescrDesign);
                }
                if (_bays[2].OverlapBeg > 0)
                {
                    support.OverlapRighForces = GetValues(members[begMember + 2], _bays[2].OverlapBeg, combiDescrDesign);
                }
            }
            typeBays.Supports.Add(support);

            // A third support is added only when the range spans at least four members (endMember
            // - begMember > 2), even though at most three bays are produced.
            if (endMember - begMember > 2)
            {
                var lastVariableBay = new VariableSpanFemResultsService.SupportResult();
                lastVariableBay.SupportInx = 2; // so, it will be middle support
                lastVariableBay.LeftForces = GetValues(members[begMember + 2], GeomOperation.GetLength(members[begMember + 2].Geometry), combiDescrDesign);
                support = lastVariableBay;

                if (_bays[2].OverlapEnd > 0)
                {
                    support.OverlapLeftForces = GetValues(members[begMember + 2], GeomOperation.GetLength(members[begMember + 2].Geometry) - _bays[2].OverlapEnd, combiDescrDesign);
                }

                if (members.Count > 3)
                {
                    support.RightForces = GetValues(members[begMember + 3], 0, combiDescrDesign);

                    if (_bays[3].OverlapBeg > 0)
                    {
                        support.OverlapRighForces = GetValues(members[begMember + 3], _bays[3].OverlapBeg, combiDescrDesign);
                    }
                }


                typeBays.Supports.Add(support);
            }


            // add maximal deformation of each bay
            if (combiDescr != null)
            {
                // Uses the same bound as the bay loop, so each index maps to an existing Bays
                // entry. Each bay's Deflection is the deformation section with the largest
                // absolute component 2.
                for (int i = 0; i < MathHelper.Min(3, members.Count, endMember - begMember + 1); i++)
                {
                    member1 = members[i + begMember];
                    var forces = typeBays.Bays[i];
                    var maxDeformation = GetMaxDeformation(member1, combiDescr);
                    var femValues = new SectionPoint
                    {
                        Position = maxDeformation.Item1,
                        Values = maxDeformation.Item2
                    };
                    forces.Deflection = femValues;
                }
            }

            return typeBays;
        }

        /// <summary>
        /// Walks the internal-force sections and collects the positions where component 4 is zero
        /// or changes sign. Returns null when component 4 is zero (within 1E-09) at every section,
        /// which includes a member with no sections.
        /// </summary>
        private IList<double> GetZeroMomentPositions(IMember1D member1, CombiDescription combinationCriterion)
        {
            var l = new List<double>();
            var recentVal = 0.0;
            var recentZero = 0.0;
            var found = false;
            var numSections = _femResultsProvider.GetNumSection(member1);
            for (var sec = 0; sec < numSections; sec++)
            {
                IIdentSection info = null;
                var iIdent = new FEMIdent(true, sec);
                _femResultsProvider.GetDx(TypeResults.InternalForces, member1, iIdent, ref info);
                _femResultsProvider.GetResultsVal(TypeResults.InternalForces, member1, iIdent, 0, ref combinationCriterion, out _facturedValues);
                found |= !_facturedValues[4].IsZero(1E-09F);

                // The first section only seeds recentVal. recentZero keeps its initial 0.0, so the
                // first interval is treated as starting at position 0.
                if (sec == 0)
                {
                    recentVal = _facturedValues[4];
                    if (_facturedValues[4].IsZero(1E-09F))
                    {
                        l.Add(info.GetDx());
                    }
                    continue;
                }

                // An exact zero is recorded directly. Its value then becomes recentVal, so the
                // next non-zero section does not interpolate a second crossing for the same zero.
                if (_facturedValues[4].IsZero(1E-09F))
                {
                    l.Add(info.GetDx());
                }
                else if (Math.Sign(_facturedValues[4]) != Math.Sign(recentVal) && !recentVal.IsZero(1E-09))
                {
                    // use MathHelper function Interpolate to interpolate value between
                    // a and b value, e.g. (0.1, 10) and (0.2, 124), see https://en.wikipedia.org/wiki/Linear_interpolation
                    double interpolatedZero = MathHelper.Interpolate(recentVal, recentZero, _facturedValues[4], info.GetDx(), 0);

                    // Inverse linear interpolation with the values as arguments and the positions
                    // as results. For example, -2 at 1.0 followed by 3 at 1.5 gives 1.0 + 0.5 ×
                    // 2/5 = 1.2.
                    l.Add(interpolatedZero);
                }

                recentVal = _facturedValues[4];
                recentZero = info.GetDx();
            }
            if (!found)
            {
                return null;
            }
            return l;
        }

        /// <summary>
        /// Adds up element lengths and returns the begin cross-section name of the first element
        /// whose cumulative end reaches the position. For example, elements of 2.0 and 3.0 with
        /// position 2.5 select the second element.
        /// </summary>
        private string GetProfile(IMember1D member1, double position)
        {
            var offset = 0.0;
            for (var i = 0; i < member1.Elements1D.Count; i++)
            {
                var el = member1.Elements1D[i];
                var len = CI.Geometry3D.GeomOperation.GetLength(el.LineSegment);
                offset += len;
                if (position <= offset)
                    return el.CrossSectionBegin.Name;
            }
            // A position past the member's total length falls back to the first element's section.
            return member1.Elements1D[0].CrossSectionBegin.Name;
        }

        /// <summary>
        /// Stores the inputs, then sets up the three providers: internal forces on all members,
        /// nodal reactions on point supports, and deformations on all members. For each, it clears
        /// temporary results and reads from the solver.
        /// </summary>
        public void InitializeResults(IServiceInputParam serviceInputParam, CantileverData model, IList<VariableSpan> bays, IList<CombinationCritical> combinationsCR, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            _model = model;
            _bays = bays;

            _serviceInputParam = serviceInputParam;

            var resultManager = serviceInputParam.ProjectResultManager.GetFirstSolverResultManager();
            // zakladne forces
            _femResultsProvider = resultManager.GetResultProvider(serviceInputParam, TypeResults.InternalForces);
            // maximalne zvisly posun
            _femResultsProviderDisplace = resultManager.GetResultProvider(serviceInputParam, TypeResults.Deformation);
            // maximalne reakcie
            _femResultsReactionProvider = resultManager.GetResultProvider(serviceInputParam, TypeResults.NodalReaction);

            _analysisModelDescriptor = serviceInputParam.StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData;

            var structModel = serviceInputParam.StructuralModel;
            IContainer<IMember1D> members;
            IContainer<ILineSupportSegment> lineSupportSegments;
            // zakladne forces
            if (_resultsSettings == null)
            {
                // The settings objects are built only on the first call. Later calls reuse them
                // and only rebuild their selection lists.
                _resultsSettings = new ResultsSettings()
                {
                    ResultsSettingsGlobal = new ResultsSettingsGlobal(),
                };
                _resultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.Local;

                _resultsSettings.TypeResults = TypeResults.InternalForces;
                
                _resultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = InternalForcesSolverDimensional.D3;
                _resultsSettings.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }

            // The selection is emptied before refilling, so repeated initialisation does not pile
            // up duplicate members.
            _resultsSettings.SelectionItemList.ClearUI(true);
            members = structModel.ContainerStorage.GetContainer<IMember1D>();
            foreach (var member in members)
            {
                _resultsSettings.SelectionItemList.AddItemToSelectionUI(member);
            }

            // Temporary results are cleared before each read so the provider reflects the new
            // selection.
            _femResultsProvider.ClearTemporaryResultsInProvider();
            _femResultsProvider.ReadResultsFromSolver(_resultsSettings, _analysisModelDescriptor);

            
            // reakcie
            if (_resultsSettingsReaction == null)
            {
                _resultsSettingsReaction = new ResultsSettings()
                {
                    ResultsSettingsGlobal = new ResultsSettingsGlobal(),
                };

                _resultsSettingsReaction.TypeResults = TypeResults.NodalReaction;
                _resultsSettingsReaction.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }

            _resultsSettingsReaction.SelectionItemList.ClearUI(true);
            foreach (var pointSup in serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>())
            {
                _resultsSettingsReaction.SelectionItemList.AddItemToSelectionUI(pointSup);
            }

            _femResultsReactionProvider.ClearTemporaryResultsInProvider();
            _femResultsReactionProvider.ReadResultsFromSolver(_resultsSettingsReaction, _analysisModelDescriptor);

            if (serviceInputParam.StructuralModel.ContainerStorage.TryGetContainer<ILineSupportSegment>(out lineSupportSegments))
            {
                foreach (var lineSup in lineSupportSegments)
                {
                    _resultsSettingsReaction.SelectionItemList.AddItemToSelectionUI(lineSup);
                }
            }

            if (_resultsSettingsRes == null)
            {
                // Deformations are requested in the local direction. GetMaxDeformation then reads
                // component 2 of these values.
                _resultsSettingsRes = new ResultsSettings()
                {
                    ResultsSettingsGlobal = new ResultsSettingsGlobal()
                };
                _resultsSettingsRes.ResultsSettingsGlobal.DeformationDirection = DeformationDirection.Local;

                _resultsSettingsRes.TypeResults = TypeResults.Deformation;

                _resultsSettingsRes.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }

            _resultsSettingsRes.SelectionItemList.ClearUI(true);
            foreach (var member in members)
            {
                _resultsSettingsRes.SelectionItemList.AddItemToSelectionUI(member);
            }
            _femResultsProviderDisplace.ClearTemporaryResultsInProvider();
            var res = _femResultsProviderDisplace.ReadResultsFromSolver(_resultsSettingsRes, _analysisModelDescriptor);
        }



        /// <summary>
        /// Forces the next GetDangerousCombinations call to rebuild, and empties the profile cache
        /// so CacheResults can add the same profiles again.
        /// </summary>
        public void ClearCache()
        {
            _dangerousCombinations = null;

            _femResultsCache.Clear();
        }

        /// <summary>
        /// Reads component 2 of the nodal reaction, stored as Rz, under a one-entry combination
        /// built from the first self-weight load case. It visits the elements of members begMember
        /// through endMember in order and returns after the first two distinct support nodes found.
        /// </summary>
        public ModelSWReaction3D GetSWReaction(int begMember, int endMember, int modelID)
        {
            var result = new ModelSWReaction3D
            {
                ModelId = modelID,
            };



            var members = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            var loadCases = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();

            var lsMembers = new List<IElement1D>();

            for (var i = begMember; i <= endMember; i++)
            {
                lsMembers.AddRange(members[i].Elements1D);
            }



            var combiDescr = new CombiDescription();
            var swLoadCase = loadCases.FirstOrDefault(x => x.IsSelfWeight);

            combiDescr.CombiRule.Add(new CombiCoefficient(1, 0, swLoadCase));

            var nodes = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();
            var femIdent = new FEMIdent(true, 0);
            IIdentSection identSection = null;

            foreach (var element in lsMembers)
            {
                // A node matches when its GeoPoint compares equal to the element's start or end
                // point.
                var beginNode = nodes.FirstOrDefault(x => x.GeoPoint == element.LineSegment.StartPoint);
                var endNode = nodes.FirstOrDefault(x => x.GeoPoint == element.LineSegment.EndPoint);

                if (beginNode != null)
                {
                    // A node shared by two elements is read only once, checked by node id.
                    if (result.NodeReaction3D.FirstOrDefault(x => x.NodeId == beginNode.Id) == null)
                    {
                        _femResultsReactionProvider.GetDx(TypeResults.NodalReaction, beginNode, femIdent, ref identSection);
                        _femResultsReactionProvider.GetResultsVal(TypeResults.NodalReaction, beginNode, FEMIdent.NotUseInx, identSection.GetDx(), ref combiDescr, out var facturedValues);

                        var swRes = new Reaction3D {Rz = facturedValues[2], NodeId = beginNode.Id};

                        result.NodeReaction3D.Add(swRes);
                    }
                }

                if (endNode != null)
                {
                    if (result.NodeReaction3D.FirstOrDefault(x => x.NodeId == endNode.Id) == null)
                    {
                        _femResultsReactionProvider.GetDx(TypeResults.NodalReaction, endNode, femIdent, ref identSection);
                        _femResultsReactionProvider.GetResultsVal(TypeResults.NodalReaction, endNode, FEMIdent.NotUseInx, identSection.GetDx(), ref combiDescr, out var facturedValues);

                        var swRes = new Reaction3D {Rz = facturedValues[2], NodeId = endNode.Id};

                        result.NodeReaction3D.Add(swRes);
                    }
                }

                // Stops after two reactions, so supports further along the range are not read.
                if (result.NodeReaction3D.Count == 2)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Produces one entry per load case with the Rz reaction of every point support, by running
        /// a combination in which only that load case is active.
        /// </summary>
        public IList<LoadCasesReaction3D> GetReaction(IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            var result = new List<LoadCasesReaction3D>();

            IList<IPointSupportNode> nodes = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();
            IList<ILoadCase> loadCases = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();

            var combiDescr = new CombiDescription();

            var i = 0;
            // Every load case gets a rule entry at position i. The loop below then switches
            // exactly one entry on at a time.
            foreach (var loadCase in loadCases)
            {
                combiDescr.CombiRule.Add(new CombiCoefficient(0, i, loadCase));
                i += 1;
            }
            i = 0;

            foreach (var loadCase in loadCases)
            {
                // Throws KeyNotFoundException if a load case id is missing from the map.
                var tol = loadCaseSM_ToTypeLoadCaseMap[loadCase.Id];
                var load = new LoadCasesReaction3D();
                load.TypeOfLoadCase = tol;

                // urobim kvazi vypocet jako 1xLC
                var c = combiDescr.CombiRule[i];
                // The entry is copied, changed and written back. Writing it back updates the list
                // even if entries are value types.
                c.LcCoeff = 1.0f;
                combiDescr.CombiRule[i] = c;

                // Nodes are visited from last to first, so each NodeReaction3D list is in reverse
                // container order.
                for (var j = nodes.Count - 1; j >= 0; j--)
                {
                    var node = nodes[j];
                    var facturedValues = GetFvReaction(node, combiDescr);
                    var swRes = new Reaction3D();
                    swRes.NodeId = node.Id;
                    swRes.NodeName = node.Name;
                    swRes.Rz = facturedValues[2];
                    // MemberId is set to 1 for every reaction.
                    swRes.MemberId = 1;

                    load.NodeReaction3D.Add(swRes);
                }

                // vratim combinaciu do povodneho stavu, kde je kombinacia vsude 0 (tak som ju prebral)
                c.LcCoeff = 0.0f;
                combiDescr.CombiRule[i] = c;

                i += 1;

                result.Add(load);
            }

            return result;
        }

        /// <summary>
        /// Reads the reaction at position 0.0 of the node's GeoPoint and returns the shared buffer.
        /// </summary>
        private float[] GetFvReaction(IPointSupportNode node, CombiDescription combiDescr)
        {
            var gpm = node.GeoPoint as IModelItem;

            _femResultsReactionProvider.GetResultsVal(TypeResults.NodalReaction, gpm, FEMIdent.NotUseInx, 0.0, ref combiDescr, out _facturedValues);
            return _facturedValues;
        }

        /// <summary>
        /// Caches femResults for given profile, beginning member and ending member
        /// </summary>
        public void CacheResults(string profile, int begMember, int endMember, IList<DangerousCombination> dangerousCombinationsUls, IList<DangerousCombination> dangerousCombinationsSls)
        {
            // Dictionary.Add throws if the profile is already cached, so ClearCache or
            // SetFemResults must run before caching a profile again.
            IFemResults fem = CombinationBuilder.BuildFemResults(_serviceInputParam, _femResultsProvider, begMember, endMember, _analysisModelDescriptor, _resultsSettings, dangerousCombinationsUls, dangerousCombinationsSls);
            _femResultsCache.Add(profile, fem);
        }

        /// <summary>
        /// Scans deformation sections for the largest absolute component 2 and returns its position
        /// and values. If every value is 0, it returns position 0 and an all-zero array.
        /// </summary>
        private (double, float[]) GetMaxDeformation(IMember1D member1, CombiDescription combinationCriterion)
        {
            var maxFacturedValues = new float[6];
            var maxVal = 0.0;

            var numSections = _femResultsProviderDisplace.GetNumSection(member1);
            for (var sec = 0; sec < numSections; sec++)
            {
                IIdentSection info = null;
                var iIdent = new FEMIdent(true, sec);
                _femResultsProviderDisplace.GetDx(TypeResults.Deformation, member1, iIdent, ref info);
                _femResultsProviderDisplace.GetResultsVal(TypeResults.Deformation, member1, iIdent, 0, ref combinationCriterion, out _facturedValues);

                if (Math.Abs(_facturedValues[2]) > Math.Abs(maxFacturedValues[2]))
                {
                    // Copies into a local array, so the kept maximum does not change when later
                    // reads reassign _facturedValues.
                    Array.Copy(_facturedValues, maxFacturedValues, _facturedValues.Length);
                    maxVal = info.GetDx();
                }
            }

            return (maxVal, maxFacturedValues);
        }

        /// <summary>
        /// Reads internal forces at an arbitrary position (FEMIdent.NotUseInx) instead of at a
        /// section index.
        /// </summary>
        private float[] GetValues(IMember1D member1, double position, CombiDescription combinationCriterion)
        {
            _femResultsProvider.GetResultsVal(TypeResults.InternalForces, member1, FEMIdent.NotUseInx,
                position, ref combinationCriterion, out _facturedValues);
            return _facturedValues;
        }

        /// <summary>
        /// GetMinMaxDeflection returns the largest component first and the smallest second. The
        /// smallest is used unless it falls within 1E-10 of either end of the window, in which case
        /// the largest is used. For example, with -3 at 1.0 inside [0.5, 2.0], it returns (1.0,
        /// values).
        /// </summary>
        private (double, float[]) GetMaxDeflection(IMember1D member1, double from, double to, CombiDescription combinationCriterion, SectionStation station)
        {
            var minMax = GetMinMaxDeflection(member1, from, to, combinationCriterion, station);

            if (minMax.Item3.IsEqual(from, 1E-10) || minMax.Item3.IsEqual(to, 1E-10))
            {
                return (minMax.Item1, minMax.Item2);
            }

            return (minMax.Item3, minMax.Item4);
        }

        /// <summary>
        /// Collects the section extremes of the chosen component inside [from, to], adding values
        /// interpolated at the two limits. If no section falls in range, both arrays stay null and
        /// both positions stay 0.
        /// </summary>
        private (double, float[], double, float[]) GetMinMaxDeflection(IMember1D member1, double from, double to, CombiDescription combinationCriterion, SectionStation station)
        {
            // Reversed limits are swapped, so the window is always ascending.
            if (from > to)
            {
                Tools.Swap(ref from, ref to);
            }

            float[] minFacturedValues = null;
            float[] maxFacturedValues = null;
            float[] lastFacturedValues = null;
            double minVal = 0;
            double maxVal = 0;
            double lastVal = 0;
            // The station's enum value is used directly as the component index in the factored
            // values.
            var index = (int)station;

            var numSections = _femResultsProvider.GetNumSection(member1);

            for (var sec = 0; sec < numSections; sec++)
            {
                IIdentSection info = null;
                var iIdent = new FEMIdent(true, sec);

                _femResultsProvider.GetDx(TypeResults.InternalForces, member1, iIdent, ref info);

                var curPosition = info.GetDx();

                // A section is read only if it lies at or after from and the previous position was
                // still before to, so the first section at or past to is read once for the end
                // interpolation.
                if (from <= curPosition && lastVal < to)
                {
                    _femResultsProvider.GetResultsVal(TypeResults.InternalForces, member1, iIdent, 0, ref combinationCriterion, out _facturedValues);

                    // Uses interpolation between lastVal/lastFacturedValues and the current
                    // section to add a value exactly at from. A section at or past to instead gets
                    // a value exactly at to.
                    if (lastVal < from)
                    {
                        var interpolatedFv = Interpolate(lastVal, lastFacturedValues, curPosition, _facturedValues, from);
                        SwapFacturedValuesLessThan(ref minVal, ref minFacturedValues, ref interpolatedFv, ref from, index);
                        SwapFacturedValuesGreaterThan(ref maxVal, ref maxFacturedValues, ref interpolatedFv, ref from, index);
                    }
                    else if (to <= curPosition)
                    {
                        var interpolatedFv = Interpolate(lastVal, lastFacturedValues, curPosition, _facturedValues, to);
                        SwapFacturedValuesLessThan(ref minVal, ref minFacturedValues, ref interpolatedFv, ref to, index);
                        SwapFacturedValuesGreaterThan(ref maxVal, ref maxFacturedValues, ref interpolatedFv, ref to, index);
                    }

                    // Sections strictly before to are candidates themselves. A section at or past
                    // to contributes only through the interpolated end value.
                    if (curPosition < to)
                    {
                        SwapFacturedValuesLessThan(ref minVal, ref minFacturedValues, ref _facturedValues, ref curPosition, index);
                        SwapFacturedValuesGreaterThan(ref maxVal, ref maxFacturedValues, ref _facturedValues, ref curPosition, index);
                    }
                }
                // The position and array are carried forward on every section, whether or not it
                // was read.
                lastFacturedValues = _facturedValues;
                lastVal = curPosition;
            }
            return (minVal, minFacturedValues, maxVal, maxFacturedValues);
        }

        /// <summary>
        /// Despite its name, it keeps the candidate whose component is larger. The fourth argument
        /// is the candidate's position. The first candidate is always taken.
        /// </summary>
        private void SwapFacturedValuesLessThan(ref double minVal, ref float[] minFacturedValues, ref float[] facturedValues, ref double maxVal, int index)
        {
            if (minFacturedValues == null)
            {
                minVal = maxVal;
                minFacturedValues = facturedValues;
                return;
            }

            if (minFacturedValues[index] < facturedValues[index])
            {
                minVal = maxVal;
                minFacturedValues = facturedValues;
            }
        }

        /// <summary>
        /// Keeps the candidate whose component is smaller. It is paired with
        /// SwapFacturedValuesLessThan so the two together track both extremes.
        /// </summary>
        private void SwapFacturedValuesGreaterThan(ref double minVal, ref float[] minFacturedValues, ref float[] facturedValues, ref double maxVal, int index)
        {
            if (minFacturedValues == null)
            {
                minVal = maxVal;
                minFacturedValues = facturedValues;
                return;
            }

            if (minFacturedValues[index] > facturedValues[index])
            {
                minVal = maxVal;
                minFacturedValues = facturedValues;
            }
        }

        /// <summary>
        /// Linear interpolation of every component between two sections. An exact match on either
        /// position returns that input array itself rather than a new one.
        /// </summary>
        private static float[] Interpolate(double aArg, float[] a, double bArg, float[] b, double valueArg)
        {
            if (valueArg == aArg)
            {
                return a;
            }

            if (valueArg == bArg)
            {
                return b;
            }

            var value = new float[a.Length];

            for (var i = a.Length - 1; i >= 0; i--)
            {
                value[i] = (float)MathHelper.Interpolate(aArg, a[i], bArg, b[i], valueArg);
            }

            return value;
        }

        /// <summary>
        /// Both callbacks are handed to CombinationBuilder and simply forward to the model's ULS
        /// and SLS factor rows.
        /// </summary>
        private IList<float[]> GetCharacteristicLoadsPsi(LoadSituationType loadSituationType)
        {
            return _model.GetUlsCombinations(loadSituationType);
        }

        private IList<float[]> GetPermanentLoadsPsi(LoadSituationType loadSituationType)
        {
            return _model.GetSlsCombinations(loadSituationType);
        }
        /// <summary>
        /// Several names share each value from 0 to 5. Within this class only StationFourth is
        /// passed, which selects component 4.
        /// </summary>
        private enum SectionStation
        {
            StationStart = 0,
            StationOrigin = 0,
            StationBegin = 0,
            StationFirstQuarter = 1,
            StationFirstThird = 1,
            StationMiddleOne = 1,
            StationSecond = 2,
            StationSecondQuarter = 2,
            StationSecondThird = 2,
            StationThird = 3,
            StationThirdQuarter = 3,
            StationThirdEnd = 3,
            StationFourth = 4,
            StationFourthQuarter = 4,
            StationFourthEnd = 4,
            StationFifth = 5,
            StationFifthQuarter = 5,
            StationFifthEnd = 5,
        }

        /// <summary>
        /// A single sampled section: where it is, its values, the profile name there, and whether
        /// it is a lap or support section.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("Index={Index}")]
        internal sealed class SectionPoint
        {
            private int index;
            private bool isLap;
            private bool isSupportSection;
            private double position;
            private string profile;
            private float[] values;

            public SectionPoint()
            {
            }

            /// <summary>
            /// In Bays[1], 0, 1 and 2 mark the start, middle and end samples. Later bays use 0 and
            /// 1.
            /// </summary>
            public int Index
            {
                get
                {
                    return index;
                }

                set
                {
                    index = value;
                }
            }

            public bool IsLap
            {
                get
                {
                    return isLap;
                }

                set
                {
                    isLap = value;
                }
            }

            /// <summary>
            /// Only code in this assembly can set this flag.
            /// </summary>
            public bool IsSupportSection
            {
                get
                {
                    return isSupportSection;
                }

                internal set
                {
                    isSupportSection = value;
                }
            }
            
            public double Position
            {
                get
                {
                    return position;
                }

                set
                {
                    position = value;
                }
            }

            public string Profile
            {
                get
                {
                    return profile;
                }

                set
                {
                    profile = value;
                }
            }

            public float[] Values
            {
                get
                {
                    return values;
                }

                set
                {
                    values = value;
                }
            }
        }
        /// <summary>
        /// One bay: its ordered section samples, the section with maximum deformation, and, for
        /// Bays[1] only, the NegativeDeflection data.
        /// </summary>
        internal sealed class BayResult
        {
            private CantileverFemResultsService.SectionPoint deflection;
            private Pelvilor.CalcController.Checks.NegativeDeflectionInfo negativeDeflection;
            private readonly System.Collections.Generic.List<CantileverFemResultsService.SectionPoint> forces = new System.Collections.Generic.List<CantileverFemResultsService.SectionPoint>();
            public BayResult()
            {
            }

            public System.Collections.Generic.List<CantileverFemResultsService.SectionPoint> Forces
            {
                get
                {
                    return this.forces;
                }
            }

            public CantileverFemResultsService.SectionPoint Deflection
            {
                get
                {
                    return this.deflection;
                }

                internal set
                {
                    this.deflection = value;
                }
            }

            public Pelvilor.CalcController.Checks.NegativeDeflectionInfo NegativeDeflection
            {
                get
                {
                    return this.negativeDeflection;
                }

                internal set
                {
                    this.negativeDeflection = value;
                }
            }
        }
        /// <summary>
        /// What GetResults returns, typed as object: up to three bays and up to three supports,
        /// both in order from the cantilever.
        /// </summary>
        internal sealed class MemberResults
        {
            private readonly System.Collections.Generic.List<CantileverFemResultsService.BayResult> bays = new System.Collections.Generic.List<CantileverFemResultsService.BayResult>();
            private readonly System.Collections.Generic.List<VariableSpanFemResultsService.SupportResult> supports = new System.Collections.Generic.List<VariableSpanFemResultsService.SupportResult>();
            public MemberResults()
            {
            }

            public System.Collections.Generic.List<CantileverFemResultsService.BayResult> Bays
            {
                get
                {
                    return this.bays;
                }
            }

            public System.Collections.Generic.List<VariableSpanFemResultsService.SupportResult> Supports
            {
                get
                {
                    return this.supports;
                }
            }
        }
    }
}
