namespace SyneLin.Connections.Properties
{
  /// <summary>
  /// The connection library's message texts.
  /// </summary>
  public static class Resources
  {
    /// <summary>The weld material {0} gives a correlation factor beta_w of zero.</summary>
    public static string BetawZero => "The welding material {0} has no correlation factor beta_w (it is zero).";

    /// <summary>The base plate's shear is transferred by the anchors.</summary>
    public static string Anchors => "Anchors";

    /// <summary>The base plate's shear is transferred by friction.</summary>
    public static string Friction => "Friction";

    /// <summary>The base plate's shear is transferred by a shear lug.</summary>
    public static string ShearIron => "Shear lug";
  }
}
