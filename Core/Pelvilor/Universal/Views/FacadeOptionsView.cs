using System.Windows.Controls;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The facade options dialog's content (its XAML is not in the first commit); its data
    /// context is a FacadeOptionsViewModel.
    /// </summary>
    public class FacadeOptionsView : UserControl
    {
    }
}
