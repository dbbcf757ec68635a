using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController;
using Pelvilor.Common;
using Pelvilor.Common.Results;
using Pelvilor.DataModel.Universal;
using Pelvilor.DataModel.Profiles;
using System.Windows.Media.Media3D;
using System.Security.Cryptography;
using Pelvilor.Resources;
using PrideZa.Diagnostics;
using PurlinChecks;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// This class is used to perform the calculations of the UNIVERSAL module
    /// </summary>
    public partial class UniversalModuleController : CalculationController
    {
        /// <summary>
        /// Adds the self-weight support reactions of members resting on mb, and of those resting on
        /// them, to the extreme results of mb. All dictionaries must hold entries for every member
        /// id involved.
        /// </summary>
        public static void UpdateAllResultsByReactionsFromSW(UniversalData data, MemberData mb, CombinationResultsExtremeIndex3D cres,
            CombinationResultsExtremeSectionForces cresSectionForces, IDictionary<int, IDictionary<string, BeamResults>> resultsSWOnMember, 
            Dictionary<int, ProfileChars> profiles, IDictionary<int, List<MemberImportantPoint>> pointsOnMember)
        {
            var resultPoints = pointsOnMember[mb.Id];
            // Points without an end position are not treated as members resting on this one and
            // are ignored.
            var resultPointsForCurrentMembers = resultPoints.Where(x => x.ConnectionPoint).ToList();
            // Only the first load case combination of the self-weight results is used, keyed by
            // member id and then by the name of that member's profile; a missing member or profile
            // name throws.
            var results = resultsSWOnMember[mb.Id][profiles[mb.Id].Name].LoadCaseCombiResults[0];
            // With no supported members, the extreme results are still updated from this member's
            // own self-weight results alone before returning.
            if (!resultPointsForCurrentMembers.Any())
            {
                SelfWeightResults.UpdateAllResultsByReactionsFromSW(cres, null, null, cresSectionForces, null, results);
                return;
            }
            var length = MemberDataHelper.GetBayLength(data, mb);
            foreach (var resultPoint in resultPointsForCurrentMembers)
            {
                // Points without member data add no load, even when they have an end position.
                if (resultPoint.MemberData != null)
                {
                    var rz1 = resultsSWOnMember[resultPoint.MemberData.Id][profiles[resultPoint.MemberData.Id].Name].LoadCaseCombiResults[0].Rz1;
                    var rz2 = resultsSWOnMember[resultPoint.MemberData.Id][profiles[resultPoint.MemberData.Id].Name].LoadCaseCombiResults[0].Rz2;
                    // The rz1 and rz2 reactions of the supported member are reduced to the single
                    // force it puts on mb.
                    double splitForceLocal = UniversalModuleController.GetReactionInCrossPoint(mb, resultPoint.MemberData, rz1, rz2);
                    var supportedBayLength = MemberDataHelper.GetBayLength(data, resultPoint.MemberData);
                    var nestedPoints = pointsOnMember[resultPoint.MemberData.Id].Where(x => x.ConnectionPoint).ToList();
                    if (nestedPoints.Any())
                    {
                        foreach (var nestedPoint in nestedPoints)
                        {
                            var nestedRz1 = resultsSWOnMember[nestedPoint.MemberData.Id][profiles[nestedPoint.MemberData.Id].Name].LoadCaseCombiResults[0].Rz1;
                            var nestedRz2 = resultsSWOnMember[nestedPoint.MemberData.Id][profiles[nestedPoint.MemberData.Id].Name].LoadCaseCombiResults[0].Rz2;
                            // A member resting on the supporting member contributes its share of a
                            // further member resting on it in turn: that member's reactions are
                            // split onto the intermediate member, converted to end reactions over
                            // supportedBayLength at BeginPos, then split again onto mb. Only one level of
                            // nesting is followed.
                            var (rz1_rep, rz2_rep) = UniversalModuleController.GetReactionForImpulse(UniversalModuleController.GetReactionInCrossPoint(resultPoint.MemberData, nestedPoint.MemberData, nestedRz1, nestedRz2), nestedPoint.BeginPos, supportedBayLength);
                            splitForceLocal += UniversalModuleController.GetReactionInCrossPoint(mb, resultPoint.MemberData, rz1_rep, rz2_rep);

                        }
                    }
                    // The summed force is applied at the supported member's begin position along
                    // the bay length of mb, once for each supported member.
                    ApplyCombinationLoads(splitForceLocal, cres, cresSectionForces, results, resultPoint.BeginPos, length);
                }
            }
        }
        /// <summary>
        /// The calculate method is not used by the UNIVERSAL module
        /// </summary>
        /// <param name="model">The model that contains the data</param>
        /// <returns>Always returns null</returns>
        public override ICheckResults Calculate(object model)
        {
            return null;
        }

        /// <summary>
        /// This method performs second order analysis according to the input model provided.
        /// It returns results and profiles (calculationTasks) with corresponding steel resistances.
        /// </summary>
        /// <param name="model">This is a universal model which comprises all members.</param>
        /// <returns>Returns a tuble of check results (list of results for corresponding bays) and
        /// calculationTasks consisting of members to be analysed with corresponding results of 2nd order analysis.</returns>
        public (ICheckResults, CalculationUniversalModuleData) CalculateUM(object model)
        {
            Logger.LogInformation("CalculateUM Start", (Action<IIdeaAttachmentAppender>)null);
            // A model that is not UniversalData becomes null here and is passed on unchecked.
            UniversalData data = model as UniversalData;
            var watch = System.Diagnostics.Stopwatch.StartNew();

            // The stopwatch covers only the calculation, not the logging.
            var (results, calculationUniversalModuleData) = CalculateUniversal(data);
            watch.Stop();
            Logger.LogInformation("Calculation time: {0}", watch.Elapsed.ToString());
            Logger.LogInformation("CalculateUM End", (Action<IIdeaAttachmentAppender>)null);
            return (results, calculationUniversalModuleData);
        }

        /// <summary>
        /// This method performs 1st and 2nd order analysis
        /// </summary>
        /// <param name="model">This is the universal model with input data</param>
        /// <returns>Returns the check results and calculations </returns>
        public (ICheckResults, CalculationUniversalModuleData) CalculateUM_Full(object model)
        {
            Logger.LogInformation("CalculateUM Start", (Action<IIdeaAttachmentAppender>)null);
            UniversalData data = model as UniversalData;
            var watch = System.Diagnostics.Stopwatch.StartNew();

            // Runs the grouped calculation; the start and end log messages are the same as those
            // of CalculateUM.
            var (results, calculationUniversalModuleData) = CalculateGrouped(data);
            watch.Stop();
            Logger.LogInformation("Calculation time: {0}", watch.Elapsed.ToString());
            Logger.LogInformation("CalculateUM End", (Action<IIdeaAttachmentAppender>)null);
            return (results, calculationUniversalModuleData);
        }
    }
}
