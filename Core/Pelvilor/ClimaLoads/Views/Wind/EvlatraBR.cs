using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// A page of the wind (BR) screen (its XAML is not in the first commit); its data context is
    /// the WindLoadBRViewModel.
    /// </summary>
    public class EvlatraBR : UserControl
    {
    }
}
