/*
 * Four error categories and a logger that records failures per element id, name, part kind and
 * category, then returns them as text.
 */
namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger
{
    public enum CostEstimationErrorType
    {
        Object,
        Material,
        Geometry,
        UnitCost
    }

    public interface ICostEstimationLogger
    {
        void AppendError(int elementId, string elementName, CostEstimationPart costEstimationPart, CostEstimationErrorType errorType);

        string GetErrorLog();
    }
}
