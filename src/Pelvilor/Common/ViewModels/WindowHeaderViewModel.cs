/*
 * Backs a window header that shows the entry assembly version and a flag raised when a new version
 * is announced. The version is hidden when CommandLineArgs.Contains reports "no-version". A
 * NewVersionAvailableEvent published through the Prism event aggregator sets IsNewVersionAvailable
 * to true on the UI thread, and nothing here sets it back.
 */
using System.Reflection;
using Prism.Events;
using Prism.Mvvm;
using Pelvilor.Common.Events;

namespace Pelvilor.Common.ViewModels
{
    public class WindowHeaderViewModel : BindableBase
    {
        public const int VersionFieldCount = 4;
        private bool _isVersionVisible;

        public bool IsVersionVisible
        {
            get => _isVersionVisible;
            set
            {
                if (_isVersionVisible == value)
                {
                    return;
                }
                _isVersionVisible = value;

                OnPropertyChanged(nameof(IsVersionVisible));
            }
        }

        private bool _isNewVersionAvailable;

        public bool IsNewVersionAvailable
        {
            get => _isNewVersionAvailable;
            set
            {
                if (_isNewVersionAvailable == value)
                    return;

                _isNewVersionAvailable = value;


                OnPropertyChanged(nameof(IsNewVersionAvailable));
            }
        }

        /// <summary>
        /// Read once per process from the entry assembly and formatted as major, minor, build and
        /// revision.
        /// </summary>
        public static string Version { get; set; } = Assembly.GetEntryAssembly().GetName().Version.ToString(VersionFieldCount);

        public WindowHeaderViewModel(IEventAggregator eventAggregator)
        {
            IsVersionVisible = !CommandLineArgs.Contains("no-version");
            eventAggregator.GetEvent<NewVersionAvailableEvent>().Subscribe(OnNewVersionAvailable, ThreadOption.UIThread);
        }

        private void OnNewVersionAvailable(System.Version obj)
        {
            IsNewVersionAvailable = true;
        }

    }
}
