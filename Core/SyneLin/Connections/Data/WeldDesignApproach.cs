namespace SyneLin.Connections.Data
{
  /// <summary>
  /// How a design sizes a weld: WP, from the force the weld carries; Thickness, from the
  /// thickness of the plates it joins (the yield force of the weaker one along the weld).
  /// </summary>
  public enum WeldDesignApproach
  {
    WP,
    Thickness
  }
}
