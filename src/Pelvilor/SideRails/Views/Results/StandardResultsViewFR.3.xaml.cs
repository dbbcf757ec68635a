/*
 * Shows standard results: the control creates its own view model, and on each results change it
 * passes on only sleeved-butt same-span results.
 */
using Pelvilor.SideRails.ViewModels.Results;

namespace Pelvilor.SideRails.Views.Results
{
    using CalcController;
    using CalcController.Purlins;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StandardResultsViewFR.xaml
    /// </summary>
    public partial class StandardResultsViewFR : ResultsControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StandardResultsViewFR"/> class.
        /// </summary>
        public StandardResultsViewFR()
        {
            InitializeComponent();
            DataContext = new StandardResultsViewModel();
        }

        /// <inheritdoc />
        protected override void OnResultsChanged(ICheckResults newResults)
        {
            StandardResultsViewModel dataContext = DataContext as StandardResultsViewModel;
            // If DataContext was replaced with another type, the update is skipped.
            if (dataContext != null)
            {
                // The extended check comes first, so extended results always clear the view; other
                // non-sleeved-butt types also become null through the as cast.
                dataContext.Results = newResults is SameSpanResultsExtended ? null : newResults as SameSpanResultsSleevedButt;
            }
        }
    }
}
