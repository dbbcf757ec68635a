/*
 * Holds the settings for a combination report as plain auto-properties: report and reaction types,
 * plus flags for the default combination, connection type and visible sections. Nothing here
 * raises change notifications.
 */
using Prism.Mvvm;
using Pelvilor.DataModel;
using Pelvilor.Common;

namespace ZalveVan.ViewModels
{
	internal class CombinationReportSettingsViewModel
	{
		public ReportTypeEnum ReportType { get; set; }

		public bool DefaultCombination { get; set; }

		public bool ExtremeVisible { get; set; }

		public ReportReactionEnum ReportReactionType { get; set; }

		public bool ReportConnectionType { get; set; }

		public bool ConnectionVisible { get; set; }

		public bool ReactionsVisible { get; set; }

	}
}
