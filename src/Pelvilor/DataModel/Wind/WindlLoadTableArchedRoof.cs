/*
 * Builds one WLTDataForArch holding regions A0 to A3, Aminus0 to Aminus3, B and C. Each region is
 * a short column of [key, value] pairs with keys between 0 and 1.
 */
namespace Pelvilor.DataModel.Wind
{
	public class WindlLoadTableArchedRoof
	{
		public WLTDataForArch Data { get; set; }

		public WindlLoadTableArchedRoof()
		{
			Data = new WLTDataForArch();
			
			var A0 = new WLTRegionSingleData();
			A0.Column.AddValues(new[]{new[]{0d, 0.0}, new[]{0.5d, 0.8d}});
			Data.Regions.Add(TypeRegion.A0, A0);

			var A1 = new WLTRegionSingleData();
			A1.Column.AddValues(new[]{new[]{0d, -0.7}, new[]{0.1d, -1.2}, new[]{0.2d, -1.2}});
			Data.Regions.Add(TypeRegion.A1, A1);

			var A2 = new WLTRegionSingleData();
			// A2 and A3 meet at (0.3, 0.26666667), which is 0.8 divided by 3. With A2 starting at
			// (0.2, 0) and A3 ending at (0.5, 0.8), each step has slope 8/3, so the two columns
			// form one straight segment.
			A2.Column.AddValues(new[]{new[]{0.2d, 0.0}, new[]{0.3d, 0.26666667d}});
			Data.Regions.Add(TypeRegion.A2, A2);

			var A3 = new WLTRegionSingleData();
			A3.Column.AddValues(new[]{new[]{0.3d, 0.26666667}, new[]{0.5d, 0.8d}});
			Data.Regions.Add(TypeRegion.A3, A3);

			var Aminus0 = new WLTRegionSingleData();
			// Aminus0 and Aminus1 repeat the A0 and A1 pairs exactly.
			Aminus0.Column.AddValues(new[]{new[]{0d, 0.0}, new[]{0.5d, 0.8}});
			Data.Regions.Add(TypeRegion.Aminus0, Aminus0);

			var Aminus1 = new WLTRegionSingleData();
			Aminus1.Column.AddValues(new[]{new[]{0d, -0.7}, new[]{0.1d, -1.2}, new[]{0.2d, -1.2}});
			Data.Regions.Add(TypeRegion.Aminus1, Aminus1);

			var Aminus2 = new WLTRegionSingleData();
			Aminus2.Column.AddValues(new[]{new[]{0.2d, -1.2}, new[]{0.3d, -0.3}});
			Data.Regions.Add(TypeRegion.Aminus2, Aminus2);

			var Aminus3 = new WLTRegionSingleData();
			Aminus3.Column.AddValues(new[]{new[]{0.3d, 0.266667}, new[]{0.5d, 0.8}});
			Data.Regions.Add(TypeRegion.Aminus3, Aminus3);

			var B = new WLTRegionSingleData();
			// B and C are the only regions with keys up to 1; both start at -0.7 at key 0, and B
			// reaches -1.2 by 0.5 while C reaches -0.4 by 0.1.
			B.Column.AddValues(new[]{new[]{0d, -0.7}, new[]{0.5d, -1.2}, new[]{1d, -1.2}});
			Data.Regions.Add(TypeRegion.B, B);

			var C = new WLTRegionSingleData();
			C.Column.AddValues(new[]{new[]{0d, -0.7}, new[]{0.1d, -0.4}, new[]{1d, -0.4}});
			Data.Regions.Add(TypeRegion.C, C);
		}
	}
}
