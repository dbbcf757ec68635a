using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.Common.FireResistance;
using Pelvilor.DataModel.Profiles;
using PurlinChecks;

namespace Pelvilor.CalcController.MezzanineFloors
{
    /// <summary>
    /// Calculation of mezzanine floors.
    /// </summary>
    public partial class Controller : CalculationController
    {
        /// <summary>
        /// Design input of a floor beam: the area loads over the beam centres, the beam's deflection
        /// limits and the normal force.
        /// </summary>
        public static InputParams GetInputParams(MezzanineFloorsData data, IList<CombinationCritical> combinations)
        {
            return InputParamsFactory.GetInputParams(MezzanineFloorsData.CalculateSelfWeightAndPermanentLoad(data, false), data.FloorBeamCentres, combinations,
                data.BeamDeflectionLimit, data.BeamDeflectionLimit2, data.NormalForce, 0f, false, null);
        }

        /// <summary>Design input in fire: no deflection limits, the fire axial force of the data.</summary>
        public static InputParams GetInputParamsFR(MezzanineFloorsData data, IList<CombinationCritical> combinations)
        {
            return InputParamsFactory.GetInputParamsFR(MezzanineFloorsData.CalculateSelfWeightAndPermanentLoad(data, false), data.FloorBeamCentres, combinations,
                0, 0, FireResistanceHelper.GetNedFR(data.FireResistanceData), 0f, false, null);
        }

        /// <summary>
        /// The floor structure: the floor beams of each beam group of side A (and of side B when beams
        /// lie on both sides of the girder) checked over all candidate profiles, the group's profile
        /// (or else the lightest one that passes) selected, and the beams' end reactions that load
        /// the girder.
        /// </summary>
        private FloorStructureResults Calculate_Beams_Module(MezzanineFloorsData data, ProfileCheckCalculator3 matFy, IList<CombinationCritical> criticalCombinations)
        {
            var results = new FloorStructureResults { BeamsReactions = new List<LoadForceWrapper>(), PurlinStability = data.BeamStabRest };
            results.BeamsA = CalculateSide(data, matFy, criticalCombinations, Constants.TOP_FLANGE, data.BeamsA, data.BeamsGroupsA, data.FloorBeamLengthA,
                data.BeamAStabRest, data.BeamADeflectionLimit, data.LateralBucklingLengthA, results.BeamsReactions);
            results.BeamsB = data.FloorStructureType == FloorStructureTypeEnum.BothSides
                ? CalculateSide(data, matFy, criticalCombinations, Constants.BOTTOM_FLANGE, data.BeamsB, data.BeamsGroupsB, data.FloorBeamLengthB,
                    data.BeamBStabRest, data.BeamBDeflectionLimit, data.LateralBucklingLengthB, results.BeamsReactions)
                : new List<FloorBeamResults>();
            var first = results.BeamsA.FirstOrDefault(r => r.SelectedResultIndex >= 0);
            results.RefProfileHeight = first == null ? 0 : first.ProfileResults[first.SelectedResultIndex].ProfileResult.ProfileHeight;
            return results;
        }

        private IList<FloorBeamResults> CalculateSide(MezzanineFloorsData data, ProfileCheckCalculator3 matFy, IList<CombinationCritical> criticalCombinations, string side,
            List<Beam> beams, List<BeamsGroup> groups, double beamLength, StabilityRestriction stabilityRestriction, double deflectionLimit, double lateralLength,
            List<LoadForceWrapper> reactions)
        {
            var sideResults = new List<FloorBeamResults>();
            for (int g = 0; g < groups.Count; g++)
            {
                var groupData = data.ShallowCopy();
                groupData.FloorBeamLength = beamLength;
                groupData.FloorBeamCentres = groups[g].LoadWidth;
                groupData.ProfileBeamName = groups[g].ProfileName;
                groupData.BeamStabRest = stabilityRestriction;
                groupData.BeamDeflectionLimit = deflectionLimit;
                var groupResults = CalculateFloorBeams(groupData, matFy, side + (g + 1), lateralLength, criticalCombinations);
                var profileResults = groupResults.ProfileResults.Select(r => r.ProfileResult).ToList();
                groupResults.SelectedResultIndex = profileResults.FindIndex(r => r.Profile == groups[g].ProfileName);
                if (groupResults.SelectedResultIndex < 0)
                {
                    var lightest = profileResults.Where(r => r.Status).OrderBy(r => r.UnitWeight).FirstOrDefault();
                    groupResults.SelectedResultIndex = profileResults.IndexOf(lightest);
                }

                groupResults.BeamsInGroup = beams.Count(b => b.BeamGroupId == g);
                sideResults.Add(groupResults);
            }

            // Each beam passes half of its area loads to the girder at its place on the girder.
            double position = 0;
            foreach (var beam in beams)
            {
                position += beam.DistanceToPrevious;
                double share = groups[beam.BeamGroupId].LoadWidth * beamLength / 2.0;
                reactions.Add(new LoadForceWrapper { Type = LoadType.Dead, TypeOfLoadCase = TypeOfLoadCase.DLr, SValue = data.DeadLoad * share, SDistance = position });
                reactions.Add(new LoadForceWrapper { Type = LoadType.Supplementary, TypeOfLoadCase = TypeOfLoadCase.AL, SValue = data.SuplementaryLoad * share, SDistance = position });
                reactions.Add(new LoadForceWrapper { Type = LoadType.Imposed, TypeOfLoadCase = TypeOfUILoadCase.IL.GetTypeOfLoadCase(false, data.CountryCode, data.LoadingArea), SValue = data.LiveLoad * share, SDistance = position });
            }

            return sideResults;
        }

        /// <summary>
        /// Adds the self weight of each floor beam of one side, in the profile selected for its group,
        /// at the beam's place on the girder: half the beam's weight. These self-weight loads also
        /// mark where the beams restrain the girder.
        /// </summary>
        private static void CalculateDistortionLoadFromBeam(List<Beam> beams, IList<FloorBeamResults> groupResults, ProfileChars[] profiles, double beamLength, List<LoadForceWrapper> forceWrappers)
        {
            double position = 0;
            foreach (var beam in beams)
            {
                position += beam.DistanceToPrevious;
                var group = groupResults[beam.BeamGroupId];
                var profileName = group.ProfileResults[group.SelectedResultIndex].Profile;
                var profile = profiles.First(p => p.Name == profileName);
                forceWrappers.Add(new LoadForceWrapper { Type = LoadType.SelfWeight, TypeOfLoadCase = TypeOfLoadCase.SW, SValue = InputParamsFactory.GetSelfWeight(profile) * beamLength / 2.0, SDistance = position });
            }
        }

        /// <summary>The loads of the floor beams that lie on the girder.</summary>
        private static IEnumerable<LoadForceWrapper> PrepareLoadForces(List<LoadForceWrapper> loadForces, MezzanineFloorsData data)
        {
            return loadForces.Where(load => load.SDistance >= 0 && load.SDistance <= data.GirderLength);
        }

        /// <summary>The loads of a joint's cases, one per force on a member, under the member's name.</summary>
        private static IList<ConnectionLoad> ConvertLoadEffect_Export(List<SyneLin.Connections.Data.CalcCaseData> cases, Dictionary<int, string> memberNames)
        {
            return cases.SelectMany(c => c.ForcesOnSegments.Select(f => new ConnectionLoad { Name = c.Name, MemberName = memberNames[f.BeamSegmentId], Nx = f.N, Vy = f.Qy, Vz = f.Qz, Mx = f.Mx, My = f.My, Mz = f.Mz })).ToList();
        }
    }
}
