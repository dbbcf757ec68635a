/*
 * Declares one static readonly instance, and the class has no other state.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class SolutionConverter
    {
	    internal static readonly SolutionConverter currentReason = new SolutionConverter();
    }
}
