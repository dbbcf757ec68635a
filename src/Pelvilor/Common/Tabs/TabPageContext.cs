/*
 * Adapts a TabPageState to the ITabPageContext that page view models receive. Each property reads
 * and writes straight through to the wrapped state. The context therefore holds no data of its
 * own, and every change is visible to anything sharing that state object.
 */
using Pelvilor.DataModel;
using System.Windows.Media;

namespace Pelvilor.Common.Tabs
{
    class TabPageContext : ITabPageContext
    {
        public CountryCode CountryCode
        {
            get => _state.CountryCode;
            set => _state.CountryCode = value;
        }

        public string Title
        {
            get => _state.Title;
            set => _state.Title = value;
        }

        public bool HasCalculationOptions
        {
            get => _state.HasCalculationOptions;
            set => _state.HasCalculationOptions = value;
        }

        public bool HasProjectNote
        {
            get => _state.HasProjectNote;
            set => _state.HasProjectNote = value;
        }

        public string HelpTopic
        {
            get => _state.HelpTopic;
            set => _state.HelpTopic = value;
        }

        public bool CanClose
        {
            get => _state.CanClose;
            set => _state.CanClose = value;
        }

        public Color Color
        {
            get => _state.Color;
            set => _state.Color = value;
        }

        public bool HasCombinationSettings
        {
            get => _state.HasCombinationSettings;
            set => _state.HasCombinationSettings = value; 
        }

        /// <summary>
        /// The state is not null-checked here, so a null state shows up as a NullReferenceException
        /// on the first property access.
        /// </summary>
        public TabPageContext(TabPageState state)
        {
            _state = state;
        }

        private readonly TabPageState _state;
    }
}
