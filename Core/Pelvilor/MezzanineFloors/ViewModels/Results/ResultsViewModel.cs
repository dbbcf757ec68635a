using System.Collections.Generic;
using System.Windows.Input;
using MyToolkit.Mvvm;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Prism.Commands;
using Prism.Events;

namespace Pelvilor.MezzanineFloors.ViewModels.Results
{
    /// <summary>
    /// Base of the mezzanine floor results view models: the country and stability the results
    /// were computed for, the profile types found in them, the event aggregator that carries
    /// ResultsChanged to the module, and the commands that step through the profile results.
    /// </summary>
    public abstract class ResultsViewModel : ViewModelBase
    {
        /// <summary>
        /// Down is negative and Up positive; CanScroll and Scroll get this sign as the direction.
        /// </summary>
        private const int Down = -1;
        private const int Up = 1;
        private IEventAggregator eventAggregator;
        private IEnumerable<ProfileType> profileTypes;

        protected ResultsViewModel()
        {
            KeyScrollCommand = new DelegateCommand<int?>(OnKeyScroll);
            ScrollUpCommand = new DelegateCommand(() => Scroll(Up), () => CanScroll(Up));
            ScrollDownCommand = new DelegateCommand(() => Scroll(Down), () => CanScroll(Down));
        }

        public CountryCode CountryCode { get; set; }

        public StabilityRestriction PurlinStability { get; set; }

        /// <summary>
        /// Setting it lets the view model publish or rebuild through OnEventAggregatorChanged.
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get => eventAggregator;
            set
            {
                eventAggregator = value;
                OnEventAggregatorChanged();
            }
        }

        public IEnumerable<ProfileType> ProfileTypes
        {
            get => profileTypes;
            set => Set(ref profileTypes, value);
        }

        public ICommand KeyScrollCommand { get; }

        public ICommand ScrollUpCommand { get; }

        public ICommand ScrollDownCommand { get; }

        protected abstract bool CanScroll(int direction);

        /// <summary>
        /// Steps the selected profile result; the structure, whose children scroll, does nothing.
        /// </summary>
        protected virtual void Scroll(int direction)
        {
        }

        protected virtual void OnEventAggregatorChanged()
        {
        }

        /// <summary>
        /// Key gestures pass their direction; a null one does nothing.
        /// </summary>
        private void OnKeyScroll(int? direction)
        {
            if (direction.HasValue && CanScroll(direction.Value))
            {
                Scroll(direction.Value);
            }
        }
    }
}
