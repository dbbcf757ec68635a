using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A weld's line.
    /// </summary>
    public interface IWeldGeometry
    {
        ISegment3D Line1 { get; }
    }
}
