/*
 * Product categories and the file extensions of saved module documents; each extension constant
 * includes its leading dot.
 */
namespace Pelvilor.Common {
	public enum ProductCategory {
		Purlins,
		SideRails,
		MezzanineFloors,
		Universal,
		PurlinsSideRailsLink,
		Talvedex
	}

	public static class ProjectExtension {
		/// <summary>
		/// evlatra1 to evlatra5 differ only in the final digit of the extension.
		/// </summary>
		public const string evlatra1 = ".pfdp1";
		public const string evlatra2 = ".pfdp2";
		public const string evlatra3 = ".pfdp3";
		public const string evlatra4 = ".pfdp4";
		public const string evlatra5 = ".pfdp5";
		public const string pfdw = ".pfdw"; // side rail wall
		public const string pfdmf = ".pfdmf";
		public const string pfdsr = ".pfdsr";  //side rail
		public const string pfdse = ".pfdse";
		public const string pfdu = ".pfdu";  // universal module
	}
}
