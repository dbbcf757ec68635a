using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Pelvilor.DataModel.MezzanineFloors
{
    /// <summary>
    /// The floor beams of one side of the girder (A on its top flange, B on its bottom flange), each
    /// placed by its distance to the previous one, with the beam groups and the load widths of the
    /// first and the last beam. Lengths in m. As the floor structure's editor uses it: item i is the
    /// distance of beam i to the previous one (item Count the rest to the girder end), kept within
    /// the spacing limits; a beam's group gives its profile, plate and load width.
    /// </summary>
    public class BeamCollection : INotifyPropertyChanged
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

        public void SetGrinderLength(double length) => SetGirderLength(length);

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when a spacing over the largest allowed one is refused.</summary>
        public event EventHandler<MaxDimensionDistanceExcededEventArgs> MaxDimensionDistanceExcededEvent;

        /// <summary>The beams, under the name the editor's change notices carry.</summary>
        public List<Beam> BeamsList => Beams;

        /// <summary>Whether the first (last) beam stands at a wall, which then carries the floor beyond it.</summary>
        public bool WallsFirst { get; set; }

        public bool WallsLast { get; set; }

        public double MinDistBetweenBeams { get; set; }

        public double MaxDistBetweenBeams { get; set; } = double.PositiveInfinity;

        public double MinDistBetweenBeamsAndEdge { get; set; }

        public double MaxDistBetweenBeamsAndEdge { get; set; } = double.PositiveInfinity;

        public double DfltPlateThickness { get; set; }

        public string DfltProfileName { get; set; }

        /// <summary>The distance of the girder's end nut from its end, which no end beam may come nearer than.</summary>
        public double LastNutOffset { get; set; }

        /// <summary>
        /// Item i (below Count) is beam i's distance to the previous beam (to the girder start for the
        /// first), item Count the rest to the girder end. Setting one moves the beams after it, the
        /// rest to the end taking up the change; a value outside the spacing limits is refused.
        /// </summary>
        public double this[int index]
        {
            get => index < Beams.Count ? Beams[index].DistanceToPrevious : girderLength - DistanceFromGirderStart(Beams.Count - 1);
            set
            {
                bool edge = index == 0 || index == Beams.Count;
                double max = edge ? MaxDistBetweenBeamsAndEdge : MaxDistBetweenBeams;
                if (value > max)
                {
                    MaxDimensionDistanceExcededEvent?.Invoke(this, new MaxDimensionDistanceExcededEventArgs(max));
                    return;
                }

                if (value < (edge ? MinDistBetweenBeamsAndEdge : MinDistBetweenBeams) || Beams.Count == 0)
                {
                    return;
                }

                int i = Math.Min(index, Beams.Count - 1);
                var beam = Beams[i];
                beam.DistanceToPrevious += index < Beams.Count ? value - this[index] : this[index] - value;
                Beams[i] = beam;
                OnPropertyChanged(nameof(BeamsList));
            }
        }

        /// <summary>
        /// Places up to <paramref name="count"/> beams, the first at <paramref name="toFirst"/> from
        /// the girder start and the others <paramref name="between"/> apart, as many as leave the
        /// smallest edge distance to the girder end; all in one group of the default profile and
        /// plate. Returns the number placed.
        /// </summary>
        public int Init(int count, double toFirst, double between)
        {
            int fits = 0;
            while (fits < count && toFirst + fits * between <= girderLength - MinDistBetweenBeamsAndEdge)
            {
                fits++;
            }

            Beams = Enumerable.Range(0, fits).Select(i => new Beam { DistanceToPrevious = i == 0 ? toFirst : between }).ToList();
            BeamsGroups = new List<BeamsGroup> { new BeamsGroup { ProfileName = DfltProfileName, PlateThickness = DfltPlateThickness } };
            ComputeBeamsGroups();
            OnPropertyChanged(nameof(BeamsList));
            return fits;
        }

        /// <summary>Removes beam <paramref name="index"/>; the next beam keeps its place.</summary>
        public void RemoveItemAt(int index)
        {
            if (index < 0 || index >= Beams.Count)
            {
                return;
            }

            if (index + 1 < Beams.Count)
            {
                var next = Beams[index + 1];
                next.DistanceToPrevious += Beams[index].DistanceToPrevious;
                Beams[index + 1] = next;
            }

            Beams.RemoveAt(index);
            ComputeBeamsGroups();
            OnPropertyChanged(nameof(BeamsList));
        }

        /// <summary>Sets the largest spacing between beams, unless a spacing already exceeds it.</summary>
        public bool SetMaxDistanceBetweenBeams(double max)
        {
            if (Beams.Skip(1).Any(b => b.DistanceToPrevious > max))
            {
                return false;
            }

            MaxDistBetweenBeams = max;
            return true;
        }

        /// <summary>Whether both end beams stay at least the nut offset from the girder ends.</summary>
        public bool CanSetLastNutOffset(double offset) => Beams.Count == 0 || (this[0] >= offset && this[Beams.Count] >= offset);

        public double GetPlateThickness(int index) => BeamsGroups[Beams[index].BeamGroupId].PlateThickness;

        public string GetProfileName(int index) => BeamsGroups[Beams[index].BeamGroupId].ProfileName;

        /// <summary>The beam's label: the side's name and its group's number.</summary>
        public string GetDescOfBeam(int index) => $"{Name}{Beams[index].BeamGroupId + 1}";

        /// <summary>The plate thickness of every beam.</summary>
        public void SetPlateThickness(double thickness)
        {
            BeamsGroups = BeamsGroups.Select(g => new BeamsGroup { ProfileName = g.ProfileName, LoadWidth = g.LoadWidth, PlateThickness = thickness }).ToList();
            ComputeBeamsGroups();
        }

        /// <summary>The plate thickness of one beam; it may then fall into another group.</summary>
        public void SetPlateThickness(int index, double thickness)
        {
            var group = BeamsGroups[Beams[index].BeamGroupId];
            group.PlateThickness = thickness;
            BeamsGroups.Add(group);
            var beam = Beams[index];
            beam.BeamGroupId = BeamsGroups.Count - 1;
            Beams[index] = beam;
            ComputeBeamsGroups();
        }

        public void SetProfileNameToGroup(int group, string profileName)
        {
            var g = BeamsGroups[group];
            g.ProfileName = profileName;
            BeamsGroups[group] = g;
        }

        public List<Beam> GetBeamList() => Beams;

        public void SetBeamList(List<Beam> beams)
        {
            Beams = beams;
            OnPropertyChanged(nameof(BeamsList));
        }

        public List<BeamsGroup> GetBeamsGroupsList() => BeamsGroups;

        public void SetBeamsGroupsList(List<BeamsGroup> groups) => BeamsGroups = groups;

        /// <summary>
        /// Groups the beams anew: those of the same profile, plate and load width share a group, in
        /// the order of their first beam. A beam's load width is half of each spacing beside it; beyond
        /// an end beam it is the end's load width, or half the distance to a wall standing there.
        /// </summary>
        public void ComputeBeamsGroups()
        {
            var groups = new List<BeamsGroup>();
            for (int i = 0; i < Beams.Count; i++)
            {
                double left = i > 0 ? Beams[i].DistanceToPrevious / 2 : WallsFirst ? this[0] / 2 : LoadWidthOfFirstBeam;
                double right = i + 1 < Beams.Count ? Beams[i + 1].DistanceToPrevious / 2 : WallsLast ? this[Beams.Count] / 2 : LoadWidthOfLastBeam;
                var old = Beams[i].BeamGroupId < BeamsGroups.Count ? BeamsGroups[Beams[i].BeamGroupId] : new BeamsGroup { ProfileName = DfltProfileName, PlateThickness = DfltPlateThickness };
                var group = new BeamsGroup { ProfileName = old.ProfileName, PlateThickness = old.PlateThickness, LoadWidth = Math.Round(left + right, 6) };
                int id = groups.FindIndex(g => g.ProfileName == group.ProfileName && g.PlateThickness == group.PlateThickness && g.LoadWidth == group.LoadWidth);
                if (id < 0)
                {
                    groups.Add(group);
                    id = groups.Count - 1;
                }

                var beam = Beams[i];
                beam.BeamGroupId = id;
                Beams[i] = beam;
            }

            BeamsGroups = groups;
        }

        private void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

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
        /// to the next beam, or for the last one the last beam's load width (half the rest to the
        /// girder end where a wall stands there).
        /// </summary>
        public double TransferLoadToTheRight(int index)
        {
            return index + 1 < Beams.Count ? Beams[index + 1].DistanceToPrevious / 2.0 : WallsLast ? this[Beams.Count] / 2.0 : LoadWidthOfLastBeam;
        }
    }
}
