using System.Windows.Controls;
using Pelvilor.Common;
using Pelvilor.Universal.ViewModels;
using Prism.Events;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The Trimmer module's tab; it makes its TrimmerViewModel from the services the container
    /// hands in.
    /// </summary>
    public class TrimmerView : UserControl, IControl
    {
        public TrimmerView(IProjectController projectController, IEventAggregator eventAggregator, IDialogService dialogService)
        {
            DataContext = new TrimmerViewModel(projectController, eventAggregator, dialogService);
        }

        public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;
    }
}
