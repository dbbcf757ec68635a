/*
 * Shows HEB results through a StandardResultsHebViewModel created in the constructor, and forwards
 * each new Results value to it.
 */
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.SideRails.ViewModels.Results;
using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.SideRails.Views.Results
{
  /// <summary>
  /// Interaction logic for StandardResultsHebView.xaml
  /// </summary>
  public partial class StandardResultsHebView : ResultsControl
  {
    public StandardResultsHebView()
    {
      InitializeComponent();
      DataContext = new StandardResultsHebViewModel();
    }

    /// <summary>
    /// A non-null group name makes ResultsControl build radio buttons matched with
    /// EnumToBooleanConverter, so only one profile type can be chosen at a time.
    /// </summary>
    internal override string ProfileTypeGroupName => "heb";

    protected override void OnResultsChanged(ICheckResults newResults)
    {
      if (DataContext is StandardResultsHebViewModel viewModel)
      {
        // Results that are not SameSpanResultsHebSelsalix become null in the view model.
        viewModel.Results = newResults as SameSpanResultsHebSelsalix;
      }
    }
    private void StackPanel_DataContextChanged()
    {
    }
  }
}
