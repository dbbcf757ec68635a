using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// A page of the wind (EN) screen (its XAML is not in the first commit); its data context is
    /// the WindLoadViewModel.
    /// </summary>
    public class RoofCpi : UserControl
    {
    }
}
