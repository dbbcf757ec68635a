/*
 * Fire resistance version of the extended results view. It has the same view model and the same
 * way of handing results over.
 */
using Pelvilor.CalcController.Purlins;
using Pelvilor.SideRails.ViewModels.Results;

namespace Pelvilor.SideRails.Views.Results
{
    /// <summary>
    /// Interaction logic for ExtendedResultsViewFR.xaml
    /// </summary>
    public partial class ExtendedResultsViewFR : ResultsControl
    {
        public ExtendedResultsViewFR()
        {
            InitializeComponent();
            DataContext = new ExtendedResultsViewModel();
        }

        protected override void OnResultsChanged(CalcController.ICheckResults newResults)
        {
            var viewModel = DataContext as ExtendedResultsViewModel;
            if (viewModel != null)
                viewModel.Results = newResults as SameSpanResultsExtended;
        }
    }
}
