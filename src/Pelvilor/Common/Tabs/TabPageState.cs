/*
 * Holds the display state of one tab (country code, title, flags, help topic, colour) and raises
 * PropertyChanged only when a setter receives a different value, so bindings refresh on real
 * changes alone. Strings are compared ordinally, while CanClose and HasCombinationSettings start
 * true and Color starts white. Every setter notifies through the PropertyChangedEventArgs overload
 * of OnPropertyChanged.
 */
using Pelvilor.DataModel;
using System.ComponentModel;
using System.Windows.Media;

namespace Pelvilor.Common.Tabs
{
	internal class TabPageState : ITabPageState, INotifyPropertyChanged
	{
		private CountryCode _countryCode;

		public CountryCode CountryCode
		{
			get { return _countryCode; }
			set
			{
				if (_countryCode == value)
					return;

				_countryCode = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(CountryCode)));
			}
		}

		private string _title;
		public string Title
		{
			get { return _title; }
			set
			{
				// Ordinal comparison treats two nulls as equal, so assigning null to a null title
				// raises nothing, while a case change such as "a" to "A" does raise.
				if (string.Equals(_title, value, System.StringComparison.Ordinal))
					return;
				_title = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(Title)));
			}
		}

		private bool _hasCalculationOptions;
		public bool HasCalculationOptions
		{
			get { return _hasCalculationOptions; }
			set
			{
				if (_hasCalculationOptions == value)
					return;
				_hasCalculationOptions = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(HasCalculationOptions)));
			}
		}

		private bool _hasProjectNote;
		public bool HasProjectNote
		{
			get { return _hasProjectNote; }
			set
			{
				if (_hasProjectNote == value)
					return;
				_hasProjectNote = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(HasProjectNote)));
			}
		}

		private string _helpTopic;
		public string HelpTopic
		{
			get { return _helpTopic; }
			set
			{
				if (string.Equals(_helpTopic, value, System.StringComparison.Ordinal))
					return;
				_helpTopic = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(HelpTopic)));
			}
		}

		private bool _canClose = true;
		public bool CanClose
		{
			get { return _canClose; }
			set
			{
				if (_canClose == value)
					return;

				_canClose = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(CanClose)));
			}
		}

		private Color _color = Colors.White;
		public Color Color
		{
			get { return _color; }
			set
			{
				// Inside the Color property, Color.Equals binds to the type's static Equals(Color,
				// Color), which compares colour components, so assigning an identical colour
				// raises no notification.
				if (Color.Equals(_color, value))
					return;

				_color = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(Color)));
			}
		}

		private bool _hasCombinationSettings = true;
		public bool HasCombinationSettings
		{
			get { return _hasCombinationSettings; }
			set
			{
				if (_hasCombinationSettings == value)
					return;
				_hasCombinationSettings = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(HasCombinationSettings)));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName supplies the calling member's name when no argument is given, though
		/// none of the setters here use this overload.
		/// </summary>
		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			// Copying the handler to a local means that a subscriber removed between the null
			// check and the call cannot cause a NullReferenceException.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler.Invoke(this, eventArgs);
			}
		}
	}
}
