/*
 * Default is zero, so an unset field of this type reads as Default.
 */
namespace PrideZa.ConnectionCheck.GeometryCalculations
{
	public enum CalculationMode
	{
		Default = 0,
		Specific = 1,
	}
}
