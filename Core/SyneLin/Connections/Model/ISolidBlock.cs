namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A solid block of a connection, by the triangulation of its surface.
  /// </summary>
  public interface ISolidBlock
  {
    SolidTriangulation Triangulation { get; }

    /// <summary>The part the solid belongs to.</summary>
    object Assembly { get; }

    SolidTriangulation Geometry => Triangulation;
  }
}
