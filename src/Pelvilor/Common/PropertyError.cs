/*
 * Observable record of one validation error: the property it belongs to, its text, and two flags
 * about list membership.
 */
namespace Pelvilor.Common
{
	using System;
	using MyToolkit.Model;

	/// <summary>
	/// Informace o chybe
	/// </summary>
	public class PropertyError : ObservableObject
	{
		private bool added;
		/// <summary>
		/// Bylo prvek pridan do formlistu?
		/// </summary>
		public bool Added
		{
			get { return added; }
			set
			{
				// Each setter returns early when the value is unchanged, so setting the same value
				// raises no notification.
				if (added == value)
					return;
				Set(ref added, value);
				this.RaisePropertyChanged(nameof(Added));
			}
		}

		private string error;
		/// <summary>
		/// Text chyby
		/// </summary>
		public string Error
		{
			get { return error; }
			set
			{
				// Ordinal comparison, so a change in letter case alone counts as a change.
				if (String.Equals(error, value, StringComparison.Ordinal))
					return;

				Set(ref error, value);
				this.RaisePropertyChanged(nameof(Error));
			}
		}

		private bool presentInList;
		public bool PresentInList
		{
			get { return presentInList; }
			set
			{
				if (presentInList == value)
					return;

				// Unlike the other setters, this one assigns the field directly instead of calling
				// Set.
				presentInList = value;
				this.RaisePropertyChanged(nameof(PresentInList));
			}
		}

		private string propertyName;
		/// <summary>
		/// Nazev property ch chybo
		/// </summary>
		public string PropertyName
		{
			get { return propertyName; }
			set
			{
				if (String.Equals(propertyName, value, StringComparison.Ordinal))
					return;

				Set(ref propertyName, value);
				this.RaisePropertyChanged(nameof(PropertyName));
			}

		}
	}
}
