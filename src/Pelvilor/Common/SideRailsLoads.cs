/*
 * Collects the sub-rows that one rail load spans, whether the load sits above a hole or ends at a
 * stiffener, and its height as the sum of those rows' shared heights.
 */
using System.Collections.Generic;

namespace Pelvilor.Common
{
	public class SideRailsLoads
	{
		public bool AboveHole
		{
			get;
			set;
		}

		public bool HasStiffener
		{
			get;
			set;
		}

		public double Height
		{
			get;
			set;
		}

		public List<SideRailsSubRow> SubRows
		{
			get;
			set;
		} = new List<SideRailsSubRow>();

		private readonly SideRailsGeometry _geometry;

		public SideRailsLoads(SideRailsGeometry geometry)
		{
			this._geometry = geometry;
		}

		internal void UpdateHeight()
		{
			foreach (SideRailsSubRow subRow in this.SubRows)
			{
				// Height adds onto its current value, so this runs once, on a freshly built load.
				this.Height = this.Height + this._geometry.Rows[subRow.Index].Height;
			}
		}
	}
}
