/*
 * Carries a sub-geometry's hole and stiffener flags for the row at Index, while the row's height
 * lives in the shared SideRailsRow.
 */
namespace Pelvilor.Common
{
	public class SideRailsSubRow
	{
		public int Index
		{
			get;
			private set;
		}

		public bool IsHole
		{
			get
			{
				return this._isHole;
			}
			set
			{
				this._isHole = value;
				// Recomputes the loading heights and loads of every sub-geometry, not just this
				// one. Rail loading widths are left as they are, since they depend only on row
				// heights and the eaves beam.
				this._geometry.UpdateWallLoadingHeight();
				this._geometry.InvokeGeometryChangedEvent();
			}
		}

		public bool IsStiffened
		{
			get
			{
				return this._isStiffened;
			}
			set
			{
				this._isStiffened = value;
				this._geometry.UpdateWallLoadingHeight();
				this._geometry.InvokeGeometryChangedEvent();
			}
		}

		public SideRailsSubGeometry SubGeometry
		{
			get;
			private set;
		}

		private bool _isHole;

		private bool _isStiffened;

		private SideRailsGeometry _geometry;

		public SideRailsSubRow(SideRailsGeometry geometry, SideRailsSubGeometry subGeometry, int index)
		{
			this._geometry = geometry;
			this.SubGeometry = subGeometry;
			this.Index = index;
		}

		public SideRailsSubRow Copy(SideRailsGeometry geometry, SideRailsSubGeometry subGeometry)
		{
			SideRailsSubRow sideRailsSubRow = (SideRailsSubRow)this.MemberwiseClone();
			sideRailsSubRow._geometry = geometry;
			sideRailsSubRow.SubGeometry = subGeometry;
			return sideRailsSubRow;
		}
	}
}
