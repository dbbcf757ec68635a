namespace SyneLin.Connections.Properties
{
  /// <summary>
  /// The connection library's message texts.
  /// </summary>
  public static class Resources
  {
    /// <summary>The library commands' names.</summary>
    public static string CmdName_Weld => "Weld";

    public static string CmdName_CutPlate => "Cut of plate";

    public static string CmdName_GeneralPlateHeader => "Plate";

    /// <summary>The weld material {0} gives a correlation factor beta_w of zero.</summary>
    public static string BetawZero => "The welding material {0} has no correlation factor beta_w (it is zero).";

    /// <summary>The weld between the edge of {0} and the surface of {1} was not created: </summary>
    public static string WeldEdgeAndAreaFreeloadError => "The weld between the edge of {0} and the surface of {1} could not be created: ";

    /// <summary>The weld on the surface of {0} was not created: </summary>
    public static string WeldAreaFreeloadError => "The weld on the surface of {0} could not be created: ";

    /// <summary>The weld's points do not lie on the plate's surface mesh.</summary>
    public static string WeldPlateSurfaceFreeloadError => "its points do not lie on the plate's surface mesh.";

    /// <summary>A fillet weld of the member was not created.</summary>
    public static string FilletWeldNotCreated => "A fillet weld was not created on";

    /// <summary>Turn the tube so that the weld runs on its wall.</summary>
    public static string RotateTube => "rotate the tube so that the weld runs on its wall.";

    /// <summary>A partial safety factor of zero.</summary>
    public static string SafetyFactorZero => "A partial safety factor is zero; set it in the code settings.";

    /// <summary>The base plate's shear is transferred by the anchors.</summary>
    public static string Anchors => "Anchors";

    /// <summary>The base plate's shear is transferred by friction.</summary>
    public static string Friction => "Friction";

    /// <summary>The base plate's shear is transferred by a shear lug.</summary>
    public static string ShearIron => "Shear lug";

    /// <summary>The negative volume command's header and its type's caption.</summary>
    public static string CmdName_SolidMemberHeader => "Negative volume";

    public static string CmdType_Solid => "The shape whose volume is cut out";
  }
}
