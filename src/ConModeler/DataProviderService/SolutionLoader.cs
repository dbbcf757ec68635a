/*
 * A sealed type that exposes a single readonly instance and nothing more.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class SolutionLoader
    {
	    internal static readonly SolutionLoader currentReason = new SolutionLoader();
    }
}
