using Pelvilor.Common.Scene;
using System.Collections.Generic;

namespace Pelvilor.MezzanineFloors.Report
{
	/// <summary>
	/// Plain data holder with no logic; every field stays null until assigned.
	/// </summary>
	public class ReportImages
	{
		public Scene2D FB_Whole;
		public Scene2D FB_Join;
		public Scene2D FB_Cross;

		public Scene2D FS_Whole;
		/// <summary>
		/// A list, unlike the single scenes above.
		/// </summary>
		public IList<Scene2D> FS_Joins;
	}
}
