/*
 * Four part kinds used to tag errors passed to the cost estimation logger.
 */
namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators
{
    public enum CostEstimationPart
    {
        Plate,
        Bolt,
        Weld,
        BoltHole,
    }
}
