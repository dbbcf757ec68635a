/*
 * Extends the project-item tab service with creating a new tab page for a module and country code.
 */
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;

namespace Pelvilor.SideRails.Services
{
    internal interface ISideRailsTabPageService : IProjectItemTabService
    {
        ITabPage New(Modules module, CountryCode countryCode);
    }
}
