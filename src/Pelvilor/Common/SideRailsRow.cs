/*
 * Holds one row height shared by every sub-geometry. A height edit trades height with the next
 * row, or with the previous one for the last row, so the wall height stays fixed.
 */
namespace Pelvilor.Common
{
	public class SideRailsRow
	{
		public int Index
		{
			get;
		}

		public double Height
		{
			get
			{
				return this._height;
			}
			set
			{
				double heightChange = value - this._height;
				SideRailsRow sideRailsRow = (this.Index == this._geometry.Rows.Length - 1 ? this._geometry.Rows[this.Index - 1] : this._geometry.Rows[this.Index + 1]);
				// SolveChange keeps both rows within 0.5 to 4. For example, with two rows of 1.6,
				// asking the first to grow by 3 moves only 1.1, giving 2.7 and 0.5.
				heightChange = SideRailsGeometry.SolveChange(heightChange, 0.5, 4, new double[] { this._height }, new double[] { sideRailsRow._height });
				sideRailsRow._height = sideRailsRow._height - heightChange;
				this._height = this._height + heightChange;
				// Loading heights and rail loads depend on row heights, so both are recomputed
				// before listeners are told.
				this._geometry.UpdateWallLoadingHeight();
				this._geometry.UpdateSideRailsLoads();
				this._geometry.InvokeGeometryChangedEvent();
			}
		}

		private SideRailsGeometry _geometry;

		private double _height;

		public SideRailsRow(SideRailsGeometry geometry, int index, double height)
		{
			this._geometry = geometry;
			this.Index = index;
			this._height = height;
		}

		public SideRailsRow Copy(SideRailsGeometry geometry)
		{
			SideRailsRow sideRailsRow = (SideRailsRow)this.MemberwiseClone();
			sideRailsRow._geometry = geometry;
			return sideRailsRow;
		}

		internal void SetHeight(double value)
		{
			this._height = value;
		}
	}
}
