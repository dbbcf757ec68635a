/*
 * Models a side-rail wall as rows with shared heights and one or two sub-geometries, each with its
 * own columns and per-row hole and stiffener flags. Public setters rebuild or rescale rows or
 * columns, recompute loading heights, loads and rail loading widths, and then raise
 * GeometryChangedEvent. Rows and sub-geometries must exist before any of these recalculations run,
 * which fixes the call order in both constructors, Copy and Convert. GetDataModel and the data
 * constructor carry the layout to and from SideRailsGeometryData.
 */
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.SideRails;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.Common
{
	public partial class SideRailsGeometry
	{
		public SideRailsRow[] Rows
		{
			get;
			private set;
		}

		public SideRailsSubGeometry[] SubGeometries
		{
			get;
			private set;
		}

		public int RowCount
		{
			get
			{
				return this.Rows.Length;
			}
			set
			{
				// Rebuilds every row at an even share of the current height and gives each
				// sub-geometry fresh sub-rows, so all holes and stiffeners are cleared.
				this.InitRows(value);
				this.InvokeGeometryChangedEvent();
			}
		}

		public int ColumnCount
		{
			get
			{
				return this.SubGeometries[0].Columns.Length;
			}
			set
			{
				SideRailsSubGeometry[] subGeometries = this.SubGeometries;
				for (int i = 0; i < subGeometries.Length; i++)
				{
					subGeometries[i].InitColumns(value);
				}
				this.InvokeGeometryChangedEvent();
			}
		}

		public double Width
		{
			get
			{
				return this._width;
			}
			set
			{
				double rescaledWidth = 0;
				SideRailsSubGeometry[] subGeometries = this.SubGeometries;
				for (int i = 0; i < subGeometries.Length; i++)
				{
					// Each sub-geometry is scaled to the same target, and the total of the last
					// one becomes the stored width.
					rescaledWidth = subGeometries[i].RescaleColumns(value);
				}
				this._width = rescaledWidth;
				this.InvokeGeometryChangedEvent();
			}
		}

		public double Height
		{
			get
			{
				return this._height;
			}
			set
			{
				this.RescaleRows(value);
				this.InvokeGeometryChangedEvent();
			}
		}

		public double WallLoadingHeight
		{
			get
			{
				return this.WallLoadingHeightSubGeometry.LoadingHeight;
			}
		}

		public SideRailsSubGeometry WallLoadingHeightSubGeometry
		{
			get;
			private set;
		}

		public List<double> SideRailsLoadingGroupsWidth
		{
			get;
			private set;
		}

		public List<int> SideRailsLoadingGroups
		{
			get;
			private set;
		}

		public bool HasEavesBeam
		{
			get
			{
				return this._eavesBeam;
			}
			set
			{
				this._eavesBeam = value;
				this.UpdateSideRailsLoads();
				this.InvokeGeometryChangedEvent();
			}
		}

		public TalvedexSystem TalvedexSystem
		{
			get;
			private set;
		}

		private double _width;

		private double _height;

		private bool _eavesBeam;

		public event System.Action GeometryChangedEvent;

		public SideRailsGeometry(TalvedexSystem talvedexSystem)
		{
			this.TalvedexSystem = talvedexSystem;
			// Height and width are set before rows and columns are built, because both take even
			// shares of them.
			this._height = 8;
			this._width = 6;
			this.InitSubGeometries();
			this.InitRows(5);
			this.InitColumns(3);
			this.UpdateWallLoadingHeight();
			this.UpdateSideRailsLoads();
		}

		public SideRailsGeometry(TalvedexSystem talvedexSystem, SideRailsGeometryData data)
		{
			this.TalvedexSystem = talvedexSystem;
			this._eavesBeam = data.HasEavesBeam;
			// Total height and width are taken from the first sub-geometry's data. The data needs
			// at least as many sub-geometries as this system creates, since the loops below index
			// it by this instance's count.
			this._height = data.SubGeometries[0].Rows.Select<SideRailsRowData, double>((SideRailsRowData x) => x.Height).Sum();
			this._width = data.SubGeometries[0].Columns.Select<SideRailsColumnData, double>((SideRailsColumnData x) => x.Width).Sum();
			this.InitSubGeometries();
			this.InitRows(data.SubGeometries[0].Rows.Length);
			this.InitColumns(data.SubGeometries[0].Columns.Length);
			for (int i = 0; i < this.RowCount; i++)
			{
				// SetHeight skips the neighbour trade that the Height setter does, so stored
				// heights are taken as they are.
				this.Rows[i].SetHeight(data.SubGeometries[0].Rows[i].Height);
			}
			for (int i = 0; i < this.SubGeometries.Length; i++)
			{
				for (int j = 0; j < this.RowCount; j++)
				{
					this.SubGeometries[i].SubRows[j].IsHole = data.SubGeometries[i].Rows[j].IsHole;
					this.SubGeometries[i].SubRows[j].IsStiffened = data.SubGeometries[i].Rows[j].IsStiffened;
				}
				for (int j = 0; j < this.ColumnCount; j++)
				{
					this.SubGeometries[i].Columns[j].SetWidth(data.SubGeometries[i].Columns[j].Width);
				}
			}
			this.UpdateWallLoadingHeight();
			this.UpdateSideRailsLoads();
		}

		public SideRailsGeometry Copy()
		{
			SideRailsGeometry sideRailsGeometry = (SideRailsGeometry)this.MemberwiseClone();
			// A shallow clone would share rows and sub-geometries with this instance, so both are
			// copied and pointed at the clone. The recalculations that follow give the clone its
			// own loading lists and its own loading-height sub-geometry. Subscribers to
			// GeometryChangedEvent carry over with the clone.
			sideRailsGeometry.Rows = this.Rows.Select<SideRailsRow, SideRailsRow>((SideRailsRow x) => x.Copy(sideRailsGeometry)).ToArray<SideRailsRow>();
			sideRailsGeometry.SubGeometries = (
				from x in this.SubGeometries
				select x.Copy(sideRailsGeometry)).ToArray<SideRailsSubGeometry>();
			sideRailsGeometry.UpdateWallLoadingHeight();
			sideRailsGeometry.UpdateSideRailsLoads();
			return sideRailsGeometry;
		}

		public SideRailsGeometry Convert(TalvedexSystem talvedexSystem)
		{
			SideRailsGeometry sideRailsGeometry = this.Copy();
			sideRailsGeometry.TalvedexSystem = talvedexSystem;
			// Continuous keeps only the first sub-geometry, and Cleats keeps the first plus a
			// blank one; any other system keeps the copies as they are.
			if (sideRailsGeometry.TalvedexSystem == TalvedexSystem.Continuous)
			{
				sideRailsGeometry.SubGeometries = new SideRailsSubGeometry[] { this.SubGeometries[0].Copy(sideRailsGeometry) };
			}
			else if (sideRailsGeometry.TalvedexSystem == TalvedexSystem.Cleats)
			{
				sideRailsGeometry.SubGeometries = new SideRailsSubGeometry[] { this.SubGeometries[0].Copy(sideRailsGeometry), new SideRailsSubGeometry(sideRailsGeometry) };
			}
			SideRailsSubGeometry[] subGeometries = sideRailsGeometry.SubGeometries;
			for (int i = 0; i < subGeometries.Length; i++)
			{
				SideRailsSubGeometry sideRailsSubGeometry = subGeometries[i];
				// Every sub-geometry is reset to even columns and to sub-rows without holes or
				// stiffeners; row heights are kept. A blank sub-geometry has no columns or
				// sub-rows until this runs.
				sideRailsSubGeometry.InitColumns(this.ColumnCount);
				sideRailsSubGeometry.InitRows(this.RowCount);
			}
			sideRailsGeometry.UpdateWallLoadingHeight();
			return sideRailsGeometry;
		}

		public SideRailsGeometryData GetDataModel()
		{
			// Row heights come from the shared rows, so each sub-geometry's data repeats them,
			// while flags and column widths are per sub-geometry.
			SideRailsSubGeometryData[] subGeometryData = this.SubGeometries.Select<SideRailsSubGeometry, SideRailsSubGeometryData>((SideRailsSubGeometry x) => new SideRailsSubGeometryData()
			{
				Rows = x.SubRows.Select<SideRailsSubRow, SideRailsRowData>((SideRailsSubRow y) => new SideRailsRowData()
				{
					Height = this.Rows[y.Index].Height,
					IsHole = y.IsHole,
					IsStiffened = y.IsStiffened
				}).ToArray<SideRailsRowData>(),
				Columns = x.Columns.Select<SideRailsColumn, SideRailsColumnData>((SideRailsColumn y) => new SideRailsColumnData()
				{
					Width = y.Width
				}).ToArray<SideRailsColumnData>()
			}).ToArray<SideRailsSubGeometryData>();
			return new SideRailsGeometryData()
			{
				SubGeometries = subGeometryData,
				HasEavesBeam = this._eavesBeam
			};
		}

		private void InitRows(int count)
		{
			this.Rows = new SideRailsRow[count];
			for (int i = 0; i < count; i++)
			{
				// RowCount already reads the new array, so each row gets the height divided by
				// count; for example, 8 over 5 rows gives 1.6.
				this.Rows[i] = new SideRailsRow(this, i, this._height / RowCount);
			}
			SideRailsSubGeometry[] subGeometries = this.SubGeometries;
			for (int j = 0; j < subGeometries.Length; j++)
			{
				subGeometries[j].InitRows(count);
			}
			this.UpdateWallLoadingHeight();
			this.UpdateSideRailsLoads();
		}

		/// <summary>
		/// Scales every row by the same factor so that the heights add up to height, then
		/// recomputes the loading heights and loads.
		/// </summary>
		private void RescaleRows(double height)
		{
			double total = this.Rows.Sum(x => x.Height);
			foreach (SideRailsRow row in this.Rows)
			{
				// Rows 2, 2 and 4 scaled to 12 become 3, 3 and 6, because the 0.5 to 4 row limits
				// are not applied here. A zero total splits the height evenly.
				row.SetHeight(total > 0 ? row.Height * height / total : height / this.Rows.Length);
			}
			this._height = this.Rows.Sum(x => x.Height);
			this.UpdateWallLoadingHeight();
			this.UpdateSideRailsLoads();
		}

		private void InitColumns(int count)
		{
			SideRailsSubGeometry[] subGeometries = this.SubGeometries;
			for (int i = 0; i < subGeometries.Length; i++)
			{
				subGeometries[i].InitColumns(count);
			}
		}

		private void InitSubGeometries()
		{
			if (this.TalvedexSystem != TalvedexSystem.Cleats)
			{
				this.SubGeometries = new SideRailsSubGeometry[] { new SideRailsSubGeometry(this) };
				return;
			}
			if (this.TalvedexSystem == TalvedexSystem.Cleats)
			{
				this.SubGeometries = new SideRailsSubGeometry[] { new SideRailsSubGeometry(this), new SideRailsSubGeometry(this) };
			}
		}

		internal void UpdateWallLoadingHeight()
		{
			SideRailsSubGeometry[] subGeometries = this.SubGeometries;
			for (int i = 0; i < subGeometries.Length; i++)
			{
				subGeometries[i].UpdateLoadingHeight();
				subGeometries[i].UpdateLoads();
			}
			// Picks the sub-geometry with the largest loading height; on a tie the later one wins.
			this.WallLoadingHeightSubGeometry = this.SubGeometries.Aggregate<SideRailsSubGeometry>((SideRailsSubGeometry x, SideRailsSubGeometry y) => (x.LoadingHeight > y.LoadingHeight ? x : y));
		}

		internal void UpdateSideRailsLoads()
		{
			List<double> loadingWidths = new List<double>();
			// Without an eaves beam the top rail carries half the first row. Each rail between
			// rows carries half of each neighbouring row, and the last rail carries half the last
			// row. At least one row is needed. Five rows of 1.6 give 0.8, 1.6, 1.6, 1.6, 1.6, 0.8.
			if (!this.HasEavesBeam)
			{
				loadingWidths.Add(this.Rows[0].Height / 2);
			}
			for (int i = 0; i < this.Rows.Length - 1; i++)
			{
				loadingWidths.Add(this.Rows[i].Height / 2 + this.Rows[i + 1].Height / 2);
			}
			loadingWidths.Add(this.Rows[this.Rows.Length - 1].Height / 2);
			this.SideRailsLoadingGroupsWidth = new List<double>();
			this.SideRailsLoadingGroups = new List<int>();
			foreach (double loadingWidth in loadingWidths)
			{
				// A width within MathHelper.AlmostEqual of a listed width joins that width's
				// group. The example above gives widths 0.8 and 1.6 and groups 0, 1, 1, 1, 1, 0.
				int groupIndex = this.SideRailsLoadingGroupsWidth.FindIndex(new Predicate<double>((double x) => MathHelper.AlmostEqual(x, loadingWidth)));
				if (groupIndex == -1)
				{
					this.SideRailsLoadingGroupsWidth.Add(loadingWidth);
					groupIndex = this.SideRailsLoadingGroupsWidth.Count - 1;
				}
				this.SideRailsLoadingGroups.Add(groupIndex);
			}
		}

		internal void InvokeGeometryChangedEvent()
		{
			if (this.GeometryChangedEvent != null)
			{
				this.GeometryChangedEvent();
			}
		}

		internal static double SolveChange(double change, double min, double max, double[] valuesA, double[] valuesB)
		{
			// Each bound spreads the room of the tightest value over its array's length. min1 and
			// max1 keep every A value, grown by an even share of change, within min and max; max2
			// and min2 do the same for B as it shrinks. The change is clamped between these, and
			// the upper bound wins if they cross. An empty array gives bounds of zero.
			double min1 = valuesA.Length * (min - valuesA.DefaultIfEmpty<double>().Min());
			double max1 = valuesA.Length * (max - valuesA.DefaultIfEmpty<double>().Max());
			double max2 = valuesB.Length * (valuesB.DefaultIfEmpty<double>().Max() - max);
			double min2 = valuesB.Length * (valuesB.DefaultIfEmpty<double>().Min() - min);
			// For A of two rows at 1.6 and B of three at 1.6, the bounds run from -2.2 to 3.3, so
			// a change of 5 returns 3.3.
			return Math.Min(Math.Min(max1, min2), Math.Max(Math.Max(min1, max2), change));
		}
	}
}
