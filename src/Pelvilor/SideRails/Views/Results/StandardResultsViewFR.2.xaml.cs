/*
 * Does the same as the standard results view: each new result reaches the view model this
 * constructor creates, and only sleeved-butt same-span results get through.
 */
using Pelvilor.SideRails.ViewModels.Results;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;

namespace Pelvilor.SideRails.Views.Results
{
	/// <summary>
	/// Interaction logic for StandardResultsViewFR.xaml
	/// </summary>
	public partial class StandardResultsViewFR
	{
		public StandardResultsViewFR()
		{
			InitializeComponent();
			DataContext = new StandardResultsViewModel();
		}

		protected override void OnResultsChanged(ICheckResults newResults)
		{
			// The SameSpanResultsExtended check comes before the cast, so an extended result
			// clears the view model's results, as does any other type.
			if (DataContext is StandardResultsViewModel vm)
				vm.Results = newResults is SameSpanResultsExtended
					? null
					: newResults as SameSpanResultsSleevedButt;
		}
	}
}
