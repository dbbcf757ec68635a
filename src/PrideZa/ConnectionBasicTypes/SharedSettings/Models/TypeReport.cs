using System;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Defines values for the type of a report.
	/// </summary>
	[Flags]
	public enum TypeReport
	{
		/// <summary>
		/// Specifies the detailed type of the report.
		/// </summary>
		Detailed = 1,

		/// <summary>
		/// Specifies the brief type of the report.
		/// </summary>
		Brief = 2,

		/// <summary>
		/// Specifies the denote empty type of the report.
		/// </summary>
		Empty = 4,

		/// <summary>
		/// Specifies the one page type of the report.
		/// </summary>
		OnePage = 8,

		/// <summary>
		/// Specifies the BOM type of the report.
		/// </summary>
		BOM = 16,

		/// <summary>
		/// Specifies the detailed type with empty report.
		/// </summary>
		DetailedEmpty = 5,

		/// <summary>
		/// Specifies the detailed type or empty type.
		/// </summary>
		DetailedOrDetailedEmpty = 5
	}
}
