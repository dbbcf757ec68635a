/*
 * Builds one WLTDataRow with regions CF, A, B and C. Each region is a column of seven [key, value]
 * pairs keyed 0 to 30 in steps of 5.
 */
namespace Pelvilor.DataModel.Wind
{
	public class WindLoadTableShedCounterPressure
	{
		public WLTDataRow Data { get; set; }

		public WindLoadTableShedCounterPressure()
		{
			Data = new WLTDataRow();

			var CF = new WLTRegionSingleData();
			// Values rise with the key in every region of this row; CF goes from 0.2 at key 0 to
			// 1.2 at key 30.
			CF.Column.AddValues(new[]{new[]{0d, 0.2}, new[]{5.0, 0.4}, new[]{10.0, 0.5}, new[]{15.0 ,0.7}, new[]{20.0, 0.8}, new[]{25.0, 1.0}, new[]{30.0, 1.2}});
			Data.Regions.Add(TypeRegion.CF, CF);

			var A = new WLTRegionSingleData();
			A.Column.AddValues(new[]{new[]{0.0 ,0.5}, new[]{5.0 ,0.8}, new[]{10.0 ,1.2}, new[]{15.0, 1.4}, new[]{20.0 ,1.7}, new[]{25.0 ,2.0}, new[]{30.0 ,2.2}});
			Data.Regions.Add(TypeRegion.A, A);

			var B = new WLTRegionSingleData();
			B.Column.AddValues(new[]{new[]{0.0 ,1.8}, new[]{5.0 ,2.1}, new[]{10.0, 2.4}, new[]{15.0 ,2.7}, new[]{20.0 ,2.9}, new[]{25.0, 3.1}, new[]{30.0, 3.2}});
			Data.Regions.Add(TypeRegion.B, B);

			var C = new WLTRegionSingleData();
			C.Column.AddValues(new[]{new[]{0.0, 1.1}, new[]{5.0 ,1.3}, new[]{10.0 ,1.6}, new[]{15.0 ,1.8}, new[]{20.0, 2.1}, new[]{25.0 ,2.3}, new[]{30.0, 2.4}});

			Data.Regions.Add(TypeRegion.C, C);
		}
	}
}
