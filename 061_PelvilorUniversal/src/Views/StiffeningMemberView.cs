using System.Windows.Controls;
using Pelvilor.Common;
using Pelvilor.Universal.ViewModels;
using Prism.Events;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The StiffeningMember module's tab; it makes its StiffeningMemberViewModel from the services the
    /// container hands in.
    /// </summary>
    public class StiffeningMemberView : UserControl, IControl
    {
        public StiffeningMemberView(IProjectController projectController, IEventAggregator eventAggregator, IDialogService dialogService)
        {
            DataContext = new StiffeningMemberViewModel(projectController, eventAggregator, dialogService);
        }

        public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;
    }
}
