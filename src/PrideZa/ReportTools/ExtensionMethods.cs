using System;
using System.Globalization;

namespace PrideZa.ReportTools
{
	public static class ExtensionMethods
    {
		/// <summary>
		/// Parsed as a dotted decimal whatever the culture, printed in the current culture; "2.5" becomes "2.50".
		/// </summary>
		public static string CustomFormat(this string str)
		{
			return Convert.ToDouble(str, CultureInfo.InvariantCulture).ToString("F2");
		}
	}
}
