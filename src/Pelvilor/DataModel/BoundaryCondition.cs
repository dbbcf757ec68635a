/*
 * Numbers support conditions from 1, so the default value 0 names no member.
 */
namespace Pelvilor.DataModel
{
    public enum BoundaryCondition
    {
        Hinge = 1,
        Fixed = 2,
        Flexible = 3
    }
}
