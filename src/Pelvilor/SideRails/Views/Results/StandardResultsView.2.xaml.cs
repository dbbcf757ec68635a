/*
 * Hands each new results object to a view model created with the view, keeping only sleeved-butt
 * same-span results.
 */
using Pelvilor.SideRails.ViewModels.Results;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;

namespace Pelvilor.SideRails.Views.Results
{
	/// <summary>
	/// Interaction logic for StandardResultsView.xaml
	/// </summary>
	public partial class StandardResultsView
	{
		public StandardResultsView()
		{
			InitializeComponent();
			DataContext = new StandardResultsViewModel();
		}

		protected override void OnResultsChanged(ICheckResults newResults)
		{
			// Extended results are tested first and give null; any other type that is not
			// SameSpanResultsSleevedButt also gives null through the as cast.
			if (DataContext is StandardResultsViewModel vm)
				vm.Results = newResults is SameSpanResultsExtended
					? null
					: newResults as SameSpanResultsSleevedButt;
		}
	}
}
