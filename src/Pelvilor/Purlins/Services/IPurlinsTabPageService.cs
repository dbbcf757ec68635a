/*
 * Extends project-item tab handling with building a tab page from a view and country code, and a
 * view lookup per module.
 */
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.Purlins.Project;

namespace Pelvilor.Purlins.Services
{
    public interface IPurlinsTabPageService : IProjectItemTabService
    {
        ITabPage New(IControl view, CountryCode countryCode);
        IControl GetViewByModule(Modules module);
    }
}
