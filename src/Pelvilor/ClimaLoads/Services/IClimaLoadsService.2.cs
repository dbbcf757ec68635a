/*
 * Declares a service that returns wind and snow module views; one wind overload takes no country
 * code.
 */
using Pelvilor.Common;
using Pelvilor.DataModel;

namespace Pelvilor.ClimaLoads.Services
{
    public interface IClimaLoadsService
    {
        ModuleViewBase GetWindView();
        ModuleViewBase GetWindView(CountryCode countryCode);
        ModuleViewBase GetSnowView(CountryCode countryCode);
    }
}
