namespace CI.Geometry3D
{
  /// <summary>
  /// A segment made of three pieces (a straight piece with a rounded end on each side); its first
  /// piece stands for it where edges are compared.
  /// </summary>
  public interface ITripleSegment3D : ISegment3D
  {
    ISegment3D FirstSegment { get; }
  }
}
