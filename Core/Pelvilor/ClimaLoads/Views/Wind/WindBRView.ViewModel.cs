using Pelvilor.ClimaLoads.ViewModels.Wind;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    public partial class WindBRView
    {
        partial void AddViewModel() => Resources["ViewModel"] = new WindLoadBRViewModel();
    }
}
