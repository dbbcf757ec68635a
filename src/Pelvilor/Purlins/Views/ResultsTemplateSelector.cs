using System.Windows;
using System.Windows.Controls;
using Pelvilor.DataModel;
using Pelvilor.CalcController.Purlins;
using System.Linq;


namespace Pelvilor.Purlins.Views
{
	/// <summary>
	/// Template selector for current member in project tree
	/// </summary>
	public class ResultsTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// Sleeved butt standard template.
		/// </summary>
		public DataTemplate StandardSleevedButtView { get; set; }

		/// <summary>
		/// Sleeved butt standard template for firerating optimization.
		/// </summary>
		public DataTemplate StandardSleevedButtViewFR { get; set; }

		/// <summary>
		/// H beam/selsalix standard template.
		/// </summary>
		public DataTemplate StandardHebSelsalixView { get; set; }

		/// <summary>
		/// H beam / standard template for firerating optimization.
		/// </summary>
		public DataTemplate StandardHebSelsalixViewFR { get; set; }

		/// <summary>
		/// Extended template for firerating.
		/// </summary>
		public DataTemplate ExtendedViewFR { get; set; }

		/// <summary>
		/// Extended standard template.
		/// </summary>
		public DataTemplate ExtendedView { get; set; }
		/// <summary>
		/// Extended template for firerating optimized.
		/// </summary>
		public DataTemplate ExtendedViewFROptimized { get; set; }

		/// <summary>
		/// Extended standard template.
		/// </summary>
		public DataTemplate ExtendedViewOptimized { get; set; }

		/// <summary>
		/// Simple select template method
		/// </summary>
		/// <param name="item"></param>
		/// <param name="container"></param>
		/// <returns></returns>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// Order matters: the extended result types are checked before the sleeved butt and H
			// beam types, and the first match wins.
			var m = item as SameSpanResultsExtended;
			if (m != null)
			{
				if (m.ProfileResults.Any())
				{
					// Only the first profile result decides the fire layout; the fire template is
					// used when it carries fire resistance data, whatever the later entries hold.
					if (m.ProfileResults[0].FireResistance != null) //fire extended
						return ExtendedViewFR;
				}

				return ExtendedView;
			}

			var ms = item as SameSpanResultsExtendedToBeOptimized;
			if (ms != null)
			{
				// The null-conditional yields null when BeamResults is null, and null > 0 is
				// false, so a missing list falls through to the standard extended view.
				if (ms.BeamResults?.Count > 0)
				{
					// A first beam result of any other type is ignored and the standard extended
					// view is used.
					var msbl = ms.BeamResults[0] as SameSpanResultsExtended;
					if (msbl != null)
					{
						if (msbl.ProfileResults.Count > 0)
						{
							if (msbl.ProfileResults[0].FireResistance != null)
								return ExtendedViewFROptimized;
						}
					}
				}

				return ExtendedViewOptimized;
			}

			var m1 = item as SameSpanResultsSleevedButt;
			if (m1 != null)
			{
				if (m1.ProfileResults.Any())
				{
					if (m1.ProfileResults[0].FireResistance != null)
						return StandardSleevedButtViewFR;
				}

				return StandardSleevedButtView;
			}

			var m2 = item as SameSpanResultsHebSelsalix;
			if (m2 != null)
			{
				// For H beam results the fire check reads ProfileResultsEnd, not ProfileResults.
				if (m2.ProfileResultsEnd.Any())
				{
					if (m2.ProfileResultsEnd[0].FireResistance != null)
						return StandardHebSelsalixViewFR;
				}

				return StandardHebSelsalixView;
			}

			// Unrecognised and null items get the sleeved butt template, so this selector never
			// returns null unless that property is unset.
			return StandardSleevedButtView;
		}
	}


}
