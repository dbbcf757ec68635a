/*
 * Lets a listener receive a newly created anchorage calculation together with an isExecutable
 * flag.
 */
namespace PrideZa.ConnectionBasicTypes;

public interface IAnchorageCalculationHook
{
	void OnAnchorageCalculationCreation(IAnchorageCalculation calculation, bool isExecutable);
}
