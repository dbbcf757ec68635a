/*
 * Extreme synchronized forces that can be set from, or min-max updated against, another instance.
 */
using CI.StructModel.Structure;
namespace Pelvilor.CalcController.Universal;

/// <summary>
/// Extrem synchronized forces
/// </summary>
public interface ICombinationResultsExtremeSectionForces
{
    void Set(ICombinationResultsExtremeSectionForces cresSectionForcesI);

    void SetMinMax(ICombinationResultsExtremeSectionForces resultCI);
}
