/*
 * Builds one WLTDataRow with regions CF, A, B, C and D. Each region is a column of ten [key,
 * value] pairs with keys -20, -15, -10, -5, 5, 10, 15, 20, 25 and 30.
 */
namespace Pelvilor.DataModel.Wind
{
	public class WindLoadTableShedSaddlePressure
	{
		public WLTDataRow Data { get; set; }

		public WindLoadTableShedSaddlePressure()
		{
			Data = new WLTDataRow();

			var CF = new WLTRegionSingleData();
			// No pair is keyed 0: the keys jump from -5 to 5, a gap of 10 where the others step by
			// 5, and CF has 0.3 on both sides of the gap.
			CF.Column.AddValues(new[]{new[]{-20d, 0.7}, new[]{-15d, 0.5}, new[]{-10d, 0.4}, new[]{-5d, 0.3}, new[]{5d, 0.3}, new[]{10d, 0.4}, new[]{15d, 0.4}, new[]{20d, 0.6}, new[]{25d, 0.7}, new[]{30d, 0.9}});
			Data.Regions.Add(TypeRegion.CF, CF);

			var A = new WLTRegionSingleData();
			A.Column.AddValues(new[]{new[]{-20d, 0.8}, new[]{-15d, 0.6}, new[]{-10d, 0.6}, new[]{-5d, 0.5}, new[]{5d, 0.6}, new[]{10d, 0.7}, new[]{15d, 0.9}, new[]{20d, 1.1}, new[]{25d, 1.2}, new[]{30d, 1.3}});
			Data.Regions.Add(TypeRegion.A, A);

			var B = new WLTRegionSingleData();
			B.Column.AddValues(new[]{new[]{-20d, 1.6}, new[]{-15d, 1.5}, new[]{-10d, 1.4}, new[]{-5d, 1.5}, new[]{5d, 1.8}, new[]{10d, 1.8}, new[]{15d, 1.9}, new[]{20d, 1.9}, new[]{25d, 1.9}, new[]{30d, 1.9}});
			Data.Regions.Add(TypeRegion.B, B);

			var C = new WLTRegionSingleData();
			C.Column.AddValues(new[]{new[]{-20d, 0.6}, new[]{-15d, 0.7}, new[]{-10d, 0.8}, new[]{-5d, 0.8}, new[]{5d, 1.3}, new[]{10d, 1.4}, new[]{15d, 1.4}, new[]{20d, 1.5}, new[]{25d, 1.6}, new[]{30d, 1.6}});
			Data.Regions.Add(TypeRegion.C, C);

			var D = new WLTRegionSingleData();
			// D falls from 1.7 at -20 to 0.4 at 5, stays at 0.4 through 20, then rises to 0.7 at
			// 30.
			D.Column.AddValues(new[]{new[]{-20d, 1.7}, new[]{-15d, 1.4}, new[]{-10d, 1.1}, new[]{-5d, 0.8}, new[]{5d, 0.4}, new[]{10d, 0.4}, new[]{15d, 0.4}, new[]{20d, 0.4}, new[]{25d, 0.5}, new[]{30d, 0.7}});
			Data.Regions.Add(TypeRegion.D, D);
		}
	}
}
