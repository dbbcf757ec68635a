/*
 * Settable holder that pairs a 2D finite element with two points and an integer order for each
 * point; no value is checked.
 */
using AnalysisModel;
using CI.Geometry3D;

namespace AnalysisModelCreator
{
    public class NodesFemElem2DEdge
    {
        public IFemElement2D FemElem2D { get; set; }
        public IPoint3D BeginNode { get; set; }
        public IPoint3D EndNode { get; set; }
        public int OrderBeg { get; set; }
        public int OrderEnd { get; set; }
    }
}
