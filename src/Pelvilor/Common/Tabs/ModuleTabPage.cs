/*
 * Prepares the control's view model for a country code, wraps the control and its title in a
 * ModuleTabPageView, then initializes the state and context.
 */
using Pelvilor.DataModel;

namespace Pelvilor.Common.Tabs
{
    public class ModuleTabPage : AbstractTabPage
    {
        public ModuleTabPage(IControl control, CountryCode countryCode, string title)
        {
            // Both view model calls run before View is built and before Initialize runs.
            control.ViewModel.InitializeViewModel(countryCode);
            control.ViewModel.SetCountryCode(countryCode);

            View = new ModuleTabPageView(control, title);
            Initialize();
        }

        protected override ITabPageContext MakeTabPageContext()
        {
            return new ModuleTabPageContext((ModuleTabPageState)State);
        }

        protected override ITabPageState MakeTabPageState()
        {
            return new ModuleTabPageState();
        }
    }
}
