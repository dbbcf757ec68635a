/*
 * Builds a WLTDataRowForMultiColumn with regions CF, A, B, C and D, each a column of 20 [first
 * key, second key, value] triples. First keys are -20, -15, -10, -5, 5, 10, 15, 20, 25 and 30,
 * with no 0. Each first key appears twice, with second key 0 and then second key 1. Every value in
 * the table is negative.
 */
namespace Pelvilor.DataModel.Wind
{
	public class WindLoadTableShedSaddleSuction
	{
		public WLTDataRowForMultiColumn Data { get; set; }

		public WindLoadTableShedSaddleSuction()
		{
			Data = new WLTDataRowForMultiColumn();

			var CF = new WLTRegionSingleDataMultiColumn();
			// The leading -20 is an int literal, but the other elements are double, so the
			// implicitly typed array is double[] and the triple equals {-20.0, 0.0, -0.7}. CF has
			// -1.3 for second key 1 at every first key except -15 and -10, where it has -1.4.
			CF.Column.AddValues(new[]{new[]{-20, 0.0, -0.7}, new[]{-20.0, 1.0, -1.3}, new[]{-15.0, 0.0, -0.6}, new[]{-15.0, 1.0, -1.4}, new[]{-10.0, 0.0, -0.6}, new[]{-10.0, 1.0, -1.4}, new[]{-5.0, 0.0, -0.5},
			                          new[]{-5.0, 1.0, -1.3}, new[]{5.0, 0.0, -0.6}, new[]{5.0, 1.0, -1.3}, new[]{10.0, 0.0, -0.7}, new[]{10.0, 1.0, -1.3}, new[]{15.0, 0.0, -0.8}, new[]{15.0, 1.0, -1.3}, new[]{20.0, 0.0, -0.9},
			                          new[]{20.0, 1.0, -1.3}, new[]{25.0, 0.0, -1.0}, new[]{25.0, 1.0, -1.3}, new[]{30.0, 0.0, -1.0}, new[]{30.0, 1.0, -1.3}});
			Data.Regions.Add(TypeRegion.CF, CF);

			var A = new WLTRegionSingleDataMultiColumn();
			// For A, second key 1 has the larger magnitude up to first key 20 (-1.4 against -1.2);
			// at 25 and 30 both second keys give -1.4.
			A.Column.AddValues( new[]{
			                         new[]{-20.0, 0.0, -0.9}, new[]{-20.0 ,1.0, -1.5}, new[]{-15.0, 0.0 ,-0.8}, new[]{-15.0 ,1.0 ,-1.6}, new[]{-10.0 ,0.0 ,-0.8},
			                         new[]{-10.0 ,1.0, -1.6}, new[]{-5.0, 0.0 ,-0.7}, new[]{-5.0, 1.0 ,-1.5}, new[]{5.0, 0.0 ,-0.6}, new[]{5.0 ,1.0 ,-1.3}, new[]{10.0 ,0.0 ,-0.7},
			                         new[]{10.0 ,1.0 ,-1.3}, new[]{15.0, 0.0, -0.9}, new[]{15.0, 1.0, -1.3}, new[]{20.0 ,0.0, -1.2}, new[]{20.0 ,1.0, -1.4}, new[]{25.0, 0.0, -1.4},
			                         new[]{25.0, 1.0, -1.4}, new[]{30.0, 0.0, -1.4}, new[]{30.0, 1.0, -1.4}});
			Data.Regions.Add(TypeRegion.A, A);

			var B = new WLTRegionSingleDataMultiColumn();
			// B's second-key-1 values peak in magnitude at -2.7 for first keys -15 and -10, and
			// fall to -1.8 at 30, below the -1.9 for second key 0.
			B.Column.AddValues(new[]{new[]{-20.0, 0.0, -1.3}, new[]{-20.0, 1.0, -2.4}, new[]{-15.0 ,0.0, -1.3}, new[]{-15.0 ,1.0 ,-2.7}, new[]{-10.0, 0.0, -1.3},
			                          new[]{-10.0 ,1.0 ,-2.7}, new[]{-5.0 ,0.0 ,-1.3}, new[]{-5.0 ,1.0 ,-2.4}, new[]{5.0 ,0.0 ,-1.4}, new[]{5.0 ,1.0 ,-2.0}, new[]{10.0 ,0.0 ,-1.5},
			                          new[]{10.0 ,1.0 ,-2.0}, new[]{15.0 ,0.0 ,-1.7}, new[]{15.0 ,1.0 ,-2.2}, new[]{20.0, 0.0 ,-1.8}, new[]{20.0, 1.0 ,-2.2}, new[]{25.0, 0.0 ,-1.9},
			                          new[]{25.0 ,1.0 ,-2.0}, new[]{30.0 ,0.0 ,-1.9}, new[]{30.0 ,1.0 ,-1.8}});
			Data.Regions.Add(TypeRegion.B, B);

			var C = new WLTRegionSingleDataMultiColumn();
			// Like A, C ends with both second keys at -1.4 at first key 30.
			C.Column.AddValues(new[]{new[]{-20.0, 0.0, -1.6}, new[]{-20.0 ,1.0 ,-2.4}, new[]{-15.0 ,0.0, -1.6}, new[]{-15.0 ,1.0, -2.6}, new[]{-10.0, 0.0 ,-1.5},
			                          new[]{-10.0 ,1.0 ,-2.6}, new[]{-5.0 ,0.0 ,-1.6}, new[]{-5.0 ,1.0 ,-2.4}, new[]{5.0 ,0.0 ,-1.4}, new[]{5.0 ,1.0 ,-1.8}, new[]{10.0 ,0.0 ,-1.4},
			                          new[]{10.0 ,1.0 ,-1.8}, new[]{15.0 ,0.0 ,-1.4}, new[]{15.0 ,1.0 ,-1.6}, new[]{20.0 ,0.0, -1.4}, new[]{20.0 ,1.0 ,-1.6}, new[]{25.0 ,0.0 ,-1.4},
			                          new[]{25.0 ,1.0 ,-1.5}, new[]{30.0, 0.0, -1.4}, new[]{30.0 ,1.0 ,-1.4}});
			Data.Regions.Add(TypeRegion.C, C);

			var D = new WLTRegionSingleDataMultiColumn();
			// D has -0.6 for both second keys at every negative first key. From 5 on the values
			// drop to -1.1 and -1.5, and at 25 and 30 both are -2.0.
			D.Column.AddValues(new[]{new[]{-20.0, 0.0, -0.6}, new[]{-20.0 ,1.0 ,-0.6}, new[]{-15.0 ,0.0 ,-0.6}, new[]{-15.0 ,1.0 ,-0.6}, new[]{-10.0, 0.0 ,-0.6},
			                          new[]{-10.0 ,1.0 ,-0.6}, new[]{-5.0 ,0.0 ,-0.6}, new[]{-5.0 ,1.0 ,-0.6}, new[]{5.0 ,0.0 ,-1.1}, new[]{5.0 ,1.0, -1.5}, new[]{10.0 ,0.0 ,-1.4},
			                          new[]{10.0 ,1.0, -1.8}, new[]{15.0 ,0.0, -1.8}, new[]{15.0 ,1.0 ,-2.1}, new[]{20.0 ,0.0 ,-2.0}, new[]{20.0 ,1.0 ,-2.1}, new[]{25.0 ,0.0, -2.0},
			                          new[]{25.0 ,1.0 ,-2.0}, new[]{30.0 ,0.0 ,-2.0}, new[]{30.0 ,1.0, -2.0}});
			Data.Regions.Add(TypeRegion.D, D);
		}
	}
}
