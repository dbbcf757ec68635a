/*
 * Declares a service that supplies module views: a snow view for a given CountryCode, and a wind
 * view either with or without one.
 */
using Prism.Events;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using Unity;
using Pelvilor.ClimaLoads.ViewModels.Wind;
using Pelvilor.ClimaLoads.Views.Wind;

namespace Pelvilor.ClimaLoads.Services
{
  public interface IClimaLoadsService
	{
        ModuleViewBase GetSnowView(CountryCode countryCode);

		ModuleViewBase GetWindView();
		ModuleViewBase GetWindView(CountryCode countryCode);
    }
}
