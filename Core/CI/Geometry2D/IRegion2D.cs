namespace CI.Geometry2D
{
    /// <summary>
    /// A planar region: the geometry of one cross-section component.
    /// </summary>
    public interface IRegion2D
    {
        /// <summary>The region's outline; a shape given by its parameters has none of its own (see the region's contours).</summary>
        IPolyLine2D Outline => null;

        System.Collections.Generic.IList<IPolyLine2D> Openings => new System.Collections.Generic.List<IPolyLine2D>();
    }
}
