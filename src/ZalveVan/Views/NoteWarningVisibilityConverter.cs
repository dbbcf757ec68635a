/*
 * Maps an integer to a visibility: above 60 shows the element and 60 or less hides it but keeps
 * its layout space. For example, 61 is visible and 60 is hidden.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZalveVan.Views
{
	public class NoteWarningVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a boxed int, or the cast throws.
			return (int)value > 60 ? Visibility.Visible : Visibility.Hidden;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
