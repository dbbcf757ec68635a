using Prism.Events;
using Pelvilor.ClimaLoads.Services.UIBindingControl;
using Pelvilor.ClimaLoads.Views.Snow;
using Pelvilor.Common;
using Pelvilor.Common.Settings;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Common;
using Pelvilor.DataModel.Wind;
using Pelvilor.DataModel.Wind.RoofData;
using Pelvilor.DataModel.Wind.WallData;
using Pelvilor.Resources;
using Unity;
using Pelvilor.ClimaLoads.ViewModels.Wind;
using Pelvilor.ClimaLoads.Views.Wind;
using Pelvilor.PFDBModel;
using Pelvilor.DataModel.Common.Settings;
using IocContainer = Pelvilor.Common.IocContainer;

namespace Pelvilor.ClimaLoads.Services
{
  public interface IClimaLoadsService
	{
        /// <summary>
        /// The snow view is always picked by country code.
        /// </summary>
        ModuleViewBase GetSnowView(CountryCode countryCode);

		/// <summary>
		/// The wind view also has an overload that takes no country code.
		/// </summary>
		ModuleViewBase GetWindView();
		ModuleViewBase GetWindView(CountryCode countryCode);
    }
}
