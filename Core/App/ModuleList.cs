using System.Collections.ObjectModel;
using System.Linq;

namespace App
{
    /// <summary>
    /// The modules the module dialog lists: the features the licence makes available.
    /// </summary>
    internal static class ModuleList
    {
        internal static ObservableCollection<NotifyingItem> Load()
        {
            using (var manager = new Licensing.LicenseManager(string.Empty, false))
                return new ObservableCollection<NotifyingItem>(manager.GetAvailableFeatures().Select(f => new NotifyingItem { Name = f.Item1 }));
        }
    }
}
