/*
 * Read-only display wrapper over one project item. Each property reads the item's info on demand,
 * with dates as short date strings in the current culture and the product via ToString.
 */
using Pelvilor.Common;

namespace ZalveVan.ViewModels
{
    internal class ProjectItemViewModel
    {
        public IProjectItem Item { get; }

        public ProjectItemViewModel(IProjectItem item)
        {
            Item = item;
        }

        public string CreatedDate => Item.Info.CreatedDate.ToShortDateString();

        public string Description => Item.Info.Description;

        public string FileName => Item.FileName;

        public string ModifiedDate => Item.Info.ModifiedDate.ToShortDateString();

        public string Name => Item.Info.Name;

        public string Type => Item.Info.Product.ToString();
    }
}
