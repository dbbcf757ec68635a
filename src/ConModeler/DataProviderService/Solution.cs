/*
 * Holds a single shared instance, assigned once and readonly after type initialization.
 */
namespace ConModeler.DataProviderService
{
	internal sealed class Solution
	{
		protected internal static readonly Solution currentReason = new Solution( );
	}
}
