using System.ComponentModel;
using Pelvilor.DataModel.MezzanineFloors;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    /// <summary>The calculation settings of a mezzanine floor, edited on a copy of its data.</summary>
    public class MezzanineOptionsViewModel : INotifyPropertyChanged
    {
        public MezzanineOptionsViewModel(MezzanineFloorsData data)
        {
            Data = data;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public MezzanineFloorsData Data { get; }

        public void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
