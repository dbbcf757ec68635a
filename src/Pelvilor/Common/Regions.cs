namespace Pelvilor.Common
{
	/// <summary>
	/// Prism Regions for Views
	/// </summary>
	public abstract class Regions
	{
		/// <summary>
		/// Region for content view
		/// </summary>
		public const string Content = "ContentRegion";

		/// <summary>
		/// Region for menubar view
		/// </summary>
		public const string MenuBar = "MenuBarRegion";
	}
}
