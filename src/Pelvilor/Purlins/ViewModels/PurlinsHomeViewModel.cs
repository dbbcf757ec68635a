/*
 * View model for the purlins home screen. It exposes a fixed list of modules, each paired with a
 * localized display string, and one command that opens a tab page for a chosen module. Running the
 * command asks the purlins tab page service for the view matching the module, creates a new page
 * for the current country code and passes it to OpenSubmodule. Whether the command is enabled
 * comes from CanExecuteAction, which is asked again whenever a country-code-changed event is
 * published.
 */
using System.Collections.Generic;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.Purlins.Project;
using Pelvilor.Purlins.Services;
using Pelvilor.Resources.Properties;
using PrideZa.Diagnostics;

namespace Pelvilor.Purlins.ViewModels
{
    public class PurlinsHomeViewModel : AbstractHomeViewModel
    {
        private DelegateCommand<Modules?> actionCommand;
        private readonly List<ListItemData> _modules;
        private readonly IApplicationSettings _applicationSettings;
        private readonly IPurlinsTabPageService _purlinsTabPageService;

        public PurlinsHomeViewModel(IApplicationSettings applicationSettings, ITabService tabService ,IPurlinsTabPageService purlinsTabPageService, IEventAggregator eventAggregator)
            : base(tabService, applicationSettings, eventAggregator)
        {
            _applicationSettings = applicationSettings;
            _purlinsTabPageService = purlinsTabPageService;

            // The lambda reads the country code when the command runs, not when it is built. It
            // calls arg.Value, so it relies on CanExecuteAction returning false for null and on
            // bound controls honouring that.
            ActionCommand =
                new DelegateCommand<Modules?>(
                    arg => OpenSubmodule(_purlinsTabPageService.New(_purlinsTabPageService.GetViewByModule(arg.Value), applicationSettings.CountryCode)),
                    CanExecuteAction);

            // The order here is the order the modules are listed on the home screen.
            _modules = new List<ListItemData>
                       {
                           new ListItemData {DisplayValue = Resources.Properties.Resources.DesignSameSpan, Value = Pelvilor.Purlins.Project.Modules.SameSpans},
                           new ListItemData {DisplayValue = Resources.Properties.Resources.DesignVariableSpan, Value = Pelvilor.Purlins.Project.Modules.VariableSpans},
                           new ListItemData {DisplayValue = Resources.Properties.Resources.DesignEavesPurlin, Value = Pelvilor.Purlins.Project.Modules.EavesPurlin},
                           new ListItemData {DisplayValue = Resources.Properties.Resources.Cantilever, Value = Pelvilor.Purlins.Project.Modules.Cantilever},
                           new ListItemData {DisplayValue = Resources.Properties.Resources.WindModule, Value = Pelvilor.Purlins.Project.Modules.WindModule},
                       };

            // The command's enabled state depends on the country, so it is re-evaluated whenever
            // the country code changes.
            SubscriptionToken subscriptionToken = eventAggregator.GetEvent<CountryCodeChangedEvent>().Subscribe(
                    () => ActionCommand.RaiseCanExecuteChanged());
        }
        /// <summary>
        /// Static, so it can be read without an instance; it returns the localized purlins string
        /// on each call.
        /// </summary>
        public static string Header
        {
            get { return Pelvilor.Resources.Properties.Resources.Purlins; }
        }

        public static string ImageUri
        {
            // Pack URI that loads the image from the Resources assembly rather than from this one.
            get { return "pack://application:,,,/Pelvilor.Resources;component/Resources/Images/purlins.png"; }
        }
        /// <summary>
        /// PropertyChanged is raised only when the new command differs from the current one by
        /// Equals, so assigning the same instance notifies nobody.
        /// </summary>
        public DelegateCommand<Modules?> ActionCommand { get => actionCommand; set { if (Equals(actionCommand, value)) return; actionCommand = value; this.OnPropertyChanged(nameof(ActionCommand)); } }

        protected override string Title => Resources.Properties.Resources.Purlins;
        /// <summary>
        /// Returns the same list instance each time, so any change a caller makes to it also
        /// changes the list the home screen shows.
        /// </summary>
        public List<ListItemData> Modules => _modules;

        /// <summary>
        /// Only the wind module depends on the country; any value not listed here is disabled.
        /// </summary>
        private bool CanExecuteAction(Modules? module)
        {
            switch (module)
            {
                case Pelvilor.Purlins.Project.Modules.SameSpans:
                case Pelvilor.Purlins.Project.Modules.VariableSpans:
                case Pelvilor.Purlins.Project.Modules.EavesPurlin:
                case Pelvilor.Purlins.Project.Modules.Cantilever:
                    return true;
                case Pelvilor.Purlins.Project.Modules.WindModule:
                    // Read at evaluation time, so the result follows the current country setting
                    // rather than the one at construction.
                    return _applicationSettings.CountryCode != Pelvilor.DataModel.CountryCode.DK;
                // A null argument matches no case and ends up here, as does any enum value added
                // later that is not listed above.
                default:
                    return false;
            }
        }

        protected override void OnHomeTabPageCreated(ITabPageContext ctx)
        {
            // Every tab page opened from this home screen gets this help topic.
            ctx.HelpTopic = "purlins_application";
        }
    }
}
