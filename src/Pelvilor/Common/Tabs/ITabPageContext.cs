/*
 * Settable page setup values: country code, title, help topic, colour, and flags for options,
 * project note, closing and combination settings. ITabPageState exposes the same values read-only.
 */
using Pelvilor.DataModel;
using System.Windows.Media;

namespace Pelvilor.Common.Tabs
{
    public interface ITabPageContext
    {
        CountryCode CountryCode { get; set; }

        string Title { get; set; }

        bool HasCalculationOptions { get; set; }

        bool HasProjectNote { get; set; }

        string HelpTopic { get; set; }

        bool CanClose { get; set; }

        Color Color { get; set; }

        bool HasCombinationSettings { get; set; }
    }
}
