/*
 * Picks one of six results templates. The choice depends on the result type and on whether the
 * first profile result has a FireResistance value. The type checks run in order, so the first type
 * that matches decides.
 */
using System.Windows;
using System.Windows.Controls;
using Pelvilor.CalcController.Purlins;
using System.Linq;

namespace Pelvilor.SideRails.Views
{
    // https://msdn.microsoft.com/en-us/library/system.windows.controls.datatemplateselector.aspx
    public class ResultsTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// These are set in XAML. A template that is never set is returned as null.
        /// </summary>
        public DataTemplate StandardResultsView { get; set; }
        public DataTemplate StandardResultsViewFR { get; set; }

        public DataTemplate StandardResultsHebView { get; set; }
        public DataTemplate StandardResultsHebViewFR { get; set; }

        public DataTemplate ExtendedViewFR { get; set; }
        public DataTemplate ExtendedView { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // An empty ProfileResults list, or a first entry without FireResistance, picks the
            // template without fire resistance. Only entry 0 is checked.
            if (item is SameSpanResultsExtended purlin)
            {
                if (purlin.ProfileResults.Any() && purlin.ProfileResults[0].FireResistance != null)
                    return ExtendedViewFR;
                else
                    return ExtendedView;
            }
            else if (item is SameSpanResultsSleevedButt selsalix)
            {
                if (selsalix.ProfileResults.Any() && selsalix.ProfileResults[0].FireResistance != null)
                    return StandardResultsViewFR;
                else
                    return StandardResultsView;
            }
            else if (item is SameSpanResultsHebSelsalix selsalixHeb)
            {
                // Heb results check their end-bay list, ProfileResultsEnd, rather than
                // ProfileResults.
                if (selsalixHeb.ProfileResultsEnd.Any() && selsalixHeb.ProfileResultsEnd[0].FireResistance != null)
                    return StandardResultsHebViewFR;
                else
                    return StandardResultsHebView;
            }
            else
                return StandardResultsView;
        }

    }
}
