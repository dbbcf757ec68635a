/*
 * Keeps the options for a time-axis view of a reinforced section and reports each change to
 * listeners. Every property setter stores the new value and raises NotifyPropertyChanged with the
 * property's name, but only when the value differs from the stored one, so assigning the current
 * value is silent. InitDefaults writes the backing fields directly. Resetting an existing instance
 * through it therefore raises no change notifications, and listeners are not told.
 */
using CI.DataModel;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public class TimeAxisSetupPresenter : PersistentBase
    {
        private bool name;
        private bool time;
        private bool phase;
        private bool prestressing;
        private TimeAxisCssModelType cssType;
        private double cssScale;
        private TimeAxisPointType timeAxisPointType;

        public TimeAxisSetupPresenter()
        {
            InitDefaults();
        }

        public bool Name
        {
            get { return name; }
            set
            {
                // Equal assignments are skipped so listeners get no redundant notifications. The
                // string passed must match the property name for listeners that look the property
                // up by name.
                if (value != name)
                {
                    name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public bool Time
        {
            get { return time; }
            set
            {
                if (value != time)
                {
                    time = value;
                    NotifyPropertyChanged("Time");
                }
            }
        }

        public bool Phase
        {
            get { return phase; }
            set
            {
                if (value != phase)
                {
                    phase = value;
                    NotifyPropertyChanged("Phase");
                }
            }
        }

        public bool Prestressing
        {
            get { return prestressing; }
            set
            {
                if (value != prestressing)
                {
                    prestressing = value;
                    NotifyPropertyChanged("Prestressing");
                }
            }
        }

        public TimeAxisCssModelType CssType
        {
            get { return cssType; }
            set
            {
                if (value != cssType)
                {
                    cssType = value;
                    NotifyPropertyChanged("CssType");
                }
            }
        }

        public double CssScale
        {
            get { return cssScale; }
            set
            {
                // Exact double comparison: any difference, however small, counts as a change and
                // notifies.
                if (value != cssScale)
                {
                    cssScale = value;
                    NotifyPropertyChanged("CssScale");
                }
            }
        }

        public TimeAxisPointType TimeAxisPointType
        {
            get { return timeAxisPointType; }
            set
            {
                if (value != timeAxisPointType)
                {
                    timeAxisPointType = value;
                    NotifyPropertyChanged("TimeAxisPointType");
                }
            }
        }

        /// <summary>
        /// Defaults: Time true and the other three flags false, CssType Current, CssScale 1 and
        /// TimeAxisPointType All.
        /// </summary>
        public void InitDefaults()
        {
            name = false;
            time = true;
            phase = false;
            prestressing = false;
            cssType = TimeAxisCssModelType.Current;
            cssScale = 1;
            timeAxisPointType = TimeAxisPointType.All;
        }
    }
}
