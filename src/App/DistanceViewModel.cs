/*
 * Holds the settings for a distance recalculation: a choice between two modes and a minimum and
 * maximum distance. Every setter raises PropertyChanged so bound controls refresh. The ComboItem
 * setter also announces Text2 and ToolTip2, because those two read-only properties are computed
 * from the selected mode.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

using Pelvilor.Common;
using Pelvilor.ClimaLoads.Services;

using Pelvilor.Resources.Properties;


namespace App
{
    class DistanceViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string propertyName)
        {
            // The event is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private IEnumerable<ListItemData> comboItems;
        public DistanceViewModel()
        {
            // The list is fixed here, and each entry pairs a mode value with its localized label
            // for the combo box.
            comboItems = new List<ListItemData>()
              {
                new ListItemData(TypeDistancesRecalculation.UnderDrift, Resources.UnderDrifts),
                new ListItemData(TypeDistancesRecalculation.OutOfDrift, Resources.OutOfDrifts),
              };
        }

        public IEnumerable<ListItemData> ComboItems => comboItems;
        private TypeDistancesRecalculation comboItem;
        public TypeDistancesRecalculation ComboItem
        {
            get { return comboItem; }
            set
            {
                // Returning on an equal value suppresses redundant notifications.
                if (comboItem == value)
                    return;
                comboItem = value;

                this.OnPropertyChanged("ComboItem");
                // Text2 and ToolTip2 have no setters, so without these calls bound labels and
                // tooltips would keep showing the text for the previous mode.
                OnPropertyChanged("Text2");
                OnPropertyChanged("ToolTip2");
            }
        }

        public string Text2
        {
            get
            {
                switch (comboItem)
                {
                    case TypeDistancesRecalculation.UnderDrift:
                        return Resources.SD_Dist;
                    case TypeDistancesRecalculation.OutOfDrift:
                        return Resources.SD_DistMax;
                }
                // Any mode other than the two listed yields an empty label.
                return "";
            }
        }

        public string ToolTip2
        {
            get
            {
                switch (comboItem)
                {
                    case TypeDistancesRecalculation.UnderDrift:
                        return Resources.VzdálenostMeziVaznicemi2a3;
                    case TypeDistancesRecalculation.OutOfDrift:
                        return Resources.SD_DistMaxTT2;
                }

                return "";
            }
        }

        private double dmin;
        public double Dmin
        {
            get { return dmin; }
            set
            {
                // The comparison is exact on doubles, so assigning NaN always passes this check
                // and raises the notification, because NaN never equals itself.
                if (dmin == value)
                    return;
                dmin = value;

                this.OnPropertyChanged("Dmin");
            }
        }
        private double dmax;
        public double Dmax
        {
            get { return dmax; }
            set
            {
                if (dmax == value)
                    return;
                dmax = value;

                this.OnPropertyChanged("Dmax");
            }
        }
    }
}
