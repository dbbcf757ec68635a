/*
 * Drives the side-rails home page. Choosing a module through ModuleSelectionCommand asks the tab
 * page service for a new page for that module and the application's country code, then opens that
 * page as a submodule.
 */
using Prism.Commands;
using Prism.Events;
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.SideRails.Services;
using Pelvilor.Resources.Properties;

namespace Pelvilor.SideRails.ViewModels
{
	internal class SideRailsHomeViewModel : AbstractHomeViewModel
	{
		public SideRailsHomeViewModel(ITabService tabService, IApplicationSettings applicationSettings, ISideRailsTabPageService sideRailsTabPageService, IEventAggregator eventAggregator)
            :base(tabService, applicationSettings, eventAggregator)
		{
			ModuleSelectionCommand = new DelegateCommand<Modules?>(OnModuleSelection);
			_sideRailsTabPageService = sideRailsTabPageService;
		}

		/// <summary>
		/// Pack URI of an image resource compiled into the Pelvilor.SideRails assembly.
		/// </summary>
		public static string ImageUri => $"pack://application:,,,/Pelvilor.SideRails;component/Images/SideRails.png";

		public DelegateCommand<Modules?> ModuleSelectionCommand { get; }

		protected override string Title => Resources.Properties.Resources.SideRails;

		/// <summary>
		/// Allows to select specific design application
		/// </summary>
		public void OnModuleSelection(Modules? module)
		{
			// module.Value throws InvalidOperationException when the command parameter is null, so
			// the command has to be invoked with a module.
			OpenSubmodule(_sideRailsTabPageService.New(module.Value, ApplicationSettings.CountryCode));
		}
        protected override void OnHomeTabPageCreated(ITabPageContext ctx)
        {
            // Sets the help topic on the home tab's context when the base class reports the tab
            // has been created.
            ctx.HelpTopic = "pazdiky.html";
        }
        private readonly ISideRailsTabPageService _sideRailsTabPageService;
	}
}
