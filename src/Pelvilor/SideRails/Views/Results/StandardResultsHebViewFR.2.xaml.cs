/*
 * Fire resistance version of the Heb results view. It also uses the "heb" radio button group and
 * passes SameSpanResultsHebSelsalix results to its view model.
 */
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.SideRails.ViewModels.Results;

namespace Pelvilor.SideRails.Views.Results
{
    /// <summary>
    /// Interaction logic for StandardResultsHebViewFR.xaml
    /// </summary>
    public partial class StandardResultsHebViewFR : ResultsControl
    {
        public StandardResultsHebViewFR()
        {
            InitializeComponent();
            DataContext = new StandardResultsHebViewModel();
        }

        internal override string ProfileTypeGroupName => "heb";

        protected override void OnResultsChanged(ICheckResults newResults)
        {
            var viewModel = DataContext as StandardResultsHebViewModel;
            if (viewModel != null)
                viewModel.Results = newResults as SameSpanResultsHebSelsalix;
        }
    }
}
