/*
 * Fills one WLTTypeRoof with regions A to E. Each region has a Cpe10 and a Cpe1 column of [key,
 * value] pairs at keys 0.25, 1 and 5.
 */
namespace Pelvilor.DataModel.Wind
{
	public class WindLoadTableCoefficientsOfExternalPpressureForVerticalWallsOfRectangularBuilding
	{
		public WLTTypeRoof Data { get; set; }

		public WindLoadTableCoefficientsOfExternalPpressureForVerticalWallsOfRectangularBuilding()
		{
			Data = new WLTTypeRoof();

			var A = new WLTRegion();
			// A, B and C repeat one value at all three keys, so their columns are flat.
			A.Cpe10.AddValues(new[]{new[]{0.25d, -1.2d}, new[]{1d, -1.2d}, new[]{5d, -1.2d}});
			A.Cpe1.AddValues(new[]{new[]{0.25d, -1.4d}, new[]{1d, -1.4d}, new[]{5d, -1.4d}});
			Data.Regions.Add(TypeRegion.A, A);

			var B = new WLTRegion();
			B.Cpe10.AddValues(new[]{new[]{0.25d, -0.8d}, new[]{1d, -0.8d}, new[]{5d, -0.8d}});
			B.Cpe1.AddValues(new[]{new[]{0.25d, -1.1d}, new[]{1d, -1.1d}, new[]{5d, -1.1d}});
			Data.Regions.Add(TypeRegion.B, B);
			
			var C = new WLTRegion();
			C.Cpe10.AddValues(new[]{new[]{0.25d, -0.5d}, new[]{1d, -0.5d}, new[]{5d, -0.5d}});
			C.Cpe1.AddValues(new[]{new[]{0.25d, -0.5d}, new[]{1d, -0.5d}, new[]{5d, -0.5d}});
			Data.Regions.Add(TypeRegion.C, C);
			
			var D = new WLTRegion();
			// D is the only region with positive values; its Cpe10 steps from 0.7 at key 0.25 to
			// 0.8 at key 1, while its Cpe1 stays 1.
			D.Cpe10.AddValues(new[]{new[]{0.25d, 0.7d}, new[]{1d, 0.8d}, new[]{5d, 0.8d}});
			D.Cpe1.AddValues(new[]{new[]{0.25d, 1d}, new[]{1d, 1d}, new[]{5d, 1d}});
			Data.Regions.Add(TypeRegion.D, D);
			
			var E = new WLTRegion();
			// E's Cpe10 and Cpe1 are identical, falling from -0.3 to -0.7 as the key grows from
			// 0.25 to 5.
			E.Cpe10.AddValues(new[]{new[]{0.25d, -0.3}, new[]{1d, -0.5}, new[]{5d, -0.7}});
			E.Cpe1.AddValues(new[]{new[]{0.25d, -0.3}, new[]{1d, -0.5}, new[]{5d, -0.7}});
			Data.Regions.Add(TypeRegion.E, E);
		}
	}
}
