/*
 * Shows standard sleeved and butt results. It only passes on results of type
 * SameSpanResultsSleevedButt.
 */
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.SideRails.ViewModels.Results;

namespace Pelvilor.SideRails.Views.Results
{
    /// <summary>
    /// Interaction logic for StandardResultsView.xaml
    /// </summary>
    public partial class StandardResultsView : ResultsControl
    {
        public StandardResultsView()
        {
            InitializeComponent();
            DataContext = new StandardResultsViewModel();
        }

        protected override void OnResultsChanged(ICheckResults newResults)
        {
            var viewModel = DataContext as StandardResultsViewModel;
            if (viewModel != null)
                viewModel.Results = newResults is SameSpanResultsExtended
                    ? null
                    : (newResults as SameSpanResultsSleevedButt);
        }
    }
}
