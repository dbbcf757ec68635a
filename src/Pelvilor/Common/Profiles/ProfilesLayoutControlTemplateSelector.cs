/*
 * Maps a TalvedexSystem value to one of four DataTemplate properties, which are assigned from
 * outside, so a binding can choose the layout template for the current system. Any other enum
 * value returns null, which leaves the target without a template.
 */
using Pelvilor.DataModel;
using System;
using System.Windows;
using System.Windows.Data;

namespace Pelvilor.Common.Profiles
{
	internal class ProfilesLayoutControlTemplateSelector : IValueConverter
	{
		public DataTemplate ButtTemplate { get; set; }
		public DataTemplate SleevedTemplate { get; set; }
		public DataTemplate HebTemplate { get; set; }
		public DataTemplate SelsalixTemplate { get; set; }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The unboxing cast throws if value is null or is not a boxed TalvedexSystem.
			switch((TalvedexSystem)value)
			{
				case TalvedexSystem.Butt:
					return ButtTemplate;

				case TalvedexSystem.Sleeved:
					return SleevedTemplate;

				case TalvedexSystem.Heb:
					return HebTemplate;

				case TalvedexSystem.Selsalix:
					return SelsalixTemplate;

				default:
					return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
