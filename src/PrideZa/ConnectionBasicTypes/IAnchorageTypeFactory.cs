/*
 * Maps an anchor check result to an anchorage calculation, whose CalculationContext has that same
 * type.
 */
using PrideZa.ConnectionBasicTypes.Check;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

#nullable enable
namespace PrideZa.ConnectionBasicTypes;

public interface IAnchorageTypeFactory
{
	IAnchorageCalculation GetAnchorageCalculation(IAnchorCheckResData ctx);
}
