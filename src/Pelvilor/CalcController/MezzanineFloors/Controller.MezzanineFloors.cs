/*
 * Picks the fire-resistance method for a mezzanine girder and lists candidate profile heights.
 * TryApplyFireResistance splits the girder at its self-weight load positions and walks the
 * segments in order. It stops at the first segment whose largest moment the fire calculation flags
 * as critical for local buckling, and writes the chosen method into the floor data.
 * GetRequiredHeights builds a sorted list of heights from two profile catalogs, starting at a
 * reference height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources;
using CI;
using CI.Geometry2D;
using PurlinChecks;

namespace Pelvilor.CalcController.MezzanineFloors
{
	public partial class Controller : CalculationController
    {
        private static bool TryApplyFireResistance(MezzanineFloorsData mezzanineFloorsData, IList<LoadForceWrapper> loadForces, ProfileChars beamProfile, InputParams inputParams, ProfileFireCalculation fireCalculation)
        {
            // Only self-weight loads mark segment boundaries; sorting by position lets the walk
            // move along the girder from its start.
            var loads = loadForces
                .Where(loadForce => loadForce.Type == LoadType.SelfWeight)
                .OrderBy(loadForce => loadForce.SDistance).ToList();

            // Adds one more self-weight entry, built from the girder length, as the last boundary
            // so the walk can close its final segment.
            loads.Add(new LoadForceWrapper(LoadType.SelfWeight, mezzanineFloorsData.LoadingArea, mezzanineFloorsData.GirderLength, 0, 0));

            var startPosition = 0.0;
            var beamCharsM = mezzanineFloorsData.ProfileBeamName.GetProfileChars(mezzanineFloorsData.CountryCode);
            // Groups every load, not only self-weight, by position, and passes the groups to the
            // load-series builder.
            var groundMomentGroups = loadForces.GroupBy(loadForce => loadForce.SDistance).ToArray();
            var loadFactor = InputParamsFactory.GetUnitWeight(beamProfile);
            // A doubled girder carries twice the unit weight, e.g. 0.2 becomes 0.4, before the SW
            // load-case coefficient is applied.
            if (mezzanineFloorsData.GirderType == GirderTypeEnum.Doubled)
                loadFactor *= 2;
            var fireForceCoef = loadFactor * inputParams.LoadCase.FirstOrDefault(loadCase => loadCase.TypeOfLoadCase == TypeOfLoadCase.SW).Coeff;

            List<(double X, double Place)> ultimateMomentLoads, normalMomentLoads;
            List<SectionForces> forceses;
            MezzanineFloorCalculator.BuildGirderLoadSeries(mezzanineFloorsData, inputParams, fireForceCoef, groundMomentGroups,
                out ultimateMomentLoads, out normalMomentLoads, out forceses);

            // Depends only on the profile and the floor data, so it is computed once outside the
            // loop.
            var stiffnessFactor = MezzanineFloorCalculator.GetFloorStiffnessFactor(beamProfile, mezzanineFloorsData);
            foreach (var loadForce in loads)
            {
                var endPosition = loadForce.SDistance;
                // Takes the moment with the largest absolute value among sections inside the
                // segment, keeping its sign; a segment with no sections yields the zero moment.
                var moment = forceses.Where(force => force.SectionId >= startPosition && force.SectionId <= endPosition).DefaultIfEmpty(SectionForces.Zero).MaxByCustom(force => Math.Abs(force.M)).M;
                var checkParameters = MezzanineFloorCalculator.CreateGirderCheckParameters(mezzanineFloorsData,
                    mezzanineFloorsData.GirderType == GirderTypeEnum.Doubled,
                    mezzanineFloorsData.DistorsionGirder,
                    beamProfile[ProfileChar.Iy],
                    stiffnessFactor,
                    mezzanineFloorsData.NumberOfStruts,
                    mezzanineFloorsData.CanChangeLateralBucklingLength,
                    mezzanineFloorsData.CanChangeLateralBucklingLength,
                    1);

                // The first critical segment switches the method to the resistance domain and stops
                // the walk.
                if (fireCalculation.IsLocalBucklingCritical(beamProfile, endPosition - startPosition, moment, checkParameters))
                {
                    mezzanineFloorsData.FireResistanceData.FireResistanceMethod = FireResistanceMethod.ResistanceDomain;
                    return true;
                }

                // Segments share their ends, so a section exactly on a boundary is counted in both
                // neighbours.
                startPosition = endPosition;
            }
            // No segment was critical, so the stored fire-resistance method is left as it was.
            return false;
        }


        /// <summary>
        /// Расчётная высота балки, мм
        /// </summary>
        public static List<double> GetRequiredHeights(CountryCode countryCode, double refHeight)
        {
            // Uses each profile's St value, removes duplicates across both catalogs, then sorts
            // them in ascending order.
            var heights = ProfilesM.GetInstance(countryCode)
                .Concat(ProfilesCp.GetInstance(countryCode))
                .Select(item => item.Value[ProfileChar.St]).Distinct().ToList();
            heights.Sort();

            var index = heights.ToList().IndexOf(refHeight);

            if (Pelvilor.Common.CommandLineArgs.Contains(TextResources.GetText(3718)))
            {
                // With that command-line switch, every height from the reference height upward is
                // returned, without the limit below.
                return heights.Skip(index).ToList();
            }

            var selectedHeights = new List<double>();
            var count = 0;

            // Stops after four heights have been counted; heights 0.15, 0.165 and 0.22 are added
            // but not counted. For example, the sequence 0.14, 0.15, 0.16, 0.165, 0.18, 0.2
            // returns all six.
            for (var i = index; i < heights.Count && count <= 3; i++)
            {
                var height = heights[i];

                if (!height.IsEqual(0.15) && !height.IsEqual(0.165) && !height.IsEqual(0.22))
                    count++;

                selectedHeights.Add(height);
            }

            return selectedHeights;
        }
    }
}
