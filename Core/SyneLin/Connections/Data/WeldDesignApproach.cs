namespace SyneLin.Connections.Data
{
  /// <summary>
  /// How a design sizes a weld: WP, from the force the weld carries.
  /// </summary>
  public enum WeldDesignApproach
  {
    WP
  }
}
