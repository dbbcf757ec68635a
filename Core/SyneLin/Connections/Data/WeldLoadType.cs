namespace SyneLin.Connections.Data
{
  /// <summary>
  /// How the force loads a weld that a design sizes: Stress, as shear along the weld.
  /// </summary>
  public enum WeldLoadType
  {
    Stress
  }
}
