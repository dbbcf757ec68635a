/*
 * One section's check outcome: a Crit string, internal forces and reactions as float arrays, and
 * an ultimate ratio.
 */
using CI.StructModel.Structure;
using Pelvilor.DataModel;
namespace Pelvilor.CalcController;

public interface ICheckResultsSection
{
    string Crit { get; }
    float[] InternalForces { get; }
    double RatioUls { get; }
    float[] Reactions { get; }
}
