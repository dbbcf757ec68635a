/*
 * Holds the variable-span analysis and result-shaping steps of SameSpanController.
 * RunVariableSpanAnalysis builds the structural model, runs the FEM solver and wraps the solver
 * output in a results service. ApplyNegativeDeflections then reads per-bay deformations from that
 * service into the down-load results. AssignDeflectionMaxima reduces several results into one
 * reference result. The reaction builders turn bay length and line loads into two-node support
 * reactions per load case, choosing a builder by data.System.
 */
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.Common;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    public partial class SameSpanController : CalculationController
    {
        /// <summary>
        /// Only LV and GB projects get negative deflections; for any other country the switch
        /// leaves the situation null and the results are not touched.
        /// </summary>
        private void ApplyNegativeDeflections(SameSpanData data, VariableSpanFemResultsService variableSpanService, IList<ProfileResult> downLoadResults, int index)
        {
            LoadSituationType? loadSituationType = null;
            switch (data.CountryCode)
            {
                case CountryCode.LV:
                    loadSituationType = LoadSituationType.SituSnow;
                    break;
                case CountryCode.GB:
                    loadSituationType = LoadSituationType.LW_LT_WY;
                    break;
            }

            if (loadSituationType == null)
            {
                return;
            }

            // Flattens every bay of the deformation groups for this index, taking each bay's
            // largest Values[0][2] over its sections, so there is one value per bay in bay order.
            float[] endSpanResult = variableSpanService
                .GetBaysDeformations(index)
                .Data
                .SelectMany(femBayResults => femBayResults.DataBay)
                .Select(femBayResults => femBayResults.Sections.Max(s => s.Values[0][2])).ToArray();

            // Needs at least as many bay values as down-load results; result i is paired with bay
            // value i.
            for (int i = 0; i < downLoadResults.Count; i++)
            {
                float deflectionResult = endSpanResult[i];
                // Stored with its sign flipped, so a bay maximum of 5 becomes Deflection2 = -5.
                downLoadResults[i].Deflection2 = -deflectionResult;
            }
        }

        private IServiceInputParam RunVariableSpanAnalysis(VariableSpanData data, IList<CombinationCritical> combCriticals,
            out VariableSpanFemResultsService variableSpanService, out IDictionary<int, TypeOfLoadCase> loadTypes)
        {
            // A ref argument must be assigned before the call; the builder fills this dictionary,
            // which is then handed to the results service.
            loadTypes = new Dictionary<int, TypeOfLoadCase>();
            var inputParam = new VariableSpanStructuralModelBuilder().Build(
                data,
                ProjectWorkingDir,
                out var sectionsDict,
                ref loadTypes);
            // The results service is set up only after the solver has run on the same inputParam
            // and section dictionary.
            new FemService().Calculate(inputParam, sectionsDict, 40);
            variableSpanService = new VariableSpanFemResultsService();
            variableSpanService.InitializeResults(inputParam, data, combCriticals, loadTypes, false);
            return inputParam;
        }

        private void AssignDeflectionMaxima(IList<(ProfileResult, NegativeDeflectionInfo)> deflectionResults, ProfileResult referenceResult,
            ref NegativeDeflectionInfo negativeDeflectionInfo)
        {
            // Each column takes its own maximum over all entries, so different columns may come
            // from different entries.
            referenceResult.C1D = deflectionResults.Max(x => x.Item1.C1D);
            referenceResult.C2D = deflectionResults.Max(x => x.Item1.C2D);
            referenceResult.C3D = deflectionResults.Max(x => x.Item1.C3D);
            referenceResult.C4D = deflectionResults.Max(x => x.Item1.C4D);
            referenceResult.C5D = deflectionResults.Max(x => x.Item1.C5D);
            referenceResult.C6D = deflectionResults.Max(x => x.Item1.C6D);
            referenceResult.C7D = deflectionResults.Max(x => x.Item1.C7D);

            // Only C1D picks the critical entry; on a tie the first matching entry wins. A
            // negative index leaves the combination and negativeDeflectionInfo as they were.
            int criticalIndex = deflectionResults.FirstIndexOf(x => x.Item1.C1D == referenceResult.C1D);
            if (criticalIndex >= 0)
            {
                referenceResult.CombinationCriticalDownLoad = deflectionResults[criticalIndex].Item1.CombinationCriticalDownLoad;
                negativeDeflectionInfo = deflectionResults[criticalIndex].Item2;
            }
        }

        private void CopyFireResistance(ProfileResult downLoadResult, ProfileResult upLiftResult, bool resultIsDownLoad,
            CombinationCritical combination)
        {
            // The combination is written through upLiftResult.FireResistance after this
            // assignment, into the down-load or uplift slot chosen by resultIsDownLoad.
            upLiftResult.FireResistance = downLoadResult.FireResistance;
            if (resultIsDownLoad)
            {
                upLiftResult.FireResistance.ProfileResult.CombinationCriticalDownLoad = combination;
            }
            else
            {
                upLiftResult.FireResistance.ProfileResult.CombinationCriticalUplift = combination;
            }
        }

        private void CopySandwichPanel(ProfileResult downLoadResult, ProfileResult upLiftResult)
        {
            upLiftResult.SandwichPanel = downLoadResult.SandwichPanel;
        }

        /// <summary>
        /// Builds the self-weight case first, then one case per loading. For example, a loading
        /// value of 1.2 with LoadWidth 1.5 gives a line load of 1.8, and with BayLength 6 each node
        /// gets Rz 5.4.
        /// </summary>
        private static IList<LoadCasesReaction3D> BuildLoadCaseReactions(
            SameSpanData data,
            IList<ProfileChars> swProfiles,
            int? swNumber = null)
        {
            IList<LoadCasesReaction3D> result = new List<LoadCasesReaction3D>();

            var dlReaction = new LoadCasesReaction3D();
            // The self-weight case carries a zero line load here; the actual self-weight reactions
            // are held per profile in NodeSWReaction3D.
            dlReaction.NodeReaction3D = BuildNodeReactions(data, 0, 1);
            dlReaction.TypeOfLoadCase = TypeOfLoadCase.SW;

            // With no profiles, the self-weight case keeps only its zero-load node reactions.
            if (swProfiles != null)
            {
                foreach (var profile in swProfiles)
                {
                    var profileReaction = new Reaction3DCrossSection();
                    profileReaction.CrossSectionName = profile.Name;
                    profileReaction.ModelId = 1;

                    // Uses the profile's m value as a line load, doubled when the purlin is a
                    // double profile.
                    var profileLine = profile[ProfileChar.m];
                    if (data.DoubleProfile)
                    {
                        profileLine *= 2;
                    }

                    profileReaction.NodeReaction3D = BuildNodeReactions(data, profileLine, 1);

                    dlReaction.NodeSWReaction3D.Add(profileReaction);
                }
            }

            result.Add(dlReaction);

            foreach (var item in GetLoadings(data, swNumber))
            {
                var reaction = new LoadCasesReaction3D();
                reaction.NodeReaction3D = BuildNodeReactions(data, item.Value * data.LoadWidth, 1);
                reaction.TypeOfLoadCase = item.Key;
                result.Add(reaction);
            }
            return result;
        }


        /// <summary>
        /// A system outside the four listed returns null, so callers must handle that case.
        /// </summary>
        private static List<Reaction3D> GetReactionsBySystem(SameSpanData data, double line, int nodeId)
        {
            switch (data.System)
            {
                case TalvedexSystem.Butt:
                    return BuildNodeReactions(data, line, nodeId);
                case TalvedexSystem.Sleeved:
                    return BuildReactions(data, line, nodeId);
                case TalvedexSystem.Heb:
                    return BuildSupportReactions(data, line, nodeId);
                case TalvedexSystem.Selsalix:
                    return BuildSelsalixSupportReactions(data, line, nodeId);
                default:
                    return null;
            }
        }

        private static IList<LoadCasesReaction3D> GetLoadCaseReactionsBySystem(SameSpanData data, IList<ProfileChars> swProfiles, int? swNumber = null)
        {
            switch (data.System)
            {
                case TalvedexSystem.Butt:
                    return BuildLoadCaseReactions(data, swProfiles, null);
                case TalvedexSystem.Sleeved:
                    return BuildReactionLoadCases(data, null, swProfiles);
                case TalvedexSystem.Heb:
                    return BuildReactionsLoadCases(data, null, swProfiles);
                case TalvedexSystem.Selsalix:
                    return BuildSelsalixReactionsLoadCases(data, null, swProfiles);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Treats the bay as simply supported, splitting the total load line × BayLength equally
        /// between nodes id and id+1. A line load of 2 over a 6 m bay gives Rz 6 at each node.
        /// </summary>
        private static List<Reaction3D> BuildNodeReactions(SameSpanData data, double line, int id)
        {
            var result = new List<Reaction3D>();

            var loadReaction = new Reaction3D();
            var reactionVal = line * data.BayLength / 2;
            loadReaction.NodeId = id;
            loadReaction.NodeName = id.ToString();
            loadReaction.Rz = reactionVal;
            result.Add(loadReaction);

            loadReaction = new Reaction3D();
            loadReaction.NodeId = id + 1;
            loadReaction.NodeName = (id + 1).ToString();
            result.Add(loadReaction);
            loadReaction.Rz = reactionVal;
            return result;
        }
    }
}
