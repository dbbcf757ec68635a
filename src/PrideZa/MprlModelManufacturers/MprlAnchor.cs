/*
 * Holds an anchor's diameter, bore hole, nut size and height, and gross and tensile stress areas
 * as plain settable values.
 */
using CI.MPRL.MprlModel_v2.GeneralAnchor;
using SyneLin.MprlModel.DataContract;

namespace PrideZa.MprlModelManufacturers
{
	public class MprlAnchor : MprlElementData
	{
		public double Diameter { get; set; }

		public double AnchorBoreHole { get; set; }

		public double NutDiameter { get; set; }

		public double NutDiagonalDiameter { get; set; }

		public double NutHeight { get; set; }

		public double AnchorArea { get; set; }

		public double AnchorTensileStressArea { get; set; }
	}
}
