/*
 * Fire resistance counterpart of StandardResultsView, chosen by the results template selector. It
 * uses the same view model and the same cast, so results of other types reach the view model as
 * null.
 */
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.SideRails.ViewModels.Results;
using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.SideRails.Views.Results
{
  /// <summary>
  /// Interaction logic for StandardResultsViewFR.xaml
  /// </summary>
  public partial class StandardResultsViewFR : ResultsControl
  {
    public StandardResultsViewFR()
    {
      InitializeComponent();
      DataContext = new StandardResultsViewModel();
    }

    protected override void OnResultsChanged(ICheckResults newResults)
    {
      if (DataContext is StandardResultsViewModel viewModel)
      {
        viewModel.Results = newResults as SameSpanResultsSleevedButt;
      }
    }
  }
}
