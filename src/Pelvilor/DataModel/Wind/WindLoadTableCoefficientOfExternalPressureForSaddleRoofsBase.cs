
/*
 * Holds roof tables Phi0 and Phi90, which stay null until assigned.
 */
namespace Pelvilor.DataModel.Wind
{
	public class WindLoadTableCoefficientOfExternalPressureForSaddleRoofsBase
	{
		public WLTTypeRoof Phi0 { get; set; }
		public WLTTypeRoof Phi90 { get; set; }
	}
}
