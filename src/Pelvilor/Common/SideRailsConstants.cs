/*
 * Named bounds and minimums for side-rail walls, spans, rows and loads, held in an abstract class
 * with a protected constructor so it serves only as a holder of constants.
 */
namespace Pelvilor.Common
{
	public abstract class SideRailsConstants
	{
		public const int SideRailsTypesLimit = 8;

		public const double MinStrutSpanWall = 0.5;

		public const double MinStrutSpanMember = 0.2;

		public const double MaxStrutSpan = 4;

		/// <summary>
		/// Row, column and loading-height edits pass these same bounds, 0.5 and 4, to SolveChange
		/// as literals.
		/// </summary>
		public const double RowMinHeight = 0.5;

		public const double RowMaxHeight = 4;

		public const double MinWallSpan = 3;

		public const double MaxWallSpan = 14;

		public const double MinWallHeight = 2;

		public const double MaxWallHeight = 20;

		public const double MinWallCladdingHeight = 0;

		public const double MinBayCount = 1;

		public const double MinLoad = 0;

		protected SideRailsConstants()
		{
		}
	}
}
