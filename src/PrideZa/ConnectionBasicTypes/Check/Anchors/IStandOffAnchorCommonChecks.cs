/*
 * Declares void capacity checks for stand-off bending, shear, compression and tension.
 */
namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	public interface IStandOffAnchorCommonChecks
	{
		void StandOffBendingCapacityCheck();

		void StandOffShearCapacityCheck();

		/// <summary>
		/// Callers who omit the flag pass false, here and below.
		/// </summary>
		void StandOffCompressionCapacity(bool defaultCalculation = false);

		void StandOffTensileCapacityCheck(bool defaultCalculation = false);
	}
}
