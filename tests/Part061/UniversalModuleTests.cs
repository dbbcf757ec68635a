using System;
using System.Collections.Generic;
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Pelvilor.Universal;
using Pelvilor.Universal.Services;
using Prism.Unity;
using Unity;
using Xunit;

namespace ZalveVan.Tests.Part061
{
    /// <summary>
    /// The Universal module joins the program by registering its tab page service with the
    /// project item dispatcher; the service opens only items of the Universal product.
    /// </summary>
    public class UniversalModuleTests
    {
        private sealed class RecordingDispatcher : IProjectItemDispatcherTabService
        {
            public readonly Dictionary<ProductCategory, IProjectItemTabService> Services = new();
            public void Open(IProjectItem projectItem) => throw new NotSupportedException();
            public void RegisterModuleTabService(ProductCategory module, IProjectItemTabService tabService) => Services[module] = tabService;
        }

        private sealed class Item : ProjectItemBase
        {
            public Item(ProductCategory product, string module, object data)
            {
                Info = new ProjectInfo { Product = product, Module = module };
                Data = data;
            }
            public override Type GetDataType() => Data.GetType();
            public override object CalculationSettings() => null;
            public override object CalculationSettingsDefault() => null;
            public override string GetExtension() => "";
        }

        private static (RecordingDispatcher, UnityContainerExtension) InitializedModule()
        {
            var container = new UnityContainer();
            var dispatcher = new RecordingDispatcher();
            container.RegisterInstance<IProjectItemDispatcherTabService>(dispatcher);
            container.RegisterInstance<ITabService>(null);
            var extension = new UnityContainerExtension(container);
            var module = new UniversalModule();
            module.RegisterTypes(extension);
            module.OnInitialized(extension);
            return (dispatcher, extension);
        }

        [Fact]
        public void TheModuleRegistersOneSharedTabServiceForTheUniversalCategory()
        {
            var (dispatcher, extension) = InitializedModule();

            var service = Assert.IsAssignableFrom<IUniversalTabPageService>(dispatcher.Services[ProductCategory.Universal]);
            Assert.Same(service, extension.Resolve<IUniversalTabPageService>());
        }

        [Fact]
        public void OpeningAnItemOfAnotherProductOrWithoutModuleDataFailsBeforeATabIsMade()
        {
            var (dispatcher, _) = InitializedModule();

            var service = dispatcher.Services[ProductCategory.Universal];
            Assert.Throws<ArgumentException>(() => service.Open(new Item(ProductCategory.Purlins, "Trimmer", new UniversalData())));
            Assert.Throws<ArgumentException>(() => service.Open(new Item(ProductCategory.Universal, "Trimmer", new object())));
        }
    }
}
