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
    public partial class FacadeView : UserControl, IControl
    {
        public FacadeView(IProjectController projectController, IEventAggregator eventAggregator, IDialogService dialogService)
        {
            InitializeComponent();
            DataContext = new FacadeViewModel(projectController, eventAggregator, dialogService);
            // ModuleView_Loaded reads an opened item's saved results once the tab is shown.
            Loaded += (s, e) => ((FacadeViewModel)DataContext).ModuleView_Loaded.Execute(null);
        }

        public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;
    }
}
