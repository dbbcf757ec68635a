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
    public partial class StiffeningMemberView : UserControl, IControl
    {
        public StiffeningMemberView(IProjectController projectController, IEventAggregator eventAggregator, IDialogService dialogService)
        {
            InitializeComponent();
            DataContext = new StiffeningMemberViewModel(projectController, eventAggregator, dialogService);
            // ModuleView_Loaded reads an opened item's saved results once the tab is shown.
            Loaded += (s, e) => ((StiffeningMemberViewModel)DataContext).ModuleView_Loaded.Execute(null);
        }

        public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;
    }
}
