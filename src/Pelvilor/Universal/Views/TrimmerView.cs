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
    public partial class TrimmerView : UserControl, IControl
    {
        public TrimmerView(IProjectController projectController, IEventAggregator eventAggregator, IDialogService dialogService)
        {
            InitializeComponent();
            DataContext = new TrimmerViewModel(projectController, eventAggregator, dialogService);
            // ModuleView_Loaded reads an opened item's saved results once the tab is shown.
            Loaded += (s, e) => ((TrimmerViewModel)DataContext).ModuleView_Loaded.Execute(null);
        }

        public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;
    }
}
