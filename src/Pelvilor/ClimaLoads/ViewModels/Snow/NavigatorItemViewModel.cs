/*
 * Holds plain data for one snow navigator entry; setters only store the value and raise no change
 * notification.
 */
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel;
using System.Windows;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class NavigatorItemViewModel
    {
        #region Properties

        /// <summary>
        /// Typed as object, so any content can be assigned.
        /// </summary>
        public object Page { get; set; }

        private bool _isEnabled;
        public bool IsEnabled { get => _isEnabled; set { _isEnabled = value; } }

        public object Header { get; set; }


        private int _id;
        public int Id
        {
            get => _id;
            set { _id = value; }
        }


        /// <summary>
        /// Always Visible, since no field or setter can change it.
        /// </summary>
        public Visibility IsVisible => Visibility.Visible;
        private SnowTypeLoading _snowTypeLoading;
        public SnowTypeLoading SnowTypeLoading
        {
            get => _snowTypeLoading;
            set { _snowTypeLoading = value; }
        }

        #endregion Properties

    }
}
