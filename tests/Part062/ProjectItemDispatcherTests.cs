using System;
using System.Collections.Generic;
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using ZalveVan.Tabs;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    public class ProjectItemDispatcherTests
    {
        private class Item : ProjectItemBase
        {
            public Item(ProductCategory product) { Info = new ProjectInfo { Product = product }; }
            public override Type GetDataType() => typeof(object);
            public override object CalculationSettings() => null;
            public override object CalculationSettingsDefault() => null;
            public override string GetExtension() => ".x";
        }

        private class ModuleTabs : IProjectItemTabService
        {
            public readonly List<IProjectItem> Opened = new List<IProjectItem>();
            public ITabPage Open(IProjectItem projectItem) { Opened.Add(projectItem); return null; }
            public ITab GetOrCreateHomeTab() => null;
        }

        [Fact]
        public void OpenedFileGoesToTheTabsOfItsModuleOnly()
        {
            var dispatcher = new ProjectItemDispatcher();
            var purlins = new ModuleTabs();
            dispatcher.RegisterModuleTabService(ProductCategory.Purlins, purlins);
            var item = new Item(ProductCategory.Purlins);

            dispatcher.Open(item);
            dispatcher.Open(null);

            Assert.Same(item, Assert.Single(purlins.Opened));
            Assert.Throws<InvalidOperationException>(() => dispatcher.Open(new Item(ProductCategory.Universal)));
        }
    }
}
