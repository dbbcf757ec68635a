/*
 * Computes the end reactions of a simply supported floor beam for each load case, and runs the
 * ambient and fire checks of one beam profile. BuildLoadCaseReactions starts with the floor's area
 * loads, the user's point and distributed loads, and the self weight of each fire candidate
 * profile. It turns them into two-node reaction lists through CalculateUniformReactions,
 * AddDistributedLoadReactions and CalculateLoadForceReactions. CheckFloorBeam runs the floor-beam
 * calculator twice, once with the ambient checker and once with a fire calculation.
 * ApplyFireResistance then writes the first fire result into the caller's FloorBeamResult.
 */
using CI.Geometry3D;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources;
using PurlinChecks;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.CalcController.MezzanineFloors
{
    public partial class Controller : CalculationController
    {
        /// <summary>
        /// The self-weight entry comes first, then one entry per area-load case with matching user
        /// distributed loads folded in, then one entry per point-load group. Point-load groups are
        /// never merged into the area-load entries, so two entries can carry the same
        /// TypeOfLoadCase.
        /// </summary>
        private static IList<LoadCasesReaction3D> BuildLoadCaseReactions(MezzanineFloorsData mezzanineFloorsData, IList<ProfileChars> profilCandidatesFire, int? modelNodeId = null)
        {
            IList<LoadCasesReaction3D> reaction3Ds = new List<LoadCasesReaction3D>();

            // Self weigh
            LoadCasesReaction3D autoCreatedReactions = new LoadCasesReaction3D();
            // This entry gets zero end reactions from a weight of 0. Self weight is held instead
            // per fire candidate in NodeSWReaction3D, keyed by cross-section name.
            autoCreatedReactions.NodeReaction3D = CalculateUniformReactions(mezzanineFloorsData, TypeOfLoadCase.SW, 0, 1, mezzanineFloorsData.FloorBeamLength);
            autoCreatedReactions.TypeOfLoadCase = TypeOfLoadCase.SW;
            if (profilCandidatesFire != null)
            {
                foreach (var profileChars in profilCandidatesFire)
                {
                    var crossSectionReactions3D = new Reaction3DCrossSection { CrossSectionName = profileChars.Name, ModelId = 1 };
                    var self = InputParamsFactory.GetSelfWeight(profileChars);
                    // Each candidate's self weight is spread uniformly over FloorBeamLength,
                    // giving half of weight times length at each end.
                    crossSectionReactions3D.NodeReaction3D = CalculateUniformReactions(mezzanineFloorsData, TypeOfLoadCase.SW, self, 1, mezzanineFloorsData.FloorBeamLength);
                    autoCreatedReactions.NodeSWReaction3D.Add(crossSectionReactions3D);
                }
            }

            reaction3Ds.Add(autoCreatedReactions);

            var loads = MezzanineFloorsData.CalculateSelfWeightAndPermanentLoad(mezzanineFloorsData, false);
            double permanentForceWithoutSelfweight = 0;
            // User defined load forces, each DistanceToPrevious after the one before
            double position = 0;
            // Point loads are placed by summing DistanceToPrevious. TakeWhile keeps the Value
            // loads while their running total in permanentForceWithoutSelfweight stays
            // non-negative, and stops at the first one that drives it below zero. Example: values
            // 5, -2, -4 sum to 5, 3, -1, so only the first two are kept. A null or disabled
            // LoadForces gives null.
            var userPointForces = mezzanineFloorsData.LoadForces != null && mezzanineFloorsData.LoadForcesEnabled ? mezzanineFloorsData.LoadForces.Select(x => (x.Value, position += x.DistanceToPrevious, TypeOfUILoadCase: x.TypeOfLoadCase01)).TakeWhile(x => (permanentForceWithoutSelfweight += x.Item1) >= 0).ToList() : null;
            // The lambdas capture this total and position, so both are zeroed before the Value2
            // pass, which only enumerates inside AddRange.
            permanentForceWithoutSelfweight = 0;
            if (userPointForces != null)
            {
                position = 0;
                // Value2 loads are taken only while their running total is negative: if the first
                // Value2 is zero or positive, none are added. They carry TypeOfLoadCase02 rather
                // than TypeOfLoadCase01.
                var negativePointForces = mezzanineFloorsData.LoadForces.Select(x => (x.Value2, position += x.DistanceToPrevious, TypeOfUILoadCase: x.TypeOfLoadCase02)).TakeWhile(x => (permanentForceWithoutSelfweight += x.Item1) < 0);
                userPointForces.AddRange(negativePointForces);
            }
            var userPointForceGroup = userPointForces != null && mezzanineFloorsData.LoadForcesEnabled ? userPointForces.GroupBy(x => x.TypeOfUILoadCase) : null;
            permanentForceWithoutSelfweight = 0;
            // User defined distributed forces: each starts Dx1 after the end of the one before and
            // runs for Dx2, so start and end are running positions, restarted for each pass.
            position = 0;
            // Each tuple is (intensity, start, end, DLr), and the running total is intensity times
            // (end - start). Example: Dx1 1, Dx2 2, then Dx1 0.5, Dx2 1 give spans 1 to 3 and 3.5
            // to 4.5.
            var userDistributedForces = mezzanineFloorsData.DistributedForces != null && mezzanineFloorsData.LoadForcesEnabled ? mezzanineFloorsData.DistributedForces.Select(x => (x.ValuePermanent, position += x.Dx1, position += x.Dx2, TypeOfUILoadCase: TypeOfUILoadCase.DLr)).TakeWhile(x => (permanentForceWithoutSelfweight += x.Item1 * (x.Item3 - x.Item2)) >= 0).ToList() : null; ;
            permanentForceWithoutSelfweight = 0;
            if (userDistributedForces != null)
            {
                position = 0;
                // Supplementary intensities are kept while their running total is negative and are
                // tagged AL.
                var negativeDistributedForces = mezzanineFloorsData.DistributedForces.Select(x => (x.ValueSupplementary, position += x.Dx1, position += x.Dx2, TypeOfUILoadCase: TypeOfUILoadCase.AL)).TakeWhile(x => (permanentForceWithoutSelfweight += x.Item1 * (x.Item3 - x.Item2)) < 0);
                userDistributedForces.AddRange(negativeDistributedForces);
                permanentForceWithoutSelfweight = 0;
                position = 0;
                // Imposed intensities are kept while their running total is positive and are
                // tagged IL. A zero first imposed value therefore adds nothing.
                var variableDistributedForces = mezzanineFloorsData.DistributedForces.Select(x => (x.ValueImposed, position += x.Dx1, position += x.Dx2, TypeOfUILoadCase: TypeOfUILoadCase.IL)).TakeWhile(x => (permanentForceWithoutSelfweight += x.Item1 * (x.Item3 - x.Item2)) > 0);
                userDistributedForces.AddRange(variableDistributedForces);
            }
            var userDistributedForceGroup = userDistributedForces != null ? userDistributedForces?.GroupBy(x => x.TypeOfUILoadCase) : null;

            foreach (var keyValue in loads)
            {
                var loadCasesReactions3D = new LoadCasesReaction3D();
                // The area load times FloorBeamCentres is the line load. Example: 2 per area,
                // centres 1.5 and length 4 give a line load of 3 and reactions of 6 at each end.
                var result3D = CalculateUniformReactions(mezzanineFloorsData, keyValue.Key, keyValue.Value * mezzanineFloorsData.FloorBeamCentres, 1, mezzanineFloorsData.FloorBeamLength);

                // User defined distributed forces
                if (userDistributedForceGroup != null)
                {
                    // UI load cases are mapped to structural ones using the country code and
                    // loading area. Only the first group whose mapping equals this key is added,
                    // and groups matching no area-load key are not used.
                    var force = userDistributedForceGroup.FirstOrDefault(x => x.Key.GetTypeOfLoadCase(false, mezzanineFloorsData.CountryCode, mezzanineFloorsData.LoadingArea) == keyValue.Key);
                    if (force != null)
                    {
                        AddDistributedLoadReactions(result3D, mezzanineFloorsData, force);
                    }
                }

                loadCasesReactions3D.NodeReaction3D = result3D;
                loadCasesReactions3D.TypeOfLoadCase = keyValue.Key;
                reaction3Ds.Add(loadCasesReactions3D);
            }

            // User defined load forces
            if (userPointForceGroup != null)
            {
                foreach (var force in userPointForceGroup)
                {
                    var loadCasesReactions3D = new LoadCasesReaction3D();
                    // The node id 1 matches the uniform reactions, so point-load reactions refer
                    // to the same two end nodes.
                    var result3D = CalculateLoadForceReactions(mezzanineFloorsData, force, 1);
                    loadCasesReactions3D.NodeReaction3D = result3D;
                    loadCasesReactions3D.TypeOfLoadCase = force.Key.GetTypeOfLoadCase(false, mezzanineFloorsData.CountryCode, mezzanineFloorsData.LoadingArea);
                    reaction3Ds.Add(loadCasesReactions3D);
                }
            }


            return reaction3Ds;
        }

        /// <summary>
        /// For a point load P at distance x from the first node on span L, beam statics give a
        /// first-end reaction of -P(L-x)/L. The second end gets -P minus that, so each pair sums to
        /// -P. Example: P 10, L 4, x 1 gives -7.5 and -2.5. The results are summed over the group.
        /// </summary>
        private static List<Reaction3D> CalculateLoadForceReactions(MezzanineFloorsData mezzanineFloorsData, IGrouping<TypeOfUILoadCase, (double, double, TypeOfUILoadCase)> userDistributedForceGroup, int nodeId)
        {
            List<Reaction3D> reactions = new List<Reaction3D>();
            var reaction = new Reaction3D();
            double rz1Sum = 0;
            double rz2Sum = 0;

            foreach (var distributedForceOffsets in userDistributedForceGroup)
            {
                double rz1 = -(distributedForceOffsets.Item1 * (mezzanineFloorsData.FloorBeamLength - distributedForceOffsets.Item2)) / mezzanineFloorsData.FloorBeamLength;
                rz1Sum += rz1;
                rz2Sum += -distributedForceOffsets.Item1 - rz1;
            }

            reaction.NodeId = nodeId;
            reaction.NodeName = nodeId.ToString();
            reaction.Rz = rz1Sum;
            reactions.Add(reaction);
            reaction = new Reaction3D();
            reaction.NodeId = nodeId + 1;
            reaction.NodeName = (nodeId + 1).ToString();
            reactions.Add(reaction);
            reaction.Rz = rz2Sum;
            return reactions;
        }

        /// <summary>
        /// A block of intensity w from b to b+a has its resultant w·a at a/2 + c from the second
        /// node. Moments about that node give the first reaction, and the second is the remainder.
        /// Example: w 2, L 6, span 1 to 3 gives a 2, c 3, rz1 2·2·4/6 ≈ 2.667, rz2 ≈ 1.333.
        /// </summary>
        private static void AddDistributedLoadReactions(List<Reaction3D> reactions3D, MezzanineFloorsData mezzanineFloorsData, IGrouping<TypeOfUILoadCase, (double, double, double, TypeOfUILoadCase)> userDistributedForceGroup)
        {
            double rz1Sum = 0;
            double rz2Sum = 0;
            foreach (var distributedForceOffsets in userDistributedForceGroup)
            {
                double b = distributedForceOffsets.Item2;
                double a = distributedForceOffsets.Item3 - distributedForceOffsets.Item2;
                double c = mezzanineFloorsData.FloorBeamLength - (a + b);
                double rz1 = distributedForceOffsets.Item1 * a * ((a / 2.0) + c) / mezzanineFloorsData.FloorBeamLength;
                rz1Sum += rz1;
                double rz2 = (distributedForceOffsets.Item1 * a - rz1);
                rz2Sum += rz2;
            }

            // The sums are subtracted from the existing end values, so reactions3D needs at least
            // two entries, as CalculateUniformReactions returns.
            reactions3D[0].Rz += -rz1Sum;
            reactions3D[1].Rz += -rz2Sum;
        }

        /// <summary>
        /// Returns reactions at nodeId and nodeId + 1, each half of selfWeight times
        /// softwareDistance. Example: 3 over 5 gives 7.5 at each node.
        /// </summary>
        private static List<Reaction3D> CalculateUniformReactions(MezzanineFloorsData mezzanineFloorsData, TypeOfLoadCase typeOfLoadCase, double selfWeight, int nodeId, double softwareDistance)
        {
            List<Reaction3D> reactions = new List<Reaction3D>();
            var reaction = new Reaction3D();
            var reactionForce = selfWeight * softwareDistance / 2.0;
            reaction.NodeId = nodeId;
            reaction.NodeName = nodeId.ToString();
            reaction.Rz = reactionForce;
            reactions.Add(reaction);
            reaction = new Reaction3D();
            reaction.NodeId = nodeId + 1;
            reaction.NodeName = (nodeId + 1).ToString();
            reactions.Add(reaction);
            reaction.Rz = reactionForce;
            return reactions;
        }
        /// <summary>
        /// Input parameters are built from the critical combination reactions. The ambient run's
        /// ProfileResult then feeds the fire resistance calculation, and a second run uses the fire
        /// calculation as its checker. Results reach floorBeamResult only through
        /// ApplyFireResistance.
        /// </summary>
        private static void CheckFloorBeam(
            MezzanineFloorsData mezzanineFloorsData,
            string floorBeamName,
            bool isSandwich,
            ProfilesM profilesM,
            ProfileCheckCalculator3 profileCheckCalculator,
            MezzanineFloorCalculator mezzanineFloorCalculator,
            KeyValuePair<string, ProfileChars> profile,
            FloorBeamResult floorBeamResult,
            double maxConnectedMax,
            ProfileCheckCalculator3.ShearCheckParameters shearCheckParameters, int roundDegits,
            IList<CombinationCritical> nodeReactions3D)
        {
            var inputParams = GetInputParams(mezzanineFloorsData, nodeReactions3D);

            if (mezzanineFloorsData.SelectedModule == MezzanineFloorModule.SelfLocked)
            {
                inputParams.AddMarginForCutoff(0);
            }

            // změna podepření u stěnových panel s možností posunu horního pásu. Pokud je konce posunutí, tak místo distance
            // bude se zadávat vzdalenost 14 cm od okraje.

            double distance = mezzanineFloorsData.FloorBeamLength;
            // Only the non-sandwich case shortens distance, while softwareDistance keeps the
            // entered length. Both values go unchanged to the ambient and the fire run.
            double softwareDistance = mezzanineFloorsData.FloorBeamLength; // vždy uživatelská délka
            if (!isSandwich)
            {
                distance = mezzanineFloorsData.FloorBeamLength - 0.14; // Reálná délka je 14 cm kratší, ale pro IFC je indikován jako panel na jz.
                                                                       // Nicméně se nemění na 99% výpočet
            }

            // One object, built from the profile set's Fy and E, both computes the resistances and
            // serves as the checker of the second run.
            var fireCalculation = new ProfileFireCalculation(new SteelTemperatureCalculator(), profilesM.Fy, profilesM.E);
            var floorBeam = mezzanineFloorCalculator.CalculateFloorBeam(mezzanineFloorsData, profileCheckCalculator, floorBeamName, isSandwich, inputParams, softwareDistance, distance, maxConnectedMax, shearCheckParameters, profile, roundDegits);

            // Only the ambient ProfileResult is passed, as a one-element array.
            var fireResistanceTypeOfProfile = fireCalculation.CalculateAllResistances(
                profile.Value,
                new ProfileResult[]
                {
                    floorBeam.ProfileResult
                },
                mezzanineFloorsData.FireResistanceData,
                false,
                false);
            // The arguments match the first run except for the checker, so the two results differ
            // only through fireCalculation.
            var fireResistanceFloorBeam = mezzanineFloorCalculator.CalculateFloorBeam(mezzanineFloorsData, fireCalculation, floorBeamName, isSandwich, inputParams, softwareDistance, distance, maxConnectedMax, shearCheckParameters, profile, roundDegits);

            ApplyFireResistance(mezzanineFloorsData, floorBeamResult, floorBeam.ProfileResult, fireResistanceTypeOfProfile, fireResistanceFloorBeam);
        }

        /// <summary>
        /// Writes into floorBeamResult.ProfileResult, which must be non-null. An empty
        /// fireResistance array leaves floorBeamResult unchanged.
        /// </summary>
        private static void ApplyFireResistance(MezzanineFloorsData mezzanineFloorsData, FloorBeamResult floorBeamResult, ProfileResult profileResult, FireResistance[] fireResistance, FloorBeamResult fireResistanceFloorBeam)
        {
            // The i < 1 bound limits this to at most one pass, so only fireResistance[0] is
            // applied.
            for (int i = 0; i < fireResistance.Count() && i < 1; i++)
            {
                floorBeamResult.ProfileResult.FireResistance = fireResistance[i];
                floorBeamResult.FemFireResistance = fireResistanceFloorBeam.Fem;
                // Under the critical-temperature method the ambient profile result is kept, and only the C4 values are
                // taken from the fire run. For non-sandwich stabilisation, C4D is set to zero. Any
                // other method uses the full fire-run result.
                if (mezzanineFloorsData.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    floorBeamResult.ProfileResult.FireResistance.ProfileResult = profileResult;
                    // The sandwich test uses BeamStabRest from the floor data, not the isSandwich
                    // flag given to CheckFloorBeam.
                    if (mezzanineFloorsData.BeamStabRest.IsSandwichPanel())
                    {
                        floorBeamResult.ProfileResult.FireResistance.ProfileResult.C4D = fireResistanceFloorBeam.ProfileResult.C4D;
                        floorBeamResult.ProfileResult.FireResistance.ProfileResult.C4U = fireResistanceFloorBeam.ProfileResult.C4U;
                    }
                    else
                    {
                        floorBeamResult.ProfileResult.FireResistance.ProfileResult.C4D = 0;
                        floorBeamResult.ProfileResult.FireResistance.ProfileResult.C4U = fireResistanceFloorBeam.ProfileResult.C4U;
                    }
                }
                else
                {
                    // This replaces the ProfileResult inside the FireResistance object just taken
                    // from fireResistance[0].
                    floorBeamResult.ProfileResult.FireResistance.ProfileResult = fireResistanceFloorBeam.ProfileResult;
                }
            }
        }

    }
}
