/*
 * Internal enum with two update actions: Deformation and Forces.
 */
using CI.BasicTypes;
using CI.Geometry3D;
using CI.ServiceTypes;

namespace GALVENO.ResultsIOM
{
    internal enum UpdateAction
    {
        Deformation,
        Forces
    }
}
