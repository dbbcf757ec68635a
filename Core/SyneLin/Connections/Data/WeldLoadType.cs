namespace SyneLin.Connections.Data
{
  /// <summary>
  /// How the force loads a weld that a design sizes: Stress, as shear along the weld; Normal, as
  /// the force its joined plate carries into it.
  /// </summary>
  public enum WeldLoadType
  {
    Stress,
    Normal
  }
}
