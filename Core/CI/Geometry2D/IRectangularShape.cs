namespace CI.Geometry2D
{
  /// <summary>
  /// A rectangular shape: a plate of a welded section.
  /// </summary>
  public interface IRectangularShape
  {
    double Width { get; }

    double Height { get; }
  }
}
