/*
 * Three settable doubles holding default values for pryout shear failure geometry.
 */
namespace PrideZa.ConnectionCheck
{
	public interface IPryoutShearFailureGeometry
	{
		double DefaultCaMin { get; set; }

		double DefaultAnc { get; set; }

		double DefaultHeff { get; set; }
	}
}
