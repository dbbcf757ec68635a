using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pelvilor.Common.LoadForces;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.MezzanineFloors.LoadForces
{
    /// <summary>
    /// The floor beam's point and distributed forces as the load dialog edits them: the point
    /// forces' records gathered by their index into one row each, the load cases offered, the
    /// beam's length.
    /// </summary>
    public class LoadForcesViewModel : LoadForcesViewModelBase
    {
        public LoadForcesViewModel(IEnumerable<LoadForce> loadForces, IEnumerable<DistributedForce> distributedForces, IList<TypeOfUILoadCase> loadCaseTypes, double length, bool talvedex)
        {
            LoadCaseTypes = loadCaseTypes;
            Length = length;
            Talvedex = talvedex;
            LoadForces = new ObservableCollection<LoadForceViewModel>((loadForces ?? Enumerable.Empty<LoadForce>()).GroupBy(f => f.Index).Select(Row));
            DistributedForces = new ObservableCollection<DistributedForcesViewModel>((distributedForces ?? Enumerable.Empty<DistributedForce>()).Select((f, i) => new DistributedForcesViewModel(i, f)));
        }

        public IList<TypeOfUILoadCase> LoadCaseTypes { get; }

        public double Length { get; }

        public bool Talvedex { get; }

        public ObservableCollection<LoadForceViewModel> LoadForces { get; }

        public ObservableCollection<DistributedForcesViewModel> DistributedForces { get; }

        /// <summary>On opening, the forces are checked.</summary>
        public void OnOpen(object parameter)
        {
            Validate();
        }

        private static LoadForceViewModel Row(IGrouping<int, LoadForce> records)
        {
            var row = new LoadForceViewModel { Index = records.Key, DistanceToPrevious = records.First().DistanceToPrevious, BayIndex = records.First().BayIndex, LocalEffect = records.First().LocalEffect };
            foreach (var record in records)
            {
                switch (record.TypeOfLoadCase01)
                {
                    case TypeOfUILoadCase.PDL: row.ValuePDL = record.Value; break;
                    case TypeOfUILoadCase.PAL: row.ValuePAL = record.Value; break;
                }

                switch (record.TypeOfLoadCase02)
                {
                    case TypeOfUILoadCase.PIL: row.ValuePIL = record.Value2; break;
                    case TypeOfUILoadCase.PSN: row.ValuePSN = record.Value2; break;
                    case TypeOfUILoadCase.PWP: row.ValuePWP = record.Value2; break;
                    case TypeOfUILoadCase.PWU: row.ValuePWU = record.Value2; break;
                    case TypeOfUILoadCase.PLL: row.ValuePLL = record.Value2; break;
                }
            }

            return row;
        }
    }
}
