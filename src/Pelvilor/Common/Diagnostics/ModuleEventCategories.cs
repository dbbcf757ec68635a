/*
 * String category labels for diagnostics events, one per module kind, plus one for combinations.
 */
namespace Pelvilor.Common.Diagnostics {
	public static class ModuleEventCategories {
		/// <summary>
		/// Values differ from member names; for example CantileverPurlin is stored as "Cantilever".
		/// </summary>
		public const string CantileverPurlin = "Cantilever";
		public const string EavesBeamPurlin = "Eaves beam";
		public const string MemberSideRails = "Side rails member";
		public const string MezzanineBeam = "Mezzanine beam";
		public const string MezzanineStructure = "Mezzanine structure";
		public const string SameSpanPurlins = "Same span";
		public const string VariableSpanPurlins = "Variable span";
		public const string WallSideRails = "Side rails wall";
		/// <summary>
		/// "Wind", like Snow's "Snow", is also the text of the matching ModuleEventActions
		/// constant, so a label alone cannot tell category from action.
		/// </summary>
		public const string WindModule = "Wind";
		public const string SnowModule = "Snow";
		public const string UniversalTrimmer = "Universal module";

		// combinations
		public const string Combination = "Combination";
	}
}
