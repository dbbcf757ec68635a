/*
 * One shared instance is the whole of this sealed type's surface.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class SolutionFactory
    {
	    internal static readonly SolutionFactory currentReason = new SolutionFactory();
    }
}
