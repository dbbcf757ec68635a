using Pelvilor.ClimaLoads.ViewModels.Wind;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    public partial class WindView
    {
        partial void AddViewModel() => Resources["ViewModel"] = new WindLoadViewModel();
    }
}
