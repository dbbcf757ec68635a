using System.Windows.Controls;
using Pelvilor.Common;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The Facade module's tab; its view model is FacadeViewModel.
    /// </summary>
    public class FacadeView : UserControl, IControl
    {
        public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;
    }
}
