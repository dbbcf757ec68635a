using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.DataModel.MezzanineFloors
{
    /// <summary>
    /// The floor beams of one side of the girder (A on its top flange, B on its bottom flange), each
    /// placed by its distance to the previous one, with the beam groups and the load widths of the
    /// first and the last beam. Lengths in m.
    /// </summary>
    public class BeamCollection
    {
        private double girderLength;

        public BeamCollection(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public List<Beam> Beams { get; private set; } = new List<Beam>();

        public List<BeamsGroup> BeamsGroups { get; private set; } = new List<BeamsGroup>();

        public double LoadWidthOfFirstBeam { get; set; }

        public double LoadWidthOfLastBeam { get; set; }

        public int Count => Beams.Count;

        public void SetGirderLength(double length) => girderLength = length;

        public void SetFirstBeamLoadWidth(double width) => LoadWidthOfFirstBeam = width;

        public void SetLastBeamLoadWidth(double width) => LoadWidthOfLastBeam = width;

        public void SetExistingBeams(List<Beam> beams) => Beams = beams;

        public void SetExistingBeamsGroups(List<BeamsGroup> groups) => BeamsGroups = groups;

        /// <summary>
        /// Distance of beam <paramref name="index"/> from the girder start: the sum of the distances
        /// of the beams up to it.
        /// </summary>
        public double DistanceFromGirderStart(int index) => Beams.Take(index + 1).Sum(b => b.DistanceToPrevious);

        /// <summary>Distance of beam <paramref name="index"/> to the girder end.</summary>
        public double DistanceToBeamCollectionEnd(int index) => girderLength - DistanceFromGirderStart(index);

        /// <summary>
        /// The load width that beam <paramref name="index"/> carries on its right side: half the gap
        /// to the next beam, or the last beam's load width for the last one.
        /// </summary>
        public double TransferLoadToTheRight(int index)
        {
            return index + 1 < Beams.Count ? Beams[index + 1].DistanceToPrevious / 2.0 : LoadWidthOfLastBeam;
        }
    }
}
