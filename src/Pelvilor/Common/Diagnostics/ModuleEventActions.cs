/*
 * String action labels for diagnostics events, grouped by the module that raises them. The values
 * are display text with spaces and capitals, so any comparison must match them exactly.
 */
namespace Pelvilor.Common.Diagnostics {
	public static class ModuleEventActions {
		/// <summary>
		/// The stored text is the verb "Calculate", not the member name "Calculation".
		/// </summary>
		public const string Calculation = "Calculate";
		public const string Report = "Report";
		public const string ReportDetailed = "Report detailed";
		public const string Wind = "Wind";
		public const string Snow = "Snow";
		public const string SandwichPanel = "Sandwich panel";
		public const string FireResistance = "Fire resistance";

		// universal module
		public const string SelectTemplate = "Select template";

		// side rail wall
		public const string PointLoads = "Point loads";
		public const string CladdingView = "Cladding view";

		// eaves beam
		public const string ConnectToEavesBeam = "Connect to eaves beam";

		// combinations
		public const string Combination = "Combination";
	}
}
