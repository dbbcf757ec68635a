using System.ComponentModel;
using MyToolkit.Model;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// Call proxy: raises PropertyChanged on the view model with the cached arguments' property name.
    /// </summary>
    internal static class InstanceHolder062
    {
        internal static void Publish(ObservableObject target, object sender, PropertyChangedEventArgs e) => target.RaisePropertyChanged(e.PropertyName);
    }
}
