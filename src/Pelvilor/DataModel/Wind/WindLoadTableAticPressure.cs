
namespace Pelvilor.DataModel.Wind
{
	/// <summary>
	/// Coefficient table for parapets, one row per region A to D, built once in the constructor.
	/// </summary>
	public class WindLoadTableAticPressure
	{
		public WLTDataRow DataWith { get; set; }
		public WLTDataRow DataWithOut { get; set; }

		public WindLoadTableAticPressure()
		{
			// Both rows must exist before regions are added, since every region goes into both.
			DataWith = new WLTDataRow();
			DataWithOut = new WLTDataRow();
			
			var with = new WLTRegionSingleData();
			// The "with" row holds a single point per region at x = 1, so it gives one value and
			// nothing to interpolate between.
			with.Column.AddValues(new[]{new[]{1d , 2.1}});
			DataWith.Regions.Add(TypeRegion.A, with);
							
			var without = new WLTRegionSingleData();
			// The "without" row has three points per region at x = 3, 5 and 10; region A rises
			// from 2.3 to 3.4 across that span.
			without.Column.AddValues(new[]{new[]{3d, 2.3}, new[]{5d, 2.9}, new[]{10d, 3.4}});
			DataWithOut.Regions.Add(TypeRegion.A, without);

			var with1 = new WLTRegionSingleData();
			with1.Column.AddValues(new[]{new[]{1d , 1.8}});
			DataWith.Regions.Add(TypeRegion.B, with1);
							
			var without1 = new WLTRegionSingleData();
			without1.Column.AddValues(new[]{new[]{3d, 1.4}, new[]{5d, 1.8}, new[]{10d, 2.1}});
			DataWithOut.Regions.Add(TypeRegion.B, without1);

			var with2 = new WLTRegionSingleData();
			with2.Column.AddValues(new[]{new[]{1d , 1.4}});
			DataWith.Regions.Add(TypeRegion.C, with2);
							
			var without2 = new WLTRegionSingleData();
			without2.Column.AddValues(new[]{new[]{3d, 1.2}, new[]{5d, 1.4}, new[]{10d, 1.7}});
			DataWithOut.Regions.Add(TypeRegion.C, without2);

			var with3 = new WLTRegionSingleData();
			with3.Column.AddValues(new[]{new[]{1d , 1.2}});
			DataWith.Regions.Add(TypeRegion.D, with3);
							
			var without3 = new WLTRegionSingleData();
			// Region D gives 1.2 at every point, so its value never depends on x.
			without3.Column.AddValues(new[]{new[]{3d, 1.2}, new[]{5d, 1.2}, new[]{10d, 1.2}});
			DataWithOut.Regions.Add(TypeRegion.D, without3);
		}
	}
}
