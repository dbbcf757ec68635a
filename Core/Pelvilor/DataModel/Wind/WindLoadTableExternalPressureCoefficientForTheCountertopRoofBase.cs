namespace Pelvilor.DataModel.Wind
{
	/// <summary>
	/// Holds the countertop roof tables for the 0, 90 and 180 directions; the derived tables fill
	/// them in their constructors.
	/// </summary>
	public class WindLoadTableExternalPressureCoefficientForTheCountertopRoofBase
	{
		public WLTTypeRoof Phi0 { get; set; }
		public WLTTypeRoof Phi90 { get; set; }
		public WLTTypeRoof Phi180 { get; set; }
	}
}
