using System.Windows.Controls;
using Pelvilor.Common;
using Pelvilor.Universal.ViewModels;
using Prism.Events;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The Facade module's tab; it makes its FacadeViewModel from the services the container hands
    /// in.
    /// </summary>
    public class FacadeView : UserControl, IControl
    {
        public FacadeView(IProjectController projectController, IEventAggregator eventAggregator, IDialogService dialogService)
        {
            DataContext = new FacadeViewModel(projectController, eventAggregator, dialogService);
        }

        public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;
    }
}
