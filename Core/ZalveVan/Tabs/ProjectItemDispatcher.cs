using System;
using System.Collections.Generic;
using Pelvilor.Common;

namespace ZalveVan.Tabs
{
    /// <summary>
    /// Opens a project item in the tab service that its module registered for the item's product
    /// category. The shell's open file, recent files and dropped files all come through here.
    /// </summary>
    public class ProjectItemDispatcher : IProjectItemDispatcherTabService
    {
        private readonly Dictionary<ProductCategory, IProjectItemTabService> tabServices = new Dictionary<ProductCategory, IProjectItemTabService>();

        /// <summary>
        /// A null item (a file the controller refused to open) opens nothing.
        /// </summary>
        public void Open(IProjectItem projectItem)
        {
            if (projectItem == null)
                return;

            if (!tabServices.TryGetValue(projectItem.Info.Product, out IProjectItemTabService tabService))
                throw new InvalidOperationException($"No module opens {projectItem.Info.Product} items.");

            tabService.Open(projectItem);
        }

        public void RegisterModuleTabService(ProductCategory module, IProjectItemTabService tabService)
        {
            tabServices[module] = tabService;
        }
    }
}
