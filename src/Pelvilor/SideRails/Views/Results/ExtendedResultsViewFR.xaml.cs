/*
 * Fire resistance counterpart of the extended results view, chosen by the results template
 * selector. It uses the same view model and passes Results the same way, so results that are not
 * extended become null.
 */
using System.Windows;
using Pelvilor.CalcController;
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

    protected override void OnResultsChanged(ICheckResults newResults)
    {
      if (DataContext is ExtendedResultsViewModel viewModel)
      {
        viewModel.Results = newResults as SameSpanResultsExtended;
      }
    }
  }
}
