/*
 * Sets up connection checks, collects extreme section forces per element and load situation, and
 * turns member end reactions into per-load-case reaction lists. ApplyConnectionChecks fills a
 * SimpleConnectionResult from the profile types and dimensions of the main and connected members.
 * CollectCriticalForces and CollectCriticalForcesSpecial route each combination to one dictionary
 * of ExtremesWallForces by its load situation, and both call UpdateSectionExtremes, which returns
 * true only when it created the entry the caller must then add. BuildLoadCaseReactions creates one
 * LoadCasesReaction3D per distinct TypeOfLoadCase and shares it between member reactions and
 * cross-section reactions. UpdateAllResultsByReactions pairs each member's load-case results with
 * those of the members resting on its important points by list position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Geometry2D;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Report;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using PurlinChecks;

namespace Pelvilor.CalcController.Universal
{
    public partial class UniversalModuleController : CalculationController
    {
        #region Moduly

        private static void ApplyConnectionChecks(UniversalDataSystem dataSystem,
            SimpleConnectionResult beamConnRes,
            ProfileType profileTypesMainMember,
            ProfileChars profileCharsMainMember,
            ProfileType profileTypesConnMember,
            ProfileChars profileCharsConnMember)
        {
            // All four plate thicknesses are set to 3 before the RFEM early return, so every data
            // system gets them, while the angle flags below are only touched for systems other
            // than RFEM.
            beamConnRes.ThicknessOfPlate01 = 3;
            beamConnRes.ThicknessOfPlate02 = 3;
            beamConnRes.ThicknessOfPlate03 = 3;
            beamConnRes.ThicknessOfPlate04 = 3;

            if (dataSystem == UniversalDataSystem.RFEM)
                return; // skip other checks

            beamConnRes.UseTCAngle = true;
            // The connected member's height is copied as is, in the same units as the limits 0.262
            // and 0.432 used below.
            beamConnRes.RCStrengthCommonUI = profileCharsConnMember[ProfileChar.Height];

            // Any one of these cases leaves UseTCAngleReverse untouched: a round main member, a
            // round connected member no taller than 0.262, or a main member thicker than the
            // connected one by more than 0.007 (for example 0.015 against 0.006 gives 0.009 and
            // returns).
            if (profileTypesMainMember == ProfileType.Round
                || (profileTypesConnMember == ProfileType.Round && profileCharsConnMember[ProfileChar.Height] <= 0.262)
                || profileCharsMainMember[ProfileChar.Thickness] - profileCharsConnMember[ProfileChar.Thickness] > 0.007)
                return;
            if (profileCharsConnMember[ProfileChar.Height] > 0.432)
                return;                                // In excel not checked in this case
            // Reached only when the connected member is at most 0.432 high and none of the
            // exclusions above hold.
            beamConnRes.UseTCAngleReverse = true;
        }
        #endregion

        #region Global methods

        /// <summary>
        /// Collects extreme section forces of the element for ultimate and characteristic load situations.
        /// </summary>
        /// <param name="cs"></param>
        /// <param name="elementId"></param>
        /// <param name="elementSz"></param>
        /// <param name="elementEx"></param>
        private static void CollectCriticalForces(CombinationCritical cs, int elementId, SectionForces3D[] elementSz,
            ExtremesWallForces elementEx, double elementMy, double elementMz, double elementVy)
        {
            // Elu, EluDead and EluLive all feed SectionForcesCombinations with elementMy, and
            // ElsCh feeds RareSectionForcesCombinations with elementMz; any other load situation
            // is ignored. The moment passed here lands in UpdateSectionExtremes' MyElement
            // parameter and elementVy lands in VzElement.
            if (cs.LoadSituation == LoadSituationType.Elu || cs.LoadSituation == LoadSituationType.EluDead
                || cs.LoadSituation == LoadSituationType.EluLive)
            {
                // UpdateSectionExtremes returns true only when the id had no entry, so Add runs
                // once per element and cannot hit a duplicate key; later calls work on the
                // instance found by TryGetValue.
                if (UpdateSectionExtremes(elementEx.SectionForcesCombinations, elementId, elementSz, out ExtremesSection3DForces eLim, elementMy, elementVy))
                    elementEx.SectionForcesCombinations.Add(elementId, eLim);
            }
            if (cs.LoadSituation == LoadSituationType.ElsCh)
            {
                if (UpdateSectionExtremes(elementEx.RareSectionForcesCombinations, elementId, elementSz, out ExtremesSection3DForces eLim, elementMz, elementVy))
                    elementEx.RareSectionForcesCombinations.Add(elementId, eLim);
            }
        }

        /// <summary>
        /// Collects extreme section forces of the element for the wind load situations.
        /// </summary>
        /// <param name="cs"></param>
        /// <param name="elementId"></param>
        /// <param name="elementSz"></param>
        /// <param name="elementEx"></param>
        private static void CollectCriticalForcesSpecial(CombinationCritical cs, int elementId, SectionForces3D[] elementSz,
            ExtremesWallForces elementEx, double elementMyWind, double elementMzWind, double elementVy)
        {
            // Wind case 1 uses the My wind moment and the FW1 dictionary, wind case 2 the Mz wind
            // moment and FW2, both with the same elementVy.
            if (cs.LoadSituation == LoadSituationType.EluWind1)
            {
                if (UpdateSectionExtremes(elementEx.SectionForcesCombinationsFW1, elementId, elementSz,
                    out ExtremesSection3DForces eLim, elementMyWind, elementVy))
                    elementEx.SectionForcesCombinationsFW1.Add(elementId, eLim);
            }
            if (cs.LoadSituation == LoadSituationType.EluWind2)
            {
                if (UpdateSectionExtremes(elementEx.SectionForcesCombinationsFW2, elementId, elementSz,
                    out ExtremesSection3DForces eLim, elementMzWind, elementVy))
                    elementEx.SectionForcesCombinationsFW2.Add(elementId, eLim);
            }
        }

        /// <summary>
        /// Updates the extreme section forces of the member.
        /// </summary>
        /// <param name="sectFCond">extreme section forces by member id</param>
        /// <returns>True if a new instance was created</returns>
        /// <remarks>
        /// If sectFCond does not contains sect forces for given memberId, then create new ExtremesSection3DForces instance. 
        /// </remarks>
        private static bool UpdateSectionExtremes(Dictionary<int, ExtremesSection3DForces> sectFCond, int memberId,
            SectionForces3D[] elementSz, out ExtremesSection3DForces eLim, double MyElement, double VzElement)
        {
            bool newSection = false;
            // A missing id gets a fresh instance from SectionForces3DModule; the flag tells the
            // caller to store it.
            if (!sectFCond.TryGetValue(memberId, out eLim))
            {
                eLim = SectionForces3DModule.NewSectionForces3DModule();
                newSection = true;
            }

            elementSz.MinMaxByOrDefault(s => s.Nx, out SectionForces3D tempMin0, out SectionForces3D tempMax0);
            // Nx keeps the largest of the stored value, the largest Nx and the absolute value of
            // the smallest Nx among the element's sections.
            eLim.Nx = MathHelper.Max(eLim.Nx, tempMax0.Nx, Math.Abs(tempMin0.Nx));

            elementSz.MinMaxByOrDefault(s => s.My, out SectionForces3D tempMin, out SectionForces3D tempMax);
            // Both ends of the My range are taken in absolute value. Example: stored My 10 and
            // sections ranging from -14 to 12 give MyMaxValue 14.
            double MyMaxValue = MathHelper.Max(eLim.My, Math.Abs(tempMax.My), Math.Abs(tempMin.My));
            // NzMy1 is refreshed only when the stored My actually grows, so it always belongs to
            // the section that set the current My extreme.
            if (eLim.My < MyMaxValue)
            {
                eLim.My = MyMaxValue;
                // The companion value is |Mz| at the section holding the larger |My|; with -14
                // against 12 the min section wins, and on a tie the min section is also used.
                if (Math.Abs(tempMax.My) > Math.Abs(tempMin.My))
                    eLim.NzMy1 = Math.Abs(tempMax.Mz);
                else
                    eLim.NzMy1 = Math.Abs(tempMin.Mz);
            }

            elementSz.MinMaxByOrDefault(s => s.Mz, out SectionForces3D tempMin2, out SectionForces3D tempMax2);
            // Same scheme as My with the axes swapped: Mz extreme, and NzMz1 takes |My| at the
            // section that governs it.
            double MzMaxValue = MathHelper.Max(eLim.Mz, tempMax2.Mz, Math.Abs(tempMin2.Mz));
            if (eLim.Mz < MzMaxValue)
            {
                eLim.Mz = MzMaxValue;
                if (Math.Abs(tempMax2.Mz) > Math.Abs(tempMin2.Mz))
                    eLim.NzMz1 = Math.Abs(tempMax2.My);
                else
                    eLim.NzMz1 = Math.Abs(tempMin2.My);
            }

            // Sections are ordered by |Vz|, so the result is the largest absolute shear seen so
            // far.
            elementSz.MinMaxByOrDefault(s => Math.Abs(s.Vz), out SectionForces3D tempMin3, out SectionForces3D tempMax3);
            eLim.Vz = MathHelper.Max(eLim.Vz, Math.Abs(tempMax3.Vz), Math.Abs(tempMin3.Vz));
            // VzPosiByM is a running maximum of |MyElement| over all calls for this id.
            eLim.VzPosiByM = MathHelper.Max(eLim.VzPosiByM, Math.Abs(MyElement));
            // Vxz is not a maximum: each call overwrites it with the last VzElement passed in.
            eLim.Vxz = VzElement;

            return newSection;
        }

        private IList<LoadCasesReaction3D> BuildLoadCaseReactions(UniversalData data,
            List<BeamResults> beamsResults,
            IDictionary<int, List<MemberImportantPoint>> pointsOnMember,
            IDictionary<int, IDictionary<string, BeamResults>> deflectionsData)
        {
            // One entry per distinct TypeOfLoadCase, created on first sight and shared by both
            // loops below, so the list order follows first appearance.
            IList<LoadCasesReaction3D> loadCasesReaction3DCollections = new List<LoadCasesReaction3D>();

            foreach (BeamResults member in beamsResults)
            {

                // Each BeamId in beamsResults is looked up in the geometry; the member found is
                // then read without a null check.
                MemberData importantMember = data.Geometry.Members
                    .FirstOrDefault(m => m.Id == member.BeamId);
                foreach (LoadCaseCombiResults item in member.LoadCaseCombiResults)
                {
                    LoadCasesReaction3D planeReactions =
                        loadCasesReaction3DCollections.FirstOrDefault(p => p.TypeOfLoadCase == item.TypeOfLoadCase);
                    if (planeReactions == null)
                    {
                        planeReactions = new LoadCasesReaction3D();
                        planeReactions.TypeOfLoadCase = item.TypeOfLoadCase;
                        loadCasesReaction3DCollections.Add(planeReactions);
                    }

                    Connection conn1 = null;
                    Connection conn2 = null;

                    // Connections are matched by exact equality of the member end coordinates with
                    // the connection's X and Y; if several connections match an end, the last one
                    // in data.Connections is kept.
                    foreach (var connection in data.Connections)
                    {
                        if (importantMember.X1 == connection.X
                            && importantMember.Y1 == connection.Y)
                        {
                            conn1 = connection;
                        }
                        if (importantMember.X2 == connection.X
                            && importantMember.Y2 == connection.Y)
                        {
                            conn2 = connection;
                        }
                    }

                    // Each load-case result adds two reactions, Rz1 at the start connection and
                    // Rz2 at the end connection, so both ends must coincide with a connection.
                    Reaction3D planeReaction = new Reaction3D();
                    planeReaction.NodeId = conn1.Id;
                    planeReaction.NodeName = conn1.Name;
                    planeReaction.Rz = item.Rz1;
                    planeReaction.MemberId = importantMember.Id;
                    planeReactions.NodeReaction3D.Add(planeReaction);

                    planeReaction = new Reaction3D();
                    planeReaction.NodeId = conn2.Id;
                    planeReaction.NodeName = conn2.Name;
                    planeReaction.MemberId = importantMember.Id;
                    planeReaction.Rz = item.Rz2;
                    planeReactions.NodeReaction3D.Add(planeReaction);
                }
            }

            // deflectionsData is keyed by member id and then by cross-section name; each name gets
            // one Reaction3DCrossSection holding the reactions of its BeamResults.
            foreach (var mItem in deflectionsData)
            {
                MemberData importantMember = data.Geometry.Members
                    .FirstOrDefault(m => m.Id == mItem.Key);
                foreach (var p in mItem.Value)
                {
                    // The cross-section reaction is created outside the load-case loop, so the
                    // same object is appended to NodeSWReaction3D of each load case it has results
                    // for.
                    Reaction3DCrossSection crossReaction = new Reaction3DCrossSection();
                    crossReaction.CrossSectionName = p.Key;
                    crossReaction.ModelId = importantMember.Id;

                    foreach (LoadCaseCombiResults item in p.Value.LoadCaseCombiResults)
                    {
                        LoadCasesReaction3D planeReactions =
                            loadCasesReaction3DCollections.FirstOrDefault(e => e.TypeOfLoadCase == item.TypeOfLoadCase);
                        if (planeReactions == null)
                        {
                            planeReactions = new LoadCasesReaction3D();
                            planeReactions.TypeOfLoadCase = item.TypeOfLoadCase;
                            loadCasesReaction3DCollections.Add(planeReactions);
                        }

                        Connection conn1 = null;
                        Connection conn2 = null;

                        // Same end-matching rule as in the member loop above, with the last
                        // matching connection kept for each end.
                        foreach (var connection in data.Connections)
                        {
                            if (importantMember.X1 == connection.X
                                && importantMember.Y1 == connection.Y)
                            {
                                conn1 = connection;
                            }
                            if (importantMember.X2 == connection.X
                                && importantMember.Y2 == connection.Y)
                            {
                                conn2 = connection;
                            }
                        }

                        Reaction3D planeReaction = new Reaction3D();
                        planeReaction.MemberId = importantMember.Id;
                        planeReaction.NodeId = conn1.Id;
                        planeReaction.NodeName = conn1.Name;
                        planeReaction.Rz = item.Rz1;
                        crossReaction.NodeReaction3D.Add(planeReaction);

                        planeReaction = new Reaction3D();
                        planeReaction.MemberId = importantMember.Id;
                        planeReaction.NodeId = conn2.Id;
                        planeReaction.NodeName = conn2.Name;
                        planeReaction.Rz = item.Rz2;
                        crossReaction.NodeReaction3D.Add(planeReaction);

                        planeReactions.NodeSWReaction3D.Add(crossReaction);
                    }
                }
            }

            return loadCasesReaction3DCollections;
        }

        /// <summary>
        /// Adds the reactions of the supported members to the section forces at the important points of the member.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="beamsResults"></param>
        /// <param name="pointsOnMember"></param>
        public static void UpdateAllResultsByReactions(UniversalData data, List<BeamResults> beamsResults, 
            IDictionary<int, List<MemberImportantPoint>> pointsOnMember)
        {
            // Members are grouped by Name and the groups are walked from last to first in the
            // order GroupBy gives them.
            var groupMembers = data.Geometry.Members.GroupBy(p => p.Name).ToList();

            for (int i = groupMembers.Count - 1; i >= 0; i--)
            {
                foreach (var member in groupMembers[i].ToList())
                {
                    // The indexer requires every member id to be a key of pointsOnMember; members
                    // with no important points are skipped.
                    var pointsOnthisMember = pointsOnMember[member.Id];

                    if (!pointsOnthisMember.Any())
                    {
                        continue;
                    }

                    // k is the position in this member's LoadCaseCombiResults and is reused as the
                    // index into the supported member's list, so both lists must be in the same
                    // order and the supported one at least as long.
                    int k = -1;            // To ensure the assignment of appropriate reactions

                    // The bay length is fetched once per member and passed to every section-force
                    // update of that member.
                    double lenthUsed = MemberDataHelper.GetBayLength(data, member);

                    foreach (var reaction in beamsResults.Find(m => m.BeamId == member.Id).LoadCaseCombiResults)
                    {
                        k++;

                        foreach (var importantPoint in pointsOnthisMember)
                        {
                            // Important points without an attached member carry no reaction and
                            // are passed over.
                            if (importantPoint.MemberData == null)
                            {
                                continue;
                            }

                            var reactionForSpecificFrame = beamsResults.Find(m => m.BeamId == importantPoint.MemberData.Id)
                                                                       .LoadCaseCombiResults[k];

                            // The supported member's end reactions Rz1 and Rz2 for the same
                            // load-case position are reduced to one value at the crossing with
                            // this member.
                            double VyResultCap = GetReactionInCrossPoint(member, importantPoint.MemberData, reactionForSpecificFrame.Rz1, reactionForSpecificFrame.Rz2);

                            // In a Floor system the results at positions 6 and 7 are added about
                            // the Y axis; every other position, and every other data system, goes
                            // to the Z axis.
                            if (data.UniversalDataSystem == UniversalDataSystem.Floor && (k == 6 || k == 7))
                                AddYAxisSectionForces(VyResultCap, reaction, importantPoint.BeginPos, lenthUsed);
                            else
                                AddZAxisSectionForces(VyResultCap, reaction, importantPoint.BeginPos, lenthUsed);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
