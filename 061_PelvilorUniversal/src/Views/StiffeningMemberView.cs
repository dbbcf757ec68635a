using System.Windows.Controls;
using Pelvilor.Common;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The StiffeningMember module's tab; its view model is StiffeningMemberViewModel.
    /// </summary>
    public class StiffeningMemberView : UserControl, IControl
    {
        public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;
    }
}
