namespace CI.Geometry2D
{
    /// <summary>
    /// A planar region: the geometry of one cross-section component.
    /// </summary>
    public interface IRegion2D
    {
    }
}
