using System.Collections.Generic;
using System.Linq;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    public class TabServiceTests
    {
        private class Listener : ITabServiceListener
        {
            public readonly List<string> Calls = new List<string>();
            public void OnTabSwitched(ITab oldTab, ITab newTab) => Calls.Add("switched");
            public void OnNewTab(ITab tab) => Calls.Add("new");
            public void OnTabClosed(ITab tab) => Calls.Add("closed");
            public void OnTabPageChanged(ITab tab, ITabPage oldPage) => Calls.Add("page");
            public void OnTabPageStatePropertyChanged(ITab tab, string propertyName) => Calls.Add("state");
        }

        [Fact]
        public void NewTabsJoinTheirGroupBecomeActiveAndAreAnnounced()
        {
            ITabService service = new Licensing.DefaultTabService();
            var listener = new Listener();
            service.RegisterListener(listener);

            ITab home = service.NewTab();
            ITab module = service.NewTab(home.TabGroup);

            Assert.Same(module, service.ActiveTab);
            Assert.Equal(new[] { home, module }, home.TabGroup.ToArray());
            Assert.Equal(new[] { "new", "switched", "new", "switched" }, listener.Calls);
            home.Activate();
            Assert.Same(home, service.ActiveTab);
            Assert.False(service.SendEvent(TabEvents.Save));
        }
    }
}
