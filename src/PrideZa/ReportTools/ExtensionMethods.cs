using System;

namespace PrideZa.ReportTools
{
	public static class ExtensionMethods
    {
		/// <summary>
		/// Parsed and printed in the current culture; "2.5" becomes "2.50".
		/// </summary>
		public static string CustomFormat(this string str)
		{
			return Convert.ToDouble(str).ToString("F2");
		}
	}
}
