namespace SyneLin.Connections.Model
{
  /// <summary>
  /// What a connected member is: a structural member, a stub, or a solid block.
  /// </summary>
  public enum BeamType
  {
    Structural,
    Stub,
    Solid,
  }
}
