/*
 * Builds a WLTDataRowForMultiColumn with regions CF, A, B and C, each holding triples instead of
 * pairs. Each triple is [first key, second key, value]. First keys run 0 to 30 in steps of 5, and
 * each first key appears twice, with second key 0 and then 1, which gives 14 triples per region.
 */
namespace Pelvilor.DataModel.Wind
{
	public class WindLoadTableShedCounterSuction
	{
		public WLTDataRowForMultiColumn Data { get; set; }

		public WindLoadTableShedCounterSuction()
		{
			Data = new WLTDataRowForMultiColumn();

			var CF = new WLTRegionSingleDataMultiColumn();
			// Triples are ordered by first key, with second key 0 before 1; at first key 0, CF
			// gives -0.5 for second key 0 and -1.3 for second key 1.
			CF.Column.AddValues(new[]{new[]{0d, 0.0, -0.5}, new[]{0d, 1d, -1.3d}, new[]{5d, 0.0, -0.7}, new[]{5.0 ,1.0 ,-1.4}, new[]{10.0 ,0.0 ,-0.9}, new[]{10.0 ,1.0 ,-1.4},
			                          new[]{15.0 ,0.0 ,-1.1}, new[]{15.0 ,1.0 ,-1.4}, new[]{20.0 ,0.0 ,-1.3}, new[]{20.0 ,1.0 ,-1.4}, new[]{25.0 ,0.0 ,-1.6}, new[]{25.0 ,1.0 ,-1.4},
			                          new[]{30.0 ,0.0 ,-1.8}, new[]{30.0 ,1.0 ,-1.4}});
			Data.Regions.Add(TypeRegion.CF, CF);

			var A = new WLTRegionSingleDataMultiColumn();
			// In A, second key 1 has the larger magnitude up to first key 10 (-2.1 against -1.5),
			// but from 15 on second key 0 does (-1.8 against -1.6), so neither column bounds the
			// other.
			A.Column.AddValues(new[]{new[]{0.0 ,0.0 ,-0.6}, new[]{0.0 ,1.0 ,-1.5}, new[]{5.0 ,0.0 ,-1.1}, new[]{5.0 ,1.0 ,-1.6},  new[]{10.0, 0.0, -1.5},
			                          new[]{10.0 ,1.0 ,-2.1}, new[]{15.0 ,0.0 ,-1.8}, new[]{15.0 ,1.0 ,-1.6}, new[]{20.0 ,0.0 ,-2.2}, new[]{20.0 ,1.0 ,-1.6}, new[]{25.0 ,0.0 ,-2.6},
			                          new[]{25.0 ,1.0 ,-1.6}, new[]{30.0 ,0.0 ,-2.6}, new[]{30.0 ,1.0 ,-1.5}});
			Data.Regions.Add(TypeRegion.A, A);

			var B = new WLTRegionSingleDataMultiColumn();
			// B switches the same way later: at 20 second key 1 is still more negative (-2.9
			// against -2.8), and at 25 it is not (-2.5 against -3.2).
			B.Column.AddValues(new[]{new[]{0.0 ,0.0 ,-1.3}, new[]{0.0 ,1.0 ,-1.8}, new[]{5.0 ,0.0, -1.7}, new[]{5.0 ,1.0 ,-2.2}, new[]{10.0 ,0.0 ,-2.0}, new[]{10.0 ,1.0 ,-2.6},
			                          new[]{15.0 ,0.0 ,-2.4}, new[]{15.0 ,1.0 ,-2.9}, new[]{20.0 ,0.0 ,-2.8}, new[]{20.0 ,1.0 ,-2.9}, new[]{25.0 ,0.0 ,-3.2}, new[]{25.0 ,1.0 ,-2.5},
			                          new[]{30.0 ,0.0 ,-3.8}, new[]{30.0 ,1.0 ,-2.2}});
			Data.Regions.Add(TypeRegion.B, B);

			var C = new WLTRegionSingleDataMultiColumn();
			C.Column.AddValues(new[]{new[]{0.0 ,0.0 ,-1.4}, new[]{0.0 ,1.0 ,-2.2}, new[]{5.0 ,0.0 ,-1.8}, new[]{5.0 ,1.0 ,-2.5}, new[]{10.0 ,0.0 ,-2.1}, new[]{10.0 ,1.0 ,-2.7},
			                          new[]{15.0 ,0.0 ,-2.5}, new[]{15.0 ,1.0 ,-3.0}, new[]{20.0 ,0.0 ,-2.9}, new[]{20.0 ,1.0 ,-3.0}, new[]{25.0 ,0.0 ,-3.2}, new[]{25.0 ,1.0 ,-2.8},
			                          new[]{30.0 ,0.0 ,-3.6}, new[]{30.0 ,1.0 ,-2.7}});
			Data.Regions.Add(TypeRegion.C, C);
		}
	}
}
