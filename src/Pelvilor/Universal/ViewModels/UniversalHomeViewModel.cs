using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.Resources.Properties;
using Pelvilor.Universal.Services;
using Prism.Commands;
using Prism.Events;

namespace Pelvilor.Universal.ViewModels
{
    internal class UniversalHomeViewModel : AbstractHomeViewModel
    {
        public UniversalHomeViewModel(ITabService tabService, 
                                      IApplicationSettings applicationSettings,
                                      IUniversalTabPageService sideRailsTabPageService,
                                      IEventAggregator eventAggregator
            )
            : base(tabService, applicationSettings, eventAggregator)
        {
            // The parameter is nullable so the command can be bound from XAML; a null module is
            // not handled.
            ModuleSelectionCommand = new Prism.Commands.DelegateCommand<Modules?>(OnModuleSelection);
            _sideRailsTabPageService = sideRailsTabPageService;
        }

        /// <summary>
        /// Pack URI for the Universal.png resource in the Pelvilor.Universal assembly.
        /// </summary>
        public static string ImageUri => "pack://application:,,,/Pelvilor.Universal;component/Images/Universal.png";

        public  Prism.Commands.DelegateCommand<Modules?> ModuleSelectionCommand { get; }

        /// <summary>
        /// Override this property to provide a tab page title
        /// </summary>
        protected override string Title => Resources.Properties.Resources.UniversalModule;
        
        public void OnModuleSelection(Modules? module)
        {
            // module must be non-null, since Value on an empty nullable throws. The sub-module is
            // created with the application's country code.
            var moduleVm =_sideRailsTabPageService.New(module.Value, ApplicationSettings.CountryCode);
            OpenSubmodule(moduleVm);
        }

        /// <summary>
        /// Implement this method to customize how the module's home tab page is presented.
        /// </summary>
        /// <remarks>
        /// The most common example of such customization is to change the tab page's help topic to the one specific for this module.
        /// </remarks>
        /// <param name="ctx">A tab page creation context providing access to the tab page's initialization properties</param>
        protected override void OnHomeTabPageCreated(ITabPageContext ctx)
        {
            // Points the home tab's help to this module's topic.
            ctx.HelpTopic = "fasada.html";
        }

        private readonly IUniversalTabPageService _sideRailsTabPageService;
    }
}
