using Pelvilor.ClimaLoads.ViewModels.Snow;

namespace Pelvilor.ClimaLoads.Views.Snow
{
    public partial class SnowView
    {
        partial void AddViewModel() => Resources["ViewModel"] = new SnowViewModel();
    }
}
