namespace SyneLin.Connections
{
  /// <summary>
  /// The connection library's message texts, by the names its commands and model read them under.
  /// </summary>
  public static class Resources
  {
    public static string TemperatureComponentConnectedToParts => "The parts {0} already belong to the temperature component {1}.";

    public static string TemperatureComponentOverconnected => "The temperature component {0} shares parts with another component.";

    /// <summary>The stiffener command's texts.</summary>
    public static class SR
    {
      public static string ExceptionClassStiffenerCommandStiffenerCannotBePositioned => "The stiffener cannot be positioned: it is not larger than the member it is placed on.";

      public static string ExceptionClassStiffenerCommandMethodGetStiffenerUnknownType => "The stiffener's shape is not known.";
    }

    /// <summary>The connection model's texts.</summary>
    public static class ResConModel
    {
      public static string PlatePartType => "Plate {0} ({1}{2})";

      public static string ConnectedBeam => ", member ";
    }
  }
}
