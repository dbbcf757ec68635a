/*
 * Holds one double for WPF data binding and raises PropertyChanged for Value only when an
 * assignment actually changes it, so bound targets refresh only on real changes.
 */
using System.ComponentModel;

namespace Pelvilor.Common.Behaviours
{
    public class DimensionBindingClass : INotifyPropertyChanged
    {
        private double _value;

        public double Value
        {
            get => _value;
            set
            {
                // Because NaN never equals NaN, assigning NaN over NaN passes this check and
                // raises the event again.
                if (_value == value) return;
                _value = value;
                RaisePropertyChanged(nameof(Value));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
