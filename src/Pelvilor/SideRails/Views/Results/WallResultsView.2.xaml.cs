namespace Pelvilor.SideRails.Views.Results
{
    using CalcController;
    using CalcController.SideRails;
    using ViewModels.Results;

    /// <summary>
    /// Interaction logic for WallResultsView.xaml
    /// </summary>
    public partial class WallResultsView : ResultsControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WallResultsView"/> class.
        /// </summary>
        public WallResultsView()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        protected override void OnResultsChanged(ICheckResults newResults)
        {
            // The data context comes from outside. Until it is a WallResultsViewModel, result
            // changes are ignored.
            WallResultsViewModel dataContext = DataContext as WallResultsViewModel;
            if (dataContext != null)
            {
                // Results of any other type clear the view.
                dataContext.Results = newResults as SideRailsResults;
            }
        }
    }
}
