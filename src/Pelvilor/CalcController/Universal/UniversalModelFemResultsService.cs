using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.Common.Results;
using CI.DataModel;
using CI.Mathematics;
using GALVENO.Results;
using GALVENO.Services.Common;
using CI.StructModel;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using System.Diagnostics;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Resources;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel.Profiles;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Only the UniversalData overload of InitializeResults, the first GetResults overload,
    /// GetReaction and the stored-results accessors do any work; every other interface member
    /// throws NotSupportedException.
    /// </summary>
    public class UniversalModelFemResultsService : IFemResultsService
    {
        /// <summary>
        /// Set by InitializeResults from the structural model and passed to ReadResultsFromSolver
        /// in GetResults.
        /// </summary>
        private IAnalysisModelDescriptor m_AnalysisModelDescriptor;
        /// <summary>
        /// Shared scratch buffer that each out read in GetReaction and InterpolateExtrem reassigns,
        /// so its contents are only valid right after the last provider read.
        /// </summary>
        private float[] m_coefN = new float[6];

        /// <summary>
        /// Results stored by SetFemResults and handed out by GetFemResults; the rest of the class
        /// does not read them.
        /// </summary>
        private readonly Dictionary<string, IFemResults> mb_FemResults =
            new Dictionary<string, IFemResults>();

        /// <summary>
        /// Model set by InitializeResults; supplies the country code, member geometry and
        /// connections used by GetResults.
        /// </summary>
        private UniversalData m_Data;
        /// <summary>
        /// Internal-force settings that select every member; they are the only settings passed to
        /// the solver read in GetResults.
        /// </summary>
        private IResultsSettings m_ResultsSettings;
        /// <summary>
        /// Reaction settings that select every point support node and, where that container exists,
        /// every line support segment.
        /// </summary>
        private IResultsSettings m_ResultsSettingsForReaction;
        /// <summary>
        /// Deformation settings in global direction that select every member.
        /// </summary>
        private IResultsSettings m_ResultsSettingsForDeformation;
        /// <summary>
        /// Stays null until InitializeResults finds a solver result manager; GetResults checks for
        /// null, GetReaction does not.
        /// </summary>
        private IFemResultsProvider m_resultsProvider0;
        /// <summary>
        /// Gives access to the structural model whose containers supply the members and load cases.
        /// </summary>
        private IServiceInputParam m_ServiceInputParam;

        public UniversalModelFemResultsService()
        {

        }

        public object GetFemResults()
        {
            // Returns the live dictionary rather than a copy, so a caller that changes it changes
            // this service's stored results.
            return mb_FemResults;
        }

        public void SetFemResults(IDictionary<string, IFemResults> results)
        {
            // Clearing first makes the stored set match the passed results exactly; entries are
            // copied into the owned dictionary, so the caller's dictionary object is not kept.
            mb_FemResults.Clear();
            foreach (var keyValuePair in results)
            {
                mb_FemResults.Add(keyValuePair.Key, keyValuePair.Value);
            }
        }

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
        /// Appends one BeamResults per member to beamsResultsLC, each with one LoadCaseCombiResults
        /// per load case in container order, and adds one entry per member to resSW. Returns the
        /// same list that was passed in. loadCaseSM_ToTypeLoadCaseMap must hold the Id of every
        /// load case, and profileWeight must hold the key chosen below for weightK.
        /// </summary>
        public object GetResults(ref List<BeamResults> beamsResultsLC, IDictionary<string, double> profileWeight, ref IDictionary<int, IDictionary<string, BeamResults>> resSW, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            // With no provider, nothing is read and neither list is touched.
            if (m_resultsProvider0 == null)
                return null;

            var members = m_ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            var loadCases = m_ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            var combiDescription = new CombiDescription();
            var i = 0;
            // Every load case starts with coefficient 0 at position i, so the combination sums
            // nothing until one coefficient is switched to 1 below.
            foreach (var loadCase in loadCases)
            {
                //inicializace
                combiDescription.CombiRule.Add(new CombiCoefficient(0, i, loadCase));
                i++;
            }

            // The provider is cleared and refilled once per call, before any section value is
            // requested.
            m_resultsProvider0.ClearTemporaryResultsInProvider();
            var b = m_resultsProvider0.ReadResultsFromSolver(m_ResultsSettings, m_AnalysisModelDescriptor);

            // Uses CssCalculatedName when profileWeight has it, otherwise a fallback resource key:
            // the weight-named one for GB, the other one for every other country. The weightK
            // lookup below makes the same choice, so both stay consistent.
            var profileName = UniversalModelStructuralModelBuilder.CssCalculatedName;
            if (m_Data.CountryCode == CountryCode.GB)
            {
                //test profile weight
                if (!profileWeight.ContainsKey(UniversalModelStructuralModelBuilder.CssCalculatedName))
                {
                    profileName = Strings.UniversalModelWrongProfileWeight;   
                }
            }
            else if (!profileWeight.ContainsKey(UniversalModelStructuralModelBuilder.CssCalculatedName))
            {
                profileName = Strings.UniversalModelWrongProfileFex;
            }

            //profileWeight.Keys don't have the same sequence as chs in projectData -> compute beams resources with weight of 1
            var profileChars = ProfilesExtensions.GetProfileChars(profileName, m_Data.CountryCode);
            // The first profile characteristic of the chosen profile is the factor that, together
            // with v, scales every deformation value read below.
            var sectionA = profileChars.Values[0];

            // v is 210 000 000 000. The cast on the first operand makes the whole product long; in
            // int arithmetic it would overflow int.MaxValue (2 147 483 647).
            const long v = (long)210 * 1000 * 1000 * 1000;
            foreach (var member in members)
            {
                var beamResults = new BeamResults();
                beamResults.BeamId = member.Id;
                // Sections are indexed 0 to numberSection - 1 in every provider call below.
                var numberSection = m_resultsProvider0.GetNumSection(member);

                // i is reused as the index into CombiRule, which follows the same order as
                // loadCases.
                i = 0;
                foreach (var loadCase in loadCases)
                {
                    var loadCaseCombiResults = new LoadCaseCombiResults();
                    var sectionForces3Ds = new List<SectionForces3D>();
                    loadCaseCombiResults.Results = sectionForces3Ds;

                    //prepare beamResults
                    var c1 = combiDescription.CombiRule[i];
                    // Each load case's result is tagged with its type, which GetReaction later
                    // uses to attach self-weight reactions.
                    loadCaseCombiResults.TypeOfLoadCase = loadCaseSM_ToTypeLoadCaseMap[loadCase.Id];
                    // With this coefficient at 1 and all others at 0, the provider returns results
                    // for this load case alone.
                    c1.LcCoeff = 1;
                    combiDescription.CombiRule[i] = c1;

                    //begin
                    SectionForces3D sectionInfo = new SectionForces3D();
                    IIdentSection section0 = null;
                    var femIdenti = new FEMIdent(true, 0);
                    //hack provider, ve vazbe na m_resultsProvider0.ClearTemporaryResultsInProvider()
                    m_resultsProvider0.GetDx(TypeResults.Deformation, member, femIdenti, ref section0);
                    sectionInfo.SectionId = section0.GetDx();
                    sectionInfo.SectionIndex = 0;

                    m_resultsProvider0.GetResultsVal(TypeResults.Deformation, member, FEMIdent.NotUseInx, section0.GetDx(),
                        ref combiDescription, out var valsBeg);
                    // Worked example: valsBeg[2] = 0.002 and sectionA = 0.001 give 0.002 × 0.001 ×
                    // 2.1e11 = 420 000.
                    var w1 = valsBeg[2] * (sectionA * v);
                    //end
                    femIdenti = new FEMIdent(true, numberSection - 1);
                    m_resultsProvider0.GetDx(TypeResults.Deformation, member, femIdenti, ref section0);
                    sectionInfo.SectionId = section0.GetDx();
                    sectionInfo.SectionIndex = 0;

                    m_resultsProvider0.GetResultsVal(TypeResults.Deformation, member, FEMIdent.NotUseInx, section0.GetDx(),
                        ref combiDescription, out var valsEnd);
                    var w2 = valsEnd[2] * (sectionA * v);
                    var l = section0.GetDx();

                    // Each pass reads internal forces and deformation at the same position and
                    // stores one SectionForces3D.
                    for (var j = 0; j < numberSection; j++)
                    {
                        // section0 is reset so that GetDx fills a fresh section ident for index j.
                        section0 = null;
                        femIdenti = new FEMIdent(true, j);
                        m_resultsProvider0.GetDx(TypeResults.InternalForces, member, femIdenti, ref section0);

                        m_resultsProvider0.GetResultsVal(TypeResults.InternalForces, member, FEMIdent.NotUseInx, section0.GetDx(),
                            ref combiDescription, out var vals);

                        sectionInfo = new SectionForces3D();
                        sectionInfo.SectionId = section0.GetDx();
                        sectionInfo.SectionIndex = j;
                        // Only the first and last sections are flagged as check sections.
                        if (j == 0 || j == numberSection - 1)
                        {
                            sectionInfo.CheckSection = true;
                        }

                        sectionInfo.SectionIndex = j;
                        // Internal-force components 0, 1, 2, 4 and 5 map to Nx, Vy, Vz, My and Mz;
                        // component 3 is not copied.
                        sectionInfo.Nx = vals[0];
                        sectionInfo.Vy = vals[1];
                        sectionInfo.Vz = vals[2];
                        sectionInfo.My = vals[4];
                        sectionInfo.Mz = vals[5];

                        // This deformation read replaces vals, so the force components must be
                        // copied out before it.
                        m_resultsProvider0.GetResultsVal(TypeResults.Deformation, member, FEMIdent.NotUseInx, section0.GetDx(),
                            ref combiDescription, out vals);

                        // wj is interpolated between w1 at position 0 and w2 at l. Wz therefore
                        // measures the scaled deformation from the line through the two end
                        // values, not from the undeformed axis.
                        var wj = MathHelper.Interpolate(0, w1, l, w2, section0.GetDx());
                        sectionInfo.Wz = vals[2] * (sectionA * v) - wj;

                        sectionForces3Ds.Add(sectionInfo);
                    }

                    //improve process time: set coefficient back at once
                    c1.LcCoeff = 0;
                    combiDescription.CombiRule[i] = c1;

                    i++;
                    // Results are appended in load-case order, so the index into
                    // LoadCaseCombiResults equals the load case's position in loadCases.
                    beamResults.LoadCaseCombiResults.Add(loadCaseCombiResults);
                }

                beamsResultsLC.Add(beamResults);
            }

            //Zatezove zatizeni calculate as normal * profil weight
            double weightK;
            // weightK is the weight under which the first load case is taken to have been
            // computed; it is the divisor for every profile's scaling factor below.
            if (profileWeight.ContainsKey(UniversalModelStructuralModelBuilder.CssCalculatedName))
            {
                weightK = profileWeight[UniversalModelStructuralModelBuilder.CssCalculatedName];
            }
            else
            {
                //Universal task
                if (m_Data.CountryCode != CountryCode.GB)
                {
                    weightK = profileWeight[Strings.UniversalModelWrongProfileFex];
                }
                else
                {
                    weightK = profileWeight[Strings.UniversalModelWrongProfileWeight];
                }
            }

            //update SW by weightK: from weightK=1 to weightK (put into member loads)
            foreach (var memberData in m_Data.Geometry.Members)
            {
                // Takes the first load case of the first BeamResults with this member's id as the
                // self-weight results. Entries already in beamsResultsLC before this call can
                // match too.
                var loadCaseCombiResults = beamsResultsLC.Find(beam => beam.BeamId == memberData.Id).LoadCaseCombiResults
                    .FirstOrDefault();

                IDictionary<string, BeamResults> resByCrSection = new Dictionary<string, BeamResults>();
                // Builds one scaled copy of the self-weight forces per profile with k = weight /
                // weightK. Example: weights {A: 10, B: 15} with weightK = 10 give k = 1 for A and
                // 1.5 for B, so My = 4 becomes 4 and 6.
                foreach (var keyValuePair in profileWeight)
                {
                    var sectionL = new List<SectionForces3D>();
                    // The Rz1 and Rz2 reaction values of these copies stay 0.
                    double rZ1 = 0;
                    double rZ2 = 0;
                    var numberSectionL = new BeamResults();

                    foreach (var sectionForce3D in loadCaseCombiResults.Results)
                    {
                        // Only the forces and moments are scaled; Wy and Wz are whatever the copy
                        // constructor carries over.
                        var newSectionForce = new SectionForces3D(sectionForce3D);
                        var k = keyValuePair.Value / weightK;

                        newSectionForce.My *= k;
                        newSectionForce.Mz *= k;
                        newSectionForce.Nx *= k;
                        newSectionForce.Vy *= k;
                        newSectionForce.Vz *= k;
                        sectionL.Add(newSectionForce);
                    }

                    numberSectionL.LoadCaseCombiResults.Add(new LoadCaseCombiResults
                    {
                        Results = sectionL, Rz1 = rZ1, Rz2 = rZ2
                    });
                    resByCrSection.Add(keyValuePair.Key, numberSectionL);
                }

                // The originals are zeroed only after the scaled copies exist. Doing this earlier
                // would copy zeros. After this step, the first load case in beamsResultsLC carries
                // no self weight.
                foreach (var sectionForce3D in loadCaseCombiResults.Results)
                {
                    sectionForce3D.My = 0;
                    sectionForce3D.Mz = 0;
                    sectionForce3D.Nx = 0;
                    sectionForce3D.Vy = 0;
                    sectionForce3D.Vz = 0;
                    sectionForce3D.Wy = 0;
                    sectionForce3D.Wz = 0;
                }

                // Each member id is added once per call, so resSW must not already hold ids of
                // these members.
                resSW.Add(memberData.Id, resByCrSection);
            }

            // The same list reference that came in is returned, now extended.
            return beamsResultsLC;
        }

        public void InitializeResults(IServiceInputParam serviceInputParam, object model)
        {
            // Only the UniversalData overload is supported.
            throw new NotSupportedException();
        }

        /// <summary>
        /// m_Data and m_ServiceInputParam are set before the early return, so they are valid even
        /// when no provider is found.
        /// </summary>
        public void InitializeResults(IServiceInputParam serviceInputParam, UniversalData model)
        {
            m_Data = model;
            m_ServiceInputParam = serviceInputParam;

            // Only the first solver result manager is consulted; without one, the provider and all
            // settings stay as they were.
            var resultManager = serviceInputParam.ProjectResultManager.GetFirstSolverResultManager();
            if (resultManager == null)
                return;

            m_resultsProvider0 =
                resultManager.GetResultProvider(serviceInputParam, TypeResults.InternalForces);
            m_AnalysisModelDescriptor =
                serviceInputParam.StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData;

            var structuralModel = serviceInputParam.StructuralModel;
            var members = structuralModel.ContainerStorage.GetContainer<IMember1D>();

            // Each settings object is created once per instance and then reused. Its selection
            // list is cleared and refilled on every call, so it tracks the current model's
            // members.
            if (m_ResultsSettings == null)
            {
                m_ResultsSettings = new ResultsSettings();
                m_ResultsSettings.ResultsSettingsGlobal = new ResultsSettingsGlobal();
                // Internal forces are requested in global direction as 1D results, without
                // user-defined forces.
                m_ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection =
                    InternalForceDirection.Global;
                m_ResultsSettings.TypeResults = TypeResults.InternalForces;
                m_ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional =
                    InternalForcesSolverDimensional.Results1D;
                m_ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }

            m_ResultsSettings.SelectionItemList.ClearUI(true);
            foreach (var member in members)
            {
                m_ResultsSettings.SelectionItemList.AddItemToSelectionUI(member);
            }

            if (m_ResultsSettingsForReaction == null)
            {
                m_ResultsSettingsForReaction = new ResultsSettings();
                m_ResultsSettingsForReaction.ResultsSettingsGlobal = new ResultsSettingsGlobal();
                m_ResultsSettingsForReaction.TypeResults = TypeResults.Reactions;
                m_ResultsSettingsForReaction.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces = false;
            }

            m_ResultsSettingsForReaction.SelectionItemList.ClearUI(true);
            // Reaction selection covers every point support node.
            foreach (var pointSupport in serviceInputParam.StructuralModel.ContainerStorage
                         .GetContainer<IPointSupportNode>())
            {
                m_ResultsSettingsForReaction.SelectionItemList.AddItemToSelectionUI(pointSupport);
            }

            // Line support segments are added only when the model has that container; otherwise
            // the point supports alone are selected.
            if (serviceInputParam.StructuralModel.ContainerStorage.TryGetContainer<ILineSupportSegment>(out var lineSupportSegments))
            {
                foreach (var supportSegment in lineSupportSegments)
                {
                    this.m_ResultsSettingsForReaction.SelectionItemList.AddItemToSelectionUI(supportSegment);
                }
            }

            if (m_ResultsSettingsForDeformation == null)
            {
                m_ResultsSettingsForDeformation = new ResultsSettings();
                m_ResultsSettingsForDeformation.ResultsSettingsGlobal = new ResultsSettingsGlobal();
                m_ResultsSettingsForDeformation.ResultsSettingsGlobal.DeformationDirection =
                    DeformationDirection.Global;
                m_ResultsSettingsForDeformation.TypeResults = TypeResults.Deformation;
                m_ResultsSettingsForDeformation.ResultsSettingsGlobal.InternalForcesSettings.UseUserDefinedForces =
                    false;
            }

            // Same clear-and-refill as for the internal-force settings, using the same member
            // container.
            m_ResultsSettingsForDeformation.SelectionItemList.ClearUI(true);
            foreach (var member in members)
            {
                m_ResultsSettingsForDeformation.SelectionItemList.AddItemToSelectionUI(member);
            }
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
        /// Builds one LoadCasesReaction3D per load case, with begin and end reactions for members
        /// begMember to endMember inclusive, then adds self-weight reactions from
        /// resultsSWOnMember. It needs InitializeResults to have set a provider.
        /// </summary>
        public IList<LoadCasesReaction3D> GetReaction(
            UniversalData data,
            int begMember,
            int endMember,
            IDictionary<int, IDictionary<string, BeamResults>> resultsSWOnMember,
            IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)
        {
            var reactions = new List<LoadCasesReaction3D>();

            var members = m_ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            m_ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointSupportNode>().ToArray();
            var loadCases = m_ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().ToArray();
            var combiDescription = new CombiDescription();
            var i = 0;
            foreach (var loadCase in loadCases)
            {
                //inicializace
                combiDescription.CombiRule.Add(new CombiCoefficient(0, i, loadCase));
                i++;
            }

            //j->(j+2)
            i = 0;
            var sections = new List<(int, int)>();
            var j = 1;
            for (var k = begMember; k <= endMember; k++)
            {
                sections.Add((j, j + 1));
                j++;
                j++;
            }

            foreach (var loadCase in loadCases)
            {
                var typeOfLoadCase = loadCaseSM_ToTypeLoadCaseMap[loadCase.Id];
                var loadCaseReaction = new LoadCasesReaction3D();
                loadCaseReaction.TypeOfLoadCase = typeOfLoadCase;

                //prepare beamResults
                var c1 = combiDescription.CombiRule[i];
                // As in GetResults, one coefficient at 1 isolates this load case.
                c1.LcCoeff = 1;
                combiDescription.CombiRule[i] = c1;

                // j1 is a position in the member container array, not a member id. A member with
                // that Id must exist in data.Geometry.Members, because its coordinates are read
                // below.
                for (var j1 = begMember; j1 <= endMember; j1++)
                {
                    var memberData = data.Geometry.Members.FirstOrDefault(item => item.Id == members[j1].Id);
                    // sudost picks the reaction component: 2 (Rz from index 2) for most load
                    // types; for Permanent or Imposed, 1 (Ry from index 1) on horizontal members
                    // and 0 (Rx from index 0) on all others.
                    var sudost = 2;
                    if (typeOfLoadCase == TypeOfLoadCase.Permanent || typeOfLoadCase == TypeOfLoadCase.Imposed)
                    {
                        sudost = 1;
                        if (!Pelvilor.DataModel.Universal.MemberDataHelper.IsHorizontal(memberData))
                            sudost = 0;
                    }

                    // k8 sets the sign and factor: -1 for uplift load types, then ×2 for Permanent
                    // on a double profile. Example: Permanent, double profile, horizontal,
                    // m_coefN[1] = -1.5 gives Ry = 1.5 × 2 = 3.
                    var k8 = 1d;
                    if (typeOfLoadCase.IsUplift())
                    {
                        k8 = -1;
                    }

                    if (typeOfLoadCase == TypeOfLoadCase.Permanent && memberData.DoubleProfile)
                    {
                        k8 *= 2;
                    }

                    Connection conBeg = null;
                    Connection conEnd = null;
                    // Connections are matched to member ends by exact coordinate equality. When
                    // several connections match, the last one wins; when none match, the
                    // connection stays null.
                    foreach (var connection in data.Connections)
                    {
                        if (memberData.X1 == connection.X && memberData.Y1 == connection.Y)
                        {
                            conBeg = connection;
                        }

                        if (memberData.X2 == connection.X && memberData.Y2 == connection.Y)
                        {
                            conEnd = connection;
                        }
                    }

                    var numberSection = m_resultsProvider0.GetNumSection(members[j1]);

                    //begin
                    IIdentSection section0 = null;
                    var femIdenti = new FEMIdent(true, 0);
                    m_resultsProvider0.GetDx(TypeResults.InternalForces, members[j1], femIdenti,
                        ref section0);
                    // Unlike GetResults, this read passes the section ident itself with position
                    // 0.
                    m_resultsProvider0.GetResultsVal(TypeResults.InternalForces, members[j1],
                        femIdenti,
                        0, ref combiDescription, out m_coefN);
                    var node = new Reaction3D { NodeId = conBeg.Id, NodeName = conBeg.Name };
                    switch (sudost)
                    {
                        case 0:
                            // Math.Abs drops the solver's sign, so k8 alone decides the sign of
                            // the reaction.
                            node.Rx = Math.Abs(m_coefN[0]) * k8;
                            break;
                        case 1:
                            node.Ry = Math.Abs(m_coefN[1]) * k8;
                            break;
                        case 2:
                            node.Rz = Math.Abs(m_coefN[2]) * k8;
                            break;
                    }

                    loadCaseReaction.NodeReaction3D.Add(node);

                    //end
                    section0 = null;
                    femIdenti = new FEMIdent(true, numberSection - 1);
                    m_resultsProvider0.GetDx(TypeResults.InternalForces, members[j1], femIdenti,
                        ref section0);

                    // The end-section read uses the same pattern as the begin read, at index
                    // numberSection - 1.
                    m_resultsProvider0.GetResultsVal(TypeResults.InternalForces, members[j1],
                        femIdenti, 0, ref combiDescription, out m_coefN);
                    var node1 = new Reaction3D { NodeId = conEnd.Id, NodeName = conEnd.Name };
                    switch (sudost)
                    {
                        case 0:
                            node1.Rx = Math.Abs(m_coefN[0]) * k8;
                            break;
                        case 1:
                            node1.Ry = Math.Abs(m_coefN[1]) * k8;
                            break;
                        case 2:
                            node1.Rz = Math.Abs(m_coefN[2]) * k8;
                            break;
                    }

                    loadCaseReaction.NodeReaction3D.Add(node1);
                }

                //improve process time: set coefficient back at once
                c1.LcCoeff = 0;
                // Setting the coefficient back to 0 leaves only the next load case active.
                combiDescription.CombiRule[i] = c1;

                i++;
                reactions.Add(loadCaseReaction);
            }

            // resultsSWOnMember is keyed by member id and then by cross-section name, as
            // GetResults builds resSW. Horizontal members report Ry from Vy; all others report Rx
            // from Nx.
            foreach (var keyValuePair in resultsSWOnMember)
            {
                var memberData = data.Geometry.Members.FirstOrDefault(item => item.Id == keyValuePair.Key);
                var sudost = 0;
                if (Pelvilor.DataModel.Universal.MemberDataHelper.IsHorizontal(memberData))
                    sudost = 1;

                foreach (var keyValuePairInner in keyValuePair.Value)
                {
                    var reaction = new Reaction3DCrossSection();
                    reaction.CrossSectionName = keyValuePairInner.Key;
                    reaction.ModelId = memberData.Id;

                    foreach (var loadCaseCombiResults in keyValuePairInner.Value.LoadCaseCombiResults)
                    {
                        // Self-weight reactions join the first reaction set with the same load
                        // type; if no set has that type, one is created and appended.
                        var loadCase = reactions.FirstOrDefault(
                            item => item.TypeOfLoadCase == loadCaseCombiResults.TypeOfLoadCase);
                        if (loadCase == null)
                        {
                            loadCase = new LoadCasesReaction3D();
                            loadCase.TypeOfLoadCase = loadCaseCombiResults.TypeOfLoadCase;
                            reactions.Add(loadCase);
                        }

                        Connection conBeg = null;
                        Connection conEnd = null;
                        foreach (var connection in data.Connections)
                        {
                            if (memberData.X1 == connection.X && memberData.Y1 == connection.Y)
                            {
                                conBeg = connection;
                            }

                            if (memberData.X2 == connection.X && memberData.Y2 == connection.Y)
                            {
                                conEnd = connection;
                            }
                        }

                        // Self-weight reactions are only doubled for double profiles and never
                        // change sign.
                        var k8 = 1d;
                        if (memberData.DoubleProfile)
                        {
                            k8 = 2;
                        }

                        var node = new Reaction3D { MemberId = memberData.Id, NodeId = conBeg.Id, NodeName = conBeg.Name };
                        switch (sudost)
                        {
                            case 0:
                                // The begin value comes from Results[0] and the end value from the
                                // last element, so Results must not be empty.
                                node.Rx = Math.Abs(loadCaseCombiResults.Results[0].Nx) * k8;
                                break;
                            case 1:
                                node.Ry = Math.Abs(loadCaseCombiResults.Results[0].Vy) * k8;
                                break;
                        }

                        reaction.NodeReaction3D.Add(node);

                        node = new Reaction3D { MemberId = memberData.Id, NodeId = conEnd.Id, NodeName = conEnd.Name };
                        switch (sudost)
                        {
                            case 0:
                                node.Rx = Math.Abs(loadCaseCombiResults.Results[loadCaseCombiResults.Results.Count - 1].Nx) * k8;
                                break;
                            case 1:
                                node.Ry = Math.Abs(loadCaseCombiResults.Results[loadCaseCombiResults.Results.Count - 1].Vy) * k8;
                                break;
                        }

                        reaction.NodeReaction3D.Add(node);

                        // The same Reaction3DCrossSection object collects nodes over every
                        // LoadCaseCombiResults of this cross section and is added once for each of
                        // them.
                        loadCase.NodeSWReaction3D.Add(reaction);
                    }
                }
            }

            return reactions;
        }

        /// <summary>
        /// In InterpolateExtrem, the integer value of a member is the index of the result component
        /// that is compared.
        /// </summary>
        private enum SectionRegion
        {
            Start = 0,
            Quarter = 1,
            Half = 2,
            ThreeQuarter = 3,
            End = 4,
            Final = 5
        }

        [DebuggerDisplay("Index={Index}")]
        internal sealed class SectionPoint
        {
            public int Index { get; set; }

            public bool IsLap { get; set; }

            public bool IsSupportSection { get; internal set; }

            public double Position { get; set; }

            public string Profile { get; set; }

            /// <summary>
            /// A vector of extrem results. The index corresponds with Definition.ResultId
            /// </summary>
            public float[] Values { get; set; }

            public bool SuppressLtb { get; set; }

            public bool SuppressLtbSP { get; set; }
        }

        internal sealed class BayResults
        {
            /// <summary>
            /// Forces starts as an empty list that callers fill; Deflection and NegativeDeflection
            /// are set only from inside the assembly.
            /// </summary>
            public BayResults()
            {
                Forces = new List<SectionPoint>();
            }

            /// <summary>
            /// Gets a deflection info.
            /// </summary>
            public SectionPoint Deflection { get; internal set; }

            /// <summary>
            /// Gets a section internal forces info.
            /// </summary>
            public List<SectionPoint> Forces { get; }

            /// <summary>
            /// Gets a negative deflection info.
            /// </summary>
            public NegativeDeflectionInfo NegativeDeflection { get; internal set; }
        }

        internal sealed class SpanResultsSet
        {
            /// <summary>
            /// Both lists start empty and are exposed get-only, so callers fill them in place.
            /// </summary>
            public SpanResultsSet()
            {
                Bays = new List<BayResults>();
                Supports = new List<VariableSpanFemResultsService.SupportResult>();
            }

            /// <summary>
            /// Gets the calculated bay sections info.
            /// </summary>
            public List<BayResults> Bays { get; }
            /// <summary>
            /// Gets the calculated support positions, defined either by member snap or connection location.
            /// </summary>
            public List<VariableSpanFemResultsService.SupportResult> Supports { get; }
        }

        /// <summary>
        /// Walks the member's sections in order and compares, at the component selected by type,
        /// the values at every section strictly inside [left, right) and the values interpolated at
        /// left and at right. Example with sections at 0, 2, 4, 6 and range 1–5: at 2 it
        /// interpolates at 1 and takes section 2; at 4 it takes section 4; at 6 it interpolates at
        /// 5 and skips section 6. Returns the positions and vectors of the largest and smallest
        /// values, with null vectors if no section falls in range.
        /// </summary>
        private (double maxPosition, float[] maxResults,
            double minPosition, float[] minResults) InterpolateExtrem(
            IMember1D member,
            double left, double right,
            CombiDescription combiDescription, SectionRegion type)
        {
            // Ordering the bounds lets callers pass them either way round.
            if (left > right)
                Tools.Swap(ref left, ref right);

            float[] maxResults = null;
            float[] minResults = null;
            float[] lastResults = null;
            var maxPosition = 0d;
            var minPosition = 0d;
            var lastPosition = 0d;
            var typeInt = (int)type;
            var numberSection = m_resultsProvider0.GetNumSection(member);
            for (var i = 0; i < numberSection; i++)
            {
                IIdentSection section0 = null;
                var ident1 = new FEMIdent(true, i);
                m_resultsProvider0.GetDx(TypeResults.InternalForces, member, ident1, ref section0);
                var section0Position = section0.GetDx();

                // if interpolating between sections, get interpolated values
                if (left <= section0Position && lastPosition < right)
                {

                    m_resultsProvider0.GetResultsVal(TypeResults.InternalForces, member,
                        ident1, 0, ref combiDescription, out m_coefN);

                    // define values at section left
                    if (lastPosition < left)
                    {
                        // The crossing at left lies between the previous section (lastPosition,
                        // lastResults) and this one.
                        var sectionL = Interpolate(lastPosition, lastResults, section0Position, m_coefN, left);

                        // update minimum and maximum
                        TrySetMaximum(ref maxPosition, ref maxResults, ref sectionL, ref left, typeInt);
                        TrySetMinimum(ref minPosition, ref minResults, ref sectionL, ref left, typeInt);
                    }
                    // define values at section right
                    else if (right <= section0Position)
                    {
                        // Because of the else, the right crossing is interpolated only when this
                        // section is not also the first past left.
                        var sectionR = Interpolate(lastPosition, lastResults, section0Position, m_coefN, right);

                        // update minimum and maximum
                        TrySetMaximum(ref maxPosition, ref maxResults, ref sectionR, ref right, typeInt);
                        TrySetMinimum(ref minPosition, ref minResults, ref sectionR, ref right, typeInt);
                    }

                    // set new extremum, but dont consider interpolated value again
                    if (section0Position < right)
                    {
                        // update minimum and maximum
                        TrySetMaximum(ref maxPosition, ref maxResults, ref m_coefN, ref section0Position, typeInt);
                        // A section at or beyond right is left out here, because its value at
                        // right has already been interpolated.
                        TrySetMinimum(ref minPosition, ref minResults, ref m_coefN, ref section0Position, typeInt);
                    }
                }

                // These values become the left end for the next section's interpolation.
                lastResults = m_coefN;
                lastPosition = section0Position;
            }

            return (maxPosition, maxResults, minPosition, minResults);
        }

        /// <summary>
        /// The first candidate is always accepted. After that, only a strictly larger value at
        /// index replaces it, so on ties the earlier position is kept. The stored array is the
        /// candidate reference itself.
        /// </summary>
        private void TrySetMaximum(
            ref double lastExtremPosition, ref float[] lastExtremResult,
            ref float[] newResult,
            ref double newPosition,
            int index)
        {
            if (lastExtremResult == null)
            {
                lastExtremPosition = newPosition;
                lastExtremResult = newResult;
                return;
            }

            if (lastExtremResult[index] < newResult[index])
            {
                lastExtremPosition = newPosition;
                lastExtremResult = newResult;
            }
        }


        private void TrySetMinimum(
            ref double lastExtremPosition, ref float[] lastExtremResult,
            ref float[] newResult,
            ref double newPosition,
            int index)
        {
            if (lastExtremResult == null)
            {
                lastExtremPosition = newPosition;
                lastExtremResult = newResult;
                return;
            }

            // Strict comparison, so an equal later value keeps the earlier minimum position.
            if (lastExtremResult[index] > newResult[index])
            {
                lastExtremPosition = newPosition;
                lastExtremResult = newResult;
            }
        }

        /// <summary>
        /// Gets interpolated result between two results in FEM.
        /// </summary>
        private static float[] Interpolate(
            double begPosition, float[] begRes,
            double endPosition, float[] endRes,
            double selectedPosition)
        {
            // On an exact match, the same array instance is returned, not a copy.
            if (selectedPosition == begPosition)
                return begRes;

            if (selectedPosition == endPosition)
                return endRes;

            // The result has the length of begRes, so endRes must be at least as long.
            var selectedRes = new float[begRes.Length];
            for (var i = begRes.Length - 1; i >= 0; i--)
            {
                // Each component is interpolated separately. Example: begin 0 → 10 and end 4 → 30
                // give 20 at position 2.
                selectedRes[i] = (float)MathHelper.Interpolate(begPosition, begRes[i], endPosition, endRes[i], selectedPosition);
            }

            return selectedRes;
        }
    }
}
