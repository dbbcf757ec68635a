/*
 * Chooses the results template from the runtime type of the results: the extended type is checked
 * first, then sleeved and butt, then HEB. Anything else, including null, gets StandardResultsView.
 * Each type has a fire resistance variant, chosen when its first profile result carries
 * FireResistance.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;

namespace Pelvilor.SideRails.Views
{
  public class ResultsTemplateSelector : DataTemplateSelector
  {
    public DataTemplate StandardResultsView { get; set; }
    public DataTemplate StandardResultsViewFR { get; set; }
    public DataTemplate StandardResultsHebView { get; set; }
    public DataTemplate StandardResultsHebViewFR { get; set; }

    public DataTemplate ExtendedViewFR { get; set; }
    public DataTemplate ExtendedView { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      if (item is SameSpanResultsExtended extendedResults)
      {
        // Only the first entry is checked; an empty list gives the template without fire
        // resistance.
        if (extendedResults.ProfileResults.Any() && extendedResults.ProfileResults[0].FireResistance != null)
        {
          return ExtendedViewFR;
        }
        return ExtendedView;
      }
      if (item is SameSpanResultsSleevedButt results)
      {
        if (results.ProfileResults.Any() && results.ProfileResults[0].FireResistance != null)
        {
          return StandardResultsViewFR;
        }
        return StandardResultsView;
      }
      if (item is SameSpanResultsHebSelsalix resultsheb)
      {
        // HEB results are judged by their end bay profile results.
        if (resultsheb.ProfileResultsEnd.Any() && resultsheb.ProfileResultsEnd[0].FireResistance != null)
        {
          return StandardResultsHebViewFR;
        }
        return StandardResultsHebView;
      }

      return StandardResultsView;
    }
  }
}
