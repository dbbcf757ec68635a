/*
 * Read-only counterpart of ITabPageContext's values that raises PropertyChanged, so listeners such
 * as ITabServiceListener.OnTabPageStatePropertyChanged can react.
 */
using Pelvilor.DataModel;
using System.ComponentModel;
using System.Windows.Media;

namespace Pelvilor.Common.Tabs
{
    public interface ITabPageState : INotifyPropertyChanged
    {
        CountryCode CountryCode { get; }

        string Title { get; }

        bool HasCalculationOptions { get; }

        bool HasProjectNote { get; }

        string HelpTopic { get; }

        bool CanClose { get; }

        Color Color { get; }

        bool HasCombinationSettings { get; }
    }
}
