namespace CI.Geometry2D
{
    /// <summary>
    /// The planar regions that a composite cross-section's shapes make.
    /// </summary>
    public interface IRegions2D
    {
    }
}
