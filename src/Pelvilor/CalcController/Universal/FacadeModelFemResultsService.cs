/*
 * Turns finite-element solver output for a facade model into per-load-case member and support
 * results. InitializeResults must run first: it stores the model and input parameters, obtains two
 * result providers and prepares their selection settings. GetResults reads every member section
 * under each load case and builds a full section list plus a fixed seven-entry list of extreme
 * sections per load case. GetSWReaction and GetLoadCaseReactions read support reactions instead.
 * Every reader builds a CombiDescription over the model's load cases and switches one coefficient
 * to 1 at a time, which isolates a single load case inside a combination.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.StructModel;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using GALVENO.Services.Common;
using CI.Geometry3D;
using Pelvilor.Resources;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using GALVENO.Results;
using CI.DataModel;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Holds the providers and result settings set up by InitializeResults, plus a dictionary of
    /// stored FEM results that is filled only from outside.
    /// </summary>
    public class FacadeModelFemResultsService : IFemResultsService
    {
        /// <summary>
        /// Analysis-model descriptor taken from the structural model; every ReadResultsFromSolver
        /// call passes it.
        /// </summary>
        IAnalysisModelDescriptor _amdData;
        private FacadeData _model;
        /// <summary>
        /// Internal-forces settings; the selection lists every IMember1D, and GetResults reads
        /// member results with them.
        /// </summary>
        private IResultsSettings _rsll;
        /// <summary>
        /// Translation settings; the selection lists point supports and any line-support segments,
        /// and the support provider reads with them.
        /// </summary>
        private IResultsSettings _rsmm;
        /// <summary>
        /// Deformation settings over all members. They are configured here, but the shown readers
        /// never pass them to a solver read.
        /// </summary>
        private IResultsSettings _rsdf;
        /// <summary>
        /// Provider for member internal forces and deformations. It stays null when no solver
        /// result manager exists, and GetResults then returns at once.
        /// </summary>
        private IFemResultsProvider _ResultProvider;
        /// <summary>
        /// Provider for support translations, used by the console-node values and by both reaction
        /// methods.
        /// </summary>
        private IFemResultsProvider _ResultProviderSupport;
        private IServiceInputParam _serviceInputParam;
        /// <summary>
        /// Filled only through SetFemResults and returned as the same live dictionary by
        /// GetFemResults.
        /// </summary>
        private readonly Dictionary<string, IFemResults> _femResults = new Dictionary<string, IFemResults>();

        public FacadeModelFemResultsService()
        {

        }

        public object GetFemResults()
        {
            return _femResults;
        }

        /// <summary>
        /// Clears the dictionary before copying, so the new set fully replaces the old one rather
        /// than merging with it.
        /// </summary>
        public void SetFemResults(IDictionary<string, IFemResults> results)
        {
            _femResults.Clear();
            foreach (var item in results)
            {
                _femResults.Add(item.Key, item.Value);
            }
        }

        public bool HasDeformation(int indexOfCombinationCritical)
        {
            throw new NotImplementedException();
        }

        public IFemCombiResults GetBaysDeformations(int indexOfCombinationCritical)
        {
            throw new NotImplementedException();
        }

        public IFemCombiResults GetBaysForces(int indexOfCombinationCritical)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Appends one BeamResults per member to each ref list: the full section list per load
        /// case, and the extreme list per load case. lengthToUse is taken from facadeData, but
        /// every other model setting inside the loops comes from _model, so both should be the same
        /// model passed to InitializeResults. The map must contain every load-case Id; a missing Id
        /// makes the dictionary indexer throw.
        /// </summary>
        public void GetResults(FacadeData facadeData, IList<ProfileChars> _profiles, ref List<BeamResults> beamsResultsLC, ref List<BeamResults> extermeBeamsResultsLC, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            // Returns without touching either list when InitializeResults found no solver result
            // manager.
            if (_ResultProvider == null)
                return;

            var containerMembers = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();

            var containerLoadCasesSM = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            // Every load case enters the combination with coefficient 0 and its position as index.
            // Later steps switch one coefficient to 1, read results, and reset it to 0.
            var combiDesAll = new CombiDescription();
            int combiIndex = 0;
            foreach (var lc in containerLoadCasesSM)
            {
                var lcLocal = lc;
                combiDesAll.CombiRule.Add(new CombiCoefficient(0f, combiIndex, lcLocal));
                combiIndex++;
            }

            IIdentSection secIdent = null;
            // Identifies section 0 for the support read below; the member loop replaces it with
            // one per section.
            FEMIdent femIdent = new FEMIdent(true, 0);

            var lengthToUse = facadeData.BayLength;

            // Index 0 serves load case 7 and index 1 serves load case 8 in the extreme list. Both
            // lists hold shared instances, so every member's extreme list points to the same
            // objects.
            List<SectionForces3D> MaxSectionsForConsoleNodes = new List<SectionForces3D>();
            List<SectionForces3D> ZeroSectionsForConsoleNodes = new List<SectionForces3D>();
            SectionForces3D sectionZero = new SectionForces3D();
            ZeroSectionsForConsoleNodes.Add(sectionZero);
            // The zero list holds the same empty section twice; the later reassignment of
            // sectionZero does not alter what the list holds.
            ZeroSectionsForConsoleNodes.Add(sectionZero);
            if (facadeData.StaticScheme == StaticScheme.TwoBeams)
            {
                // Only the two-beam scheme reads real console-node values. The reads use the
                // support provider with the translation settings.
                var supports = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>();
                _ResultProviderSupport.ClearTemporaryResultsInProvider();
                bool readOK = _ResultProviderSupport.ReadResultsFromSolver(_rsmm, _amdData);

                sectionZero = null;
                // Takes the support stored under key 2 in the support container's elements.
                supports.GetElements().TryGetValue(2, out var point); 
                _ResultProviderSupport.GetDx(TypeResults.TranslationsFEM, point, femIdent, ref secIdent);
                // The third load case in container order gets coefficient 1 alone. Its first
                // translation component becomes Vz of console entry 0, and the coefficient is then
                // reset.
                var combiItemTmp = combiDesAll.CombiRule[2];
                combiItemTmp.LcCoeff = 1.0f;
                combiDesAll.CombiRule[2] = combiItemTmp;
                _ResultProviderSupport.GetResultsVal(TypeResults.TranslationsFEM, point, FEMIdent.NotUseInx, secIdent.GetDx(), ref combiDesAll, out float[] resFem);
                sectionZero = new SectionForces3D();
                sectionZero.Vz = resFem[0];
                MaxSectionsForConsoleNodes.Add(sectionZero);
                combiItemTmp.LcCoeff = 0.0f;
                combiDesAll.CombiRule[2] = combiItemTmp;

                // The same read is repeated for the fourth load case, which fills console entry 1.
                combiItemTmp = combiDesAll.CombiRule[3];
                combiItemTmp.LcCoeff = 1.0f;
                combiDesAll.CombiRule[3] = combiItemTmp;
                _ResultProviderSupport.GetResultsVal(TypeResults.TranslationsFEM, point, FEMIdent.NotUseInx, secIdent.GetDx(), ref combiDesAll, out resFem);
                sectionZero = new SectionForces3D();
                sectionZero.Vz = resFem[0];
                MaxSectionsForConsoleNodes.Add(sectionZero);
                combiItemTmp.LcCoeff = 0.0f;
                combiDesAll.CombiRule[3] = combiItemTmp;
            }
            else
            {
                // For other schemes both console entries are one shared empty section.
                sectionZero = new SectionForces3D();
                MaxSectionsForConsoleNodes.Add(sectionZero);
                MaxSectionsForConsoleNodes.Add(sectionZero);
            }

            // The member provider's temporary results are cleared and reloaded with the
            // internal-forces settings before any member is read.
            _ResultProvider.ClearTemporaryResultsInProvider();
            bool read = _ResultProvider.ReadResultsFromSolver(_rsll, _amdData);

            var moreWeight = 0d;

            if (facadeData.IsHeightOfWall)
            {
                // Example: FacadeWeight 2, LoadWidth 3, excentricity 0.1 and HeightOfWall 3 give
                // 2*3*0.1*min(1.5, 3) = 0.9. A wall of 1.0 gives 0.6 instead.
                moreWeight = facadeData.FacadeWeight * facadeData.LoadWidth *
                             facadeData.FacadeExcentricity * Math.Min(1.5, facadeData.HeightOfWall);
            }

            foreach (var member in containerMembers)
            {
                var memberLocal = member;
                var beamResults = new BeamResults
                {
                    BeamId = memberLocal.Id
                };
                var extermeBeamResults = new BeamResults
                {
                    BeamId = memberLocal.Id
                };
                // Profiles are indexed by member Id minus 1, so the list must be ordered by Id,
                // with Id 1 at position 0.
                var profileChars = _profiles[memberLocal.Id - 1];
                var numSection = _ResultProvider.GetNumSection(memberLocal);

                // Resets the index so it matches the load-case order used when combiDesAll was
                // built.
                combiIndex = 0;
                foreach (var lc in containerLoadCasesSM)
                {
                    var lcLocal = lc;


                    var loadCaseCombiResultsInMember = new LoadCaseCombiResults();
                    var memberSections = new List<SectionForces3D>();
                    loadCaseCombiResultsInMember.Results = memberSections;
                    loadCaseCombiResultsInMember.TypeOfLoadCase = loadCaseSM_ToTypeLoadCaseMap[lcLocal.Id];
                    var combiItemTmpLoc = combiDesAll.CombiRule[combiIndex];
                    combiItemTmpLoc.LcCoeff = 1.0f;
                    combiDesAll.CombiRule[combiIndex] = combiItemTmpLoc;

                    SectionForces3D sections = null;

                    for (var i = 0; i < numSection; i++)
                    {
                        // Cleared so that GetDx can fill it afresh for section i; its Dx is the
                        // section position used both as the read key and as SectionId.
                        secIdent = null;
                        femIdent = new FEMIdent(true, i);
                        _ResultProvider.GetDx(TypeResults.InternalForces, memberLocal, femIdent, ref secIdent);

                        _ResultProvider.GetResultsVal(TypeResults.InternalForces, memberLocal, FEMIdent.NotUseInx, secIdent.GetDx(), ref combiDesAll, out float[] results);
                        sections = new SectionForces3D();
                        sections.SectionId = secIdent.GetDx();
                        sections.SectionIndex = i;
                        // Marks the first and last sections. With numSection 11, sections 0 and 10
                        // are checked.
                        if (i == 0 || i == numSection - 1)
                            sections.CheckSection = true;
                        sections.SectionIndex = i;
                        sections.Nx = 0;

                        // Self weight is added only for the load case with Id 1. With a double
                        // profile and the two-beam scheme together the value is multiplied by 4.
                        if (lcLocal.Id == 1)
                        {
                            sections.Nx = profileChars.Values[15] * _model.BayLength * 10; //self weigth N = R*b*10
                            if (_model.DoubleProfile)
                                sections.Nx *= 2;//for each beam - one beam get values, second get zero
                            if (_model.StaticScheme == StaticScheme.TwoBeams)
                                sections.Nx *= 2;
                        }

                        // Dead load cases add the full wall load
                        // HeightOfWall*LoadWidth*FacadeWeight to the axial force.
                        if (loadCaseCombiResultsInMember.TypeOfLoadCase == TypeOfLoadCase.Dead)
                            if (_model.IsHeightOfWall)
                            {
                                sections.Nx += _model.HeightOfWall * _model.LoadWidth * _model.FacadeWeight;
                            }
                        sections.Vy = results[1];
                        sections.Vz = results[2];
                        sections.My = results[4];
                        // The eccentric-wall moment from above is added to My for Dead cases,
                        // before any double-profile halving.
                        if (loadCaseCombiResultsInMember.TypeOfLoadCase == TypeOfLoadCase.Dead)
                            sections.My += moreWeight;
                        if (_model.DoubleProfile)
                            sections.My /= 2;
                        sections.Mz = results[5];

                        // Deformations are read through the same combination and section position,
                        // and their third component, negated, becomes Wz.
                        _ResultProvider.GetResultsVal(TypeResults.Deformations, memberLocal, FEMIdent.NotUseInx, secIdent.GetDx(), ref combiDesAll, out results);
                        if (_model.DoubleProfile)
                            sections.Wz = -results[2] / 2;//half for each profile
                        else
                            sections.Wz = -results[2];
                        memberSections.Add(sections);
                    }

                    //Exterme results
                    LoadCaseCombiResults loadCaseCombiResultsInMemberExterme = new LoadCaseCombiResults();
                    // Each load case's extreme list always ends with seven entries in order: span
                    // moment, second-span moment, start shear, end shear, middle-support shear,
                    // first section, console node. Load cases other than 1, 2, 7 and 8 get no
                    // search, so their first five entries are copies of fresh empty sections.
                    List<SectionForces3D> min17Exterm = new List<SectionForces3D>();
                    loadCaseCombiResultsInMemberExterme.Results = min17Exterm;
                    loadCaseCombiResultsInMemberExterme.TypeOfLoadCase = loadCaseSM_ToTypeLoadCaseMap[lcLocal.Id];

                    SectionForces3D sectionMaxVy = new SectionForces3D();
                    SectionForces3D sectionMinVy = new SectionForces3D();
                    // Load cases 1, 2 and 7 look for the largest |My| among non-negative moments
                    // within the first bay length. Load case 8 looks among non-positive moments.
                    if (lcLocal.Id == 1 || lcLocal.Id == 2 || lcLocal.Id == 7)
                    {
                        memberSections.Where(a => a.SectionId <= lengthToUse && a.My >= 0).MinMaxByOrDefault(a => Math.Abs(a.My), out sectionMinVy, out sectionMaxVy);
                    }

                    if (lcLocal.Id == 8)
                    {
                        memberSections.Where(a => a.SectionId <= lengthToUse && a.My <= 0).MinMaxByOrDefault(a => Math.Abs(a.My), out sectionMinVy, out sectionMaxVy);
                    }
                    // The null check falls back to an empty section when the search leaves no
                    // section.
                    if (sectionMaxVy != null)
                        loadCaseCombiResultsInMemberExterme.Results.Add(new SectionForces3D(sectionMaxVy));
                    else
                        loadCaseCombiResultsInMemberExterme.Results.Add(new SectionForces3D());

                    // In the two-beam scheme this entry takes the second moment extreme, still
                    // limited to SectionId within one bay length. Other schemes get an empty
                    // entry.
                    if (_model.StaticScheme == StaticScheme.TwoBeams)
                    {
                        if (lcLocal.Id == 1 || lcLocal.Id == 2)
                        {
                            memberSections.Where(a => a.SectionId <= lengthToUse).MinMaxByOrDefault(a => Math.Abs(a.My), out sectionMinVy, out sectionMaxVy);
                        }
                        if (lcLocal.Id == 7)
                        {
                            memberSections.Where(a => a.SectionId <= lengthToUse && a.My <= 0).MinMaxByOrDefault(a => Math.Abs(a.My), out sectionMinVy, out sectionMaxVy);
                        }
                        if (lcLocal.Id == 8)
                        {
                            memberSections.Where(a => a.SectionId <= lengthToUse && a.My >= 0).MinMaxByOrDefault(a => Math.Abs(a.My), out sectionMinVy, out sectionMaxVy);
                        }
                        loadCaseCombiResultsInMemberExterme.Results.Add(sectionMaxVy != null ? new SectionForces3D(sectionMaxVy) : new SectionForces3D());
                    }
                    else
                    {
                        loadCaseCombiResultsInMemberExterme.Results.Add(new SectionForces3D());
                    }

                    SectionForces3D sectionMaxVz = new SectionForces3D();
                    SectionForces3D sectionMinVz = new SectionForces3D();
                    // Start-shear entry: only sections at SectionId up to 0.001, which means the
                    // member start.
                    if (lcLocal.Id == 1 || lcLocal.Id == 2 || lcLocal.Id == 7)
                    {
                        memberSections.Where(a => a.SectionId <= 0.001 && a.Vy >= 0).MinMaxByOrDefault(a => Math.Abs(a.Vz), out sectionMinVz, out sectionMaxVz);
                    }
                    if (lcLocal.Id == 8)
                    {
                        memberSections.Where(a => a.SectionId <= 0.001 && a.Vy <= 0).MinMaxByOrDefault(a => Math.Abs(a.Vy), out sectionMinVz, out sectionMaxVz);
                    }
                    if (sectionMaxVz != null)
                        loadCaseCombiResultsInMemberExterme.Results.Add(new SectionForces3D(sectionMaxVz));
                    else
                        loadCaseCombiResultsInMemberExterme.Results.Add(new SectionForces3D());

                    // Example: BayLength 6 gives an end location of 11.999 for two beams and 5.999
                    // otherwise. Only sections at or beyond that point are searched.
                    var targetSectionToMomentCheck = _model.StaticScheme == StaticScheme.TwoBeams ? 2d : 1d;
                    var endLocation = facadeData.BayLength * targetSectionToMomentCheck - 0.001;
                    if (lcLocal.Id == 1 || lcLocal.Id == 2 || lcLocal.Id == 7)
                    {
                        memberSections.Where(a => a.SectionId >= endLocation && a.Vy >= 0).MinMaxByOrDefault(a => Math.Abs(a.Vz), out sectionMinVz, out sectionMaxVz);
                    }
                    if (lcLocal.Id == 8)
                    {
                        memberSections.Where(a => a.SectionId >= endLocation && a.Vy <= 0).MinMaxByOrDefault(a => Math.Abs(a.Vy), out sectionMinVz, out sectionMaxVz);
                    }
                    if (sectionMaxVz != null)
                        loadCaseCombiResultsInMemberExterme.Results.Add(new SectionForces3D(sectionMaxVz));
                    else
                        loadCaseCombiResultsInMemberExterme.Results.Add(new SectionForces3D());

                    // Middle-support entry for two beams: sections from one bay length minus 0.001
                    // onward, with Vz sign chosen by the load case.
                    if (_model.StaticScheme == StaticScheme.TwoBeams)
                    {
                        if (lcLocal.Id == 1 || lcLocal.Id == 2 || lcLocal.Id == 7)
                        {
                            memberSections.Where(a => a.SectionId >= lengthToUse - 0.001 && a.Vz <= 0).MinMaxByOrDefault(a => Math.Abs(a.Vz), out sectionMinVz, out sectionMaxVz);
                        }
                        if (lcLocal.Id == 8)
                        {
                            memberSections.Where(a => a.SectionId >= lengthToUse - 0.001 && a.Vz >= 0).MinMaxByOrDefault(a => Math.Abs(a.Vz), out sectionMinVz, out sectionMaxVz);
                        }
                        loadCaseCombiResultsInMemberExterme.Results.Add(sectionMaxVz != null ? new SectionForces3D(sectionMaxVz) : new SectionForces3D());
                    }
                    else
                        loadCaseCombiResultsInMemberExterme.Results.Add(new SectionForces3D());

                    // Always copies section 0, so a member with zero sections would make this
                    // index throw.
                    loadCaseCombiResultsInMemberExterme.Results.Add(new SectionForces3D(memberSections[0]));
                    // Load cases 7 and 8 take the shared console-node value. All others take the
                    // shared zero section.
                    if (lcLocal.Id == 7 || lcLocal.Id == 8)
                    {
                        if (lcLocal.Id == 7)
                        {
                            loadCaseCombiResultsInMemberExterme.Results.Add(MaxSectionsForConsoleNodes[0]);
                        }
                        if (lcLocal.Id == 8)
                        {
                            loadCaseCombiResultsInMemberExterme.Results.Add(MaxSectionsForConsoleNodes[1]);
                        }
                    }
                    else
                    {
                        loadCaseCombiResultsInMemberExterme.Results.Add(ZeroSectionsForConsoleNodes[0]);
                    }

                    // Restores full My on the stored sections for double profiles, after the
                    // halved values were used for the extremes.
                    foreach (var item in memberSections)
                    {
                        if (_model.DoubleProfile)
                            item.My *= 2;//for all beams
                    }

                    // Resets the coefficient so later load cases read their results in isolation.
                    combiItemTmpLoc.LcCoeff = 0.0f;
                    combiDesAll.CombiRule[combiIndex] = combiItemTmpLoc;
                    combiIndex++;

                    beamResults.LoadCaseCombiResults.Add(loadCaseCombiResultsInMember);
                    extermeBeamResults.LoadCaseCombiResults.Add(loadCaseCombiResultsInMemberExterme);
                }

                // One entry per member is appended to each list, in container order.
                beamsResultsLC.Add(beamResults);
                extermeBeamsResultsLC.Add(extermeBeamResults);
            }
        }

        public void InitializeResults(IServiceInputParam serviceInputParam, object model)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Stores the model and input parameters before anything else. When no solver result
        /// manager exists it returns early, leaving both providers null. The settings objects are
        /// created only once, but their selections are rebuilt on every call.
        /// </summary>
        public void InitializeResults(IServiceInputParam serviceInputParam, FacadeData model)
        {
            _model = model;
            _serviceInputParam = serviceInputParam;

            var resultManager = serviceInputParam.ProjectResultManager.GetFirstSolverResultManager();
            if (resultManager == null)
                return;
            // The support provider serves translations, and the member provider serves internal
            // forces.
            _ResultProviderSupport = resultManager.GetResultProvider(serviceInputParam, TypeResults.TranslationsFEM);
            _ResultProvider = resultManager.GetResultProvider(serviceInputParam, TypeResults.InternalForces);
            _amdData = serviceInputParam.StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData;


            var structuralModel = serviceInputParam.StructuralModel;
            // Internal forces are requested in global axes from the 3D solver, and deformations in
            // local member axes.
            if (_rsll == null)
            {
                _rsll = new ResultsSettings()
                {
                    ResultsSettingsGlobal = new ResultsSettingsGlobal()
                };

                //definition for result
                _rsll.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.GlobalCoordSystem;
                _rsll.TypeResults = TypeResults.InternalForces;
                _rsll.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = InternalForcesSolverDimensional.ThreeDimensional;
                _rsll.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
                // The member stands along Z: its deflection across it (Wz) is read in its own axes,
                // as the column's results are.
                _rsll.ResultsSettingsGlobal.DeformationDirection = DeformationDirection.Local;
            }

            //magic line for definition of internal forces 
            _rsll.SelectionItemList.ClearUI(true);
            // Every member is added to the internal-forces selection after it has been cleared, so
            // members removed since the last call drop out.
            var containerMembers = structuralModel.ContainerStorage.GetContainer<IMember1D>();
            foreach (var member in containerMembers)
                _rsll.SelectionItemList.AddItemToSelectionUI(member);

            if (_rsmm == null)
            {
                _rsmm = new ResultsSettings()
                {
                    ResultsSettingsGlobal = new ResultsSettingsGlobal()
                };
                _rsmm.TypeResults = TypeResults.TranslationsFEM;
                _rsmm.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }

            // Point supports always go into the translation selection; line-support segments are
            // added only when that container exists.
            _rsmm.SelectionItemList.ClearUI(true);
            var containerSupports = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>();
            foreach (var member in containerSupports)
                _rsmm.SelectionItemList.AddItemToSelectionUI(member);

            if (serviceInputParam.StructuralModel.ContainerStorage.TryGetContainer<CI.StructModel.Structure.ILineSupportSegment>(out var containerSupportsSegment))
            {
                foreach (var supportSegment in containerSupportsSegment)
                {
                    _rsmm.SelectionItemList.AddItemToSelectionUI(supportSegment);
                }
            }

            // Deformation settings use global axes and cover the same members as the
            // internal-forces selection.
            if (_rsdf == null)
            {
                _rsdf = new ResultsSettings()
                {
                    ResultsSettingsGlobal = new ResultsSettingsGlobal()
                };

                //definition for result
                _rsdf.ResultsSettingsGlobal.DeformationDirection = DeformationDirection.GlobalCoordSystem;
                _rsdf.TypeResults = TypeResults.Deformations;
                _rsdf.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }

            _rsdf.SelectionItemList.ClearUI(true);
            foreach (var member in containerMembers)
                _rsdf.SelectionItemList.AddItemToSelectionUI(member); 
        }

        public IList<IDangerousCombinationUlsSls> GetDangerousCombinations()
        {
            throw new NotImplementedException();
        }

        public IList<IDangerousCombinationUlsSls> GetDangerousCombinationsNew(IList<CombinationCritical> combinationsCR, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            throw new NotImplementedException();
        }

        public object GetResults(IDangerousCombinationUlsSls combination)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reactions of the supports touched by members begMember through endMember, both inclusive
        /// and counted as array indices, under the self-weight load case alone. It does not call
        /// ReadResultsFromSolver itself. For a double profile each Rx is doubled.
        /// </summary>
        public ModelSWReaction3D GetSWReaction(int begMember, int endMember, int modelID)
        {
            var resultOut = new ModelSWReaction3D() { ModelId = modelID };
            var containerMembers = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            var containerLoadCasesSM = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            var elements = new List<IElement1D>();
            // Gathers all 1D elements of the chosen members, so supports can be found by element
            // end points.
            for (var i = begMember; i <= endMember; i++)
            {
                elements.AddRange(containerMembers[i].Elements1D);
            }

            var combiDesAll = new CombiDescription();
            var firsLoadCase = containerLoadCasesSM.FirstOrDefault(c => c.IsSelfWeight);
            // The combination holds only the first self-weight load case, with coefficient 1.
            combiDesAll.CombiRule.Add(new CombiCoefficient(1f, 0, firsLoadCase));
            var containerSupports = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();
            var femIdent = new FEMIdent(true, 0);
            IIdentSection secIdent = null;
            var supportNumber = 1;
            // Supports are matched by exact GeoPoint equality with element start and end points. A
            // support already recorded is skipped, so shared nodes are reported once.
            foreach (var element in elements)
            {
                var sp = containerSupports.FirstOrDefault(c => c.GeoPoint == element.LineSegment.StartPoint);
                if (sp != null && resultOut.NodeReaction3D.FirstOrDefault(r => r.NodeId == sp.Id) == null)
                {
                    _ResultProviderSupport.GetDx(TypeResults.TranslationsFEM, sp, femIdent, ref secIdent);
                    _ResultProviderSupport.GetResultsVal(TypeResults.TranslationsFEM, sp, FEMIdent.NotUseInx, secIdent.GetDx(), ref combiDesAll, out var resFem);
                    var reaction3D = new Reaction3D { Rx = resFem[2], NodeId = sp.Id, NodeName = supportNumber.ToString() };
                    reaction3D.Rx = reaction3D.Rx / 9.81 * 10;
                    if (_model.DoubleProfile)
                        reaction3D.Rx *= 2;
                    // Names run 1, 2, 3 in the order supports are first met.
                    supportNumber++;
                    resultOut.NodeReaction3D.Add(reaction3D);
                }

                var ep = containerSupports.FirstOrDefault(c => c.GeoPoint == element.LineSegment.EndPoint);
                if (ep != null && resultOut.NodeReaction3D.FirstOrDefault(r => r.NodeId == ep.Id) == null)
                {
                    _ResultProviderSupport.GetDx(TypeResults.TranslationsFEM, ep, femIdent, ref secIdent);
                    _ResultProviderSupport.GetResultsVal(TypeResults.TranslationsFEM, ep, FEMIdent.NotUseInx, secIdent.GetDx(), ref combiDesAll, out var resFem);
                    var reaction3D = new Reaction3D { Rx = resFem[2], NodeId = ep.Id, NodeName = supportNumber.ToString() };
                    reaction3D.Rx = reaction3D.Rx / 9.81 * 10;
                    if (_model.DoubleProfile)
                        reaction3D.Rx *= 2;
                    supportNumber++;
                    resultOut.NodeReaction3D.Add(reaction3D);
                }
                // Stops early once a single element has two supports, or two elements have three.
                if (elements.Count == 1)
                    if (resultOut.NodeReaction3D.Count == 2)
                        break;
                if (elements.Count == 2)
                    if (resultOut.NodeReaction3D.Count == 3)
                        break;
            }

            return resultOut;
        }

        /// <summary>
        /// Reloads support results with the translation settings, then returns one reaction list
        /// per load case, each covering every point support.
        /// </summary>
        internal IList<LoadCasesReaction3D> GetLoadCaseReactions(IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            IList<LoadCasesReaction3D> resultOut = new List<LoadCasesReaction3D>();
            _ResultProviderSupport.ReadResultsFromSolver(_rsmm, _amdData);
            var containerSupports = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();
            var containerLoadCasesSM = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            var containerMembers = _serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();

            var combiDesAll = new CombiDescription();
            var combiIndex = 0;
            // All load cases start at coefficient 0. The loop below raises one at a time to 1 and
            // resets it afterwards.
            foreach (var lc in containerLoadCasesSM)
                combiDesAll.CombiRule.Add(new CombiCoefficient(0.0f, combiIndex++, lc));

            combiIndex = 0;
            // Supports per member. Example: 6 supports and 2 members give 3, so supports 0 and 3
            // get the wall load. At least one member is needed, or the integer division throws.
            var memberIndex = containerSupports.Length / containerMembers.Length;
            foreach (var lc in containerLoadCasesSM)
            {
                var tol = loadCaseSM_ToTypeLoadCaseMap[lc.Id];

                var loadCaseReaction3D = new LoadCasesReaction3D();
                loadCaseReaction3D.TypeOfLoadCase = tol;
                var combiItemTmpLoc = combiDesAll.CombiRule[combiIndex];
                combiItemTmpLoc.LcCoeff = 1.0f;
                combiDesAll.CombiRule[combiIndex] = combiItemTmpLoc;
                var index = 0; //0 is Rz, 1 is Ry and 2 is Rx
                // Self-weight and Dead cases report Rx from the third component. All other cases
                // report Rz as the negated first component.
                if (tol == TypeOfLoadCase.SW || tol == TypeOfLoadCase.Dead)
                    index = 2;
                for (var i = 0; i < containerSupports.Length; i++)
                {
                    var support = containerSupports[i];
                    var result = GetResults(support, combiDesAll);
                    var reaction = new Reaction3D();
                    reaction.NodeId = support.Id;
                    reaction.NodeName = support.Name;
                    switch (index)
                    {
                        case 0: 
                            reaction.Rz = -result[0];
                            break;
                        case 1: 
                            reaction.Ry = -result[1];
                            break;
                        case 2: 
                            reaction.Rx = result[2];
                            break;
                    }
                    // Every reaction is tagged with member 1 whatever support it belongs to.
                    reaction.MemberId = 1;
                    // For Dead cases with a wall height, the wall load
                    // HeightOfWall*LoadWidth*FacadeWeight is added to every memberIndex-th
                    // support.
                    if (tol == TypeOfLoadCase.Dead)
                        if (_model.IsHeightOfWall)
                            if (i % memberIndex == 0)
                            {
                                reaction.Rx += _model.HeightOfWall * _model.LoadWidth * _model.FacadeWeight;
                            }

                    loadCaseReaction3D.NodeReaction3D.Add(reaction);
                }
                combiItemTmpLoc.LcCoeff = 0.0f;
                combiDesAll.CombiRule[combiIndex] = combiItemTmpLoc;
                combiIndex++;
                resultOut.Add(loadCaseReaction3D);
            }

            return resultOut;
        }

        /// <summary>
        /// Reads support translations at the support's GeoPoint, cast to IModelItem, using section
        /// position 0 and the combination passed in.
        /// </summary>
        private float[] GetResults(IPointSupportNode pointSupportNode, CombiDescription combiDesAll)
        {
            var rob = pointSupportNode.GeoPoint as IModelItem;
            _ResultProviderSupport.GetResultsVal(TypeResults.TranslationsFEM, rob, FEMIdent.NotUseInx, 0, ref combiDesAll, out var resFem);
            return resFem;
        }
    }
}
