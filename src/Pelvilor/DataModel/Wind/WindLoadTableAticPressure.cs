
/*
 * Sets up two fixed lookup rows for regions A to D in the constructor, one in DataWith and one in
 * DataWithOut. Each region gets a column of [key, value] pairs. The DataWith row has a single pair
 * keyed 1 per region, and the DataWithOut row has three pairs keyed 3, 5 and 10. Callers can
 * replace either row through the public setters.
 */
namespace Pelvilor.DataModel.Wind
{
	public class WindLoadTableAticPressure
	{
		/// <summary>
		/// Assigning a new row here drops the pairs the constructor built, since nothing rebuilds
		/// them.
		/// </summary>
		public WLTDataRow DataWith { get; set; }
		public WLTDataRow DataWithOut { get; set; }

		public WindLoadTableAticPressure()
		{
			DataWith = new WLTDataRow();
			DataWithOut = new WLTDataRow();
			
			var withA = new WLTRegionSingleData();
			withA.Column.AddValues(new[]{new[]{1d , 2.1}});
			DataWith.Regions.Add(TypeRegion.A, withA);
							
			var withoutA = new WLTRegionSingleData();
			// Keys ascend 3, 5, 10 and A's values rise with them, from 2.3 to 3.4.
			withoutA.Column.AddValues(new[]{new[]{3d, 2.3}, new[]{5d, 2.9}, new[]{10d, 3.4}});
			DataWithOut.Regions.Add(TypeRegion.A, withoutA);

			var withB = new WLTRegionSingleData();
			withB.Column.AddValues(new[]{new[]{1d , 1.8}});
			DataWith.Regions.Add(TypeRegion.B, withB);
							
			var withoutB = new WLTRegionSingleData();
			withoutB.Column.AddValues(new[]{new[]{3d, 1.4}, new[]{5d, 1.8}, new[]{10d, 2.1}});
			DataWithOut.Regions.Add(TypeRegion.B, withoutB);

			var withC = new WLTRegionSingleData();
			withC.Column.AddValues(new[]{new[]{1d , 1.4}});
			DataWith.Regions.Add(TypeRegion.C, withC);
							
			var withoutC = new WLTRegionSingleData();
			withoutC.Column.AddValues(new[]{new[]{3d, 1.2}, new[]{5d, 1.4}, new[]{10d, 1.7}});
			DataWithOut.Regions.Add(TypeRegion.C, withoutC);

			var withD = new WLTRegionSingleData();
			withD.Column.AddValues(new[]{new[]{1d , 1.2}});
			DataWith.Regions.Add(TypeRegion.D, withD);
							
			var withoutD = new WLTRegionSingleData();
			// D holds 1.2 at all three keys, so its value does not change across keys 3 to 10.
			withoutD.Column.AddValues(new[]{new[]{3d, 1.2}, new[]{5d, 1.2}, new[]{10d, 1.2}});
			DataWithOut.Regions.Add(TypeRegion.D, withoutD);
		}
	}
}
