/*
 * One side of the wall's rail layout: its own column widths, a hole and stiffener flag for each
 * shared row, and the loading height and loads derived from them. UpdateLoadingHeight and
 * UpdateLoads must rerun whenever rows or flags change, which the owning geometry's
 * UpdateWallLoadingHeight does for every sub-geometry. SetLoadingHeight works backwards, reshaping
 * the shared rows until this sub-geometry's loading height reaches a target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.Common
{
	public class SideRailsSubGeometry
	{
		public SideRailsColumn[] Columns
		{
			get;
			private set;
		}

		public SideRailsSubRow[] SubRows
		{
			get;
			private set;
		}

		public double LoadingHeight
		{
			get;
			private set;
		}

		public List<SideRailsLoads> Loads
		{
			get;
			private set;
		}

		private SideRailsGeometry _geometry;

		/// <summary>
		/// Number of rows from index 0 that UpdateLoadingHeight walked, including the hole or
		/// stiffened row it stopped at. SetLoadingHeight grows these rows and shrinks the rest.
		/// </summary>
		private int _loadingHeightRowCount;

		public SideRailsSubGeometry(SideRailsGeometry geometry)
		{
			this._geometry = geometry;
		}

		public SideRailsSubGeometry Copy(SideRailsGeometry geometry)
		{
			// The clone is pointed at the new geometry and given new columns and sub-rows owned by
			// it. It then gets fresh loads built from those sub-rows, so it shares no lists with
			// the original.
			SideRailsSubGeometry sideRailsSubGeometry = (SideRailsSubGeometry)this.MemberwiseClone();
			sideRailsSubGeometry._geometry = geometry;
			sideRailsSubGeometry.Columns = this.Columns.Select<SideRailsColumn, SideRailsColumn>((SideRailsColumn x) => x.Copy(geometry, sideRailsSubGeometry)).ToArray<SideRailsColumn>();
			sideRailsSubGeometry.SubRows = this.SubRows.Select<SideRailsSubRow, SideRailsSubRow>((SideRailsSubRow x) => x.Copy(geometry, sideRailsSubGeometry)).ToArray<SideRailsSubRow>();
			sideRailsSubGeometry.UpdateLoads();
			return sideRailsSubGeometry;
		}

		public SideRailsSubRow GetSubRow(SideRailsRow row)
		{
			return this.SubRows[row.Index];
		}

		public void SetLoadingHeight(double value)
		{
			SideRailsRow[] loadingRows = Enumerable.Range(0, this._loadingHeightRowCount).Select<int, SideRailsRow>((int x) => this._geometry.Rows[x]).ToArray<SideRailsRow>();
			SideRailsRow[] remainingRows = Enumerable.Range(this._loadingHeightRowCount, this._geometry.Rows.Length - this._loadingHeightRowCount).Select<int, SideRailsRow>((int x) => this._geometry.Rows[x]).ToArray<SideRailsRow>();
			// The change is doubled here, as the loading height is half its rows when they end at a
			// stiffener. Rows are shared, so every sub-geometry's loading height and loads are then
			// recomputed from them, as the row Height setter does. With five rows
			// of 1.6 stiffened at index 1 (loading height 1.6), setting 2.0 makes two rows 2.0 and
			// three rows about 1.333.
			double height = (value - this.LoadingHeight) * 2;
			height = SideRailsGeometry.SolveChange(height, 0.5, 4, (
				from x in loadingRows
				select x.Height).ToArray<double>(), (
				from x in remainingRows
				select x.Height).ToArray<double>());
			// The loading rows share the change evenly and the remaining rows give it back evenly,
			// so the wall height stays the same.
			double growthPerLoadingRow = height / loadingRows.Length;
			double shrinkPerRemainingRow = height / (this._geometry.Rows.Length - this._loadingHeightRowCount);
			SideRailsRow[] rowsToGrow = loadingRows;
			for (int i = 0; i < rowsToGrow.Length; i++)
			{
				SideRailsRow loadingRow = rowsToGrow[i];
				loadingRow.SetHeight(loadingRow.Height + growthPerLoadingRow);
			}
			SideRailsRow[] rowsToShrink = remainingRows;
			for (int i = 0; i < rowsToShrink.Length; i++)
			{
				SideRailsRow remainingRow = rowsToShrink[i];
				remainingRow.SetHeight(remainingRow.Height - shrinkPerRemainingRow);
			}
			this._geometry.UpdateWallLoadingHeight();
			this._geometry.UpdateSideRailsLoads();
			this._geometry.InvokeGeometryChangedEvent();
		}

		internal void InitColumns(int count)
		{
			this.Columns = new SideRailsColumn[count];
			for (int i = 0; i < count; i++)
			{
				// Every column starts at an even share of the geometry's current total width, and
				// earlier widths are discarded.
				this.Columns[i] = new SideRailsColumn(this, this._geometry, i, this._geometry.Width / count);
			}
		}

		/// <summary>
		/// Scales every column by the same factor so that the widths add up to width; returns
		/// the new total.
		/// </summary>
		internal double RescaleColumns(double width)
		{
			double total = this.Columns.Sum(x => x.Width);
			foreach (SideRailsColumn column in this.Columns)
			{
				// With widths 2, 2, 2 and a target of 9, each becomes 3. If all widths are zero,
				// the target is split evenly. The 0.5 to 4 column limits are not applied here.
				column.SetWidth(total > 0 ? column.Width * width / total : width / this.Columns.Length);
			}
			return this.Columns.Sum(x => x.Width);
		}

		internal void InitRows(int count)
		{
			this.SubRows = new SideRailsSubRow[count];
			for (int i = 0; i < count; i++)
			{
				this.SubRows[i] = new SideRailsSubRow(this._geometry, this, i);
			}
		}

		internal void UpdateLoadingHeight()
		{
			this.LoadingHeight = 0;
			this._loadingHeightRowCount = 0;
			// Walks the rows from index 0. Rows of 1.6 with a hole at index 2 give 3.2 over three
			// rows. If the row at index 1 is stiffened instead, 3.2 is halved to 1.6 over two
			// rows. With neither, all rows are summed.
			foreach (SideRailsRow rowRow in this._geometry.Rows)
			{
				SideRailsSubRow subRow = this.GetSubRow(rowRow);
				this._loadingHeightRowCount = this._loadingHeightRowCount + 1;
				if (subRow.IsHole)
				{
					break;
				}
				this.LoadingHeight = this.LoadingHeight + rowRow.Height;
				if (subRow.IsStiffened)
				{
					this.LoadingHeight = this.LoadingHeight / 2;
					break;
				}
			}
		}

		internal void UpdateLoads()
		{
			List<SideRailsSubRow> sideRailsSubRows = new List<SideRailsSubRow>();
			List<SideRailsLoads> sideRailsLoads = new List<SideRailsLoads>();
			SideRailsSubRow[] subRows = this.SubRows;
			for (int i = 0; i < subRows.Length; i++)
			{
				SideRailsSubRow sideRailsSubRow = subRows[i];
				// A hole closes the group before it, which is marked as above a hole, and then
				// opens the next group itself.
				if (sideRailsSubRow.IsHole)
				{
					sideRailsLoads.AddRange(this.CalculateLoadsSubsection(sideRailsSubRows, true));
					sideRailsSubRows.Clear();
				}
				sideRailsSubRows.Add(sideRailsSubRow);
			}
			if (sideRailsSubRows.Count > 0)
			{
				sideRailsLoads.AddRange(this.CalculateLoadsSubsection(sideRailsSubRows, false));
			}
			foreach (SideRailsLoads sideRailsLoad in sideRailsLoads)
			{
				sideRailsLoad.UpdateHeight();
			}
			this.Loads = sideRailsLoads;
		}

		private List<SideRailsLoads> CalculateLoadsSubsection(List<SideRailsSubRow> subRows, bool aboveHole)
		{
			List<SideRailsLoads> sideRailsLoads = new List<SideRailsLoads>();
			SideRailsLoads sideRailsLoad = new SideRailsLoads(this._geometry)
			{
				AboveHole = aboveHole
			};
			foreach (SideRailsSubRow subRow in subRows)
			{
				sideRailsLoad.SubRows.Add(subRow);
				// A load is cut after each stiffened row that is not a hole. Rows 0 to 4 stiffened
				// at 1 and 3 give loads of rows 0–1 and 2–4, since the trailing row 4 joins the
				// last load. Without any stiffener, the whole group is one load.
				if (!subRow.IsStiffened || subRow.IsHole)
				{
					continue;
				}
				sideRailsLoad.HasStiffener = true;
				sideRailsLoads.Add(sideRailsLoad);
				sideRailsLoad = new SideRailsLoads(this._geometry)
				{
					AboveHole = aboveHole
				};
			}
			if (sideRailsLoad.SubRows.Count > 0)
			{
				if (sideRailsLoads.Count == 0)
				{
					sideRailsLoads.Add(sideRailsLoad);
				}
				else
				{
					sideRailsLoads[sideRailsLoads.Count - 1].SubRows.AddRange(sideRailsLoad.SubRows);
				}
			}
			return sideRailsLoads;
		}
	}
}
