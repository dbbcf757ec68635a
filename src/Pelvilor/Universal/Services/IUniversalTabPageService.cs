/*
 * Tab page service that can also create a new tab page from a module and a country code.
 */
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;

namespace Pelvilor.Universal.Services
{
    interface IUniversalTabPageService : IProjectItemTabService
    {
        ITabPage New(Modules module, CountryCode countryCode);
    }
}
