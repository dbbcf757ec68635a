using System.Windows.Controls;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The Universal product's home tab (the shell opens it from its UniversalModuleButton); its
    /// view model is UniversalHomeViewModel.
    /// </summary>
    public class UniversalHomeView : UserControl
    {
    }
}
