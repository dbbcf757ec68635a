/*
 * Holds one column width of a sub-geometry and lets a width edit move width between it and a
 * neighbouring column, so the sub-geometry's total width stays the same. Edits go through
 * SideRailsGeometry.SolveChange to keep both columns between 0.5 and 4, and then raise the owning
 * geometry's change event. SetWidth writes the width without either step, for rescaling and
 * loading stored data.
 */
namespace Pelvilor.Common
{
	public class SideRailsColumn
	{
		public int Index
		{
			get;
		}

		public double Width
		{
			get
			{
				return this._width;
			}
			set
			{
				double widthChange = System.Math.Max(value, 0.5) - this._width;
				if (this._subGeometry.Columns.Length < 2)
				{
					// A lone column has no neighbour to absorb the change, so its width stays as it is.
					return;
				}
				// The neighbour is the next column, or the previous one when this is the last
				// column.
				SideRailsColumn sideRailsColumn = (this.Index == this._subGeometry.Columns.Length - 1 ? this._subGeometry.Columns[this.Index - 1] : this._subGeometry.Columns[this.Index + 1]);
				// With widths 2, 2, 2 and column 0 set to 5, the change of 3 is cut to 1.5, giving
				// 3.5 and 0.5.
				widthChange = SideRailsGeometry.SolveChange(widthChange, 0.5, 4, new double[] { this._width }, new double[] { sideRailsColumn._width });
				sideRailsColumn._width = sideRailsColumn._width - widthChange;
				this._width = this._width + widthChange;
				this._geometry.InvokeGeometryChangedEvent();
			}
		}

		private SideRailsSubGeometry _subGeometry;

		private SideRailsGeometry _geometry;

		private double _width;

		public SideRailsColumn(SideRailsSubGeometry subGeometry, SideRailsGeometry geometry, int index, double width)
		{
			this._subGeometry = subGeometry;
			this._geometry = geometry;
			this.Index = index;
			this._width = width;
		}

		public SideRailsColumn Copy(SideRailsGeometry geometry, SideRailsSubGeometry subGeometry)
		{
			SideRailsColumn sideRailsColumn = (SideRailsColumn)this.MemberwiseClone();
			sideRailsColumn._geometry = geometry;
			sideRailsColumn._subGeometry = subGeometry;
			return sideRailsColumn;
		}

		internal void SetWidth(double value)
		{
			this._width = value;
		}
	}
}
