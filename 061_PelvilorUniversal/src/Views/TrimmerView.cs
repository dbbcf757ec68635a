using System.Windows.Controls;
using Pelvilor.Common;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The Trimmer module's tab; its view model is TrimmerViewModel.
    /// </summary>
    public class TrimmerView : UserControl, IControl
    {
        public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;
    }
}
