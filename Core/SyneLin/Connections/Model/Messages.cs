namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The texts of the connection checks and designs.
  /// </summary>
  public static class Messages
  {
    public static string MemberClashesWithMember => "Member {0} clashes with member {1}.";

    public static string PlateClashesWithMember => "Plate {0} clashes with member {1}.";

    public static string PlateClashesWithPlate => "Plate {0} clashes with plate {1}.";

    public static string PartClashesWithPart => "Part {0} clashes with part {1}.";

    public static string plateClashChach => "Plates clash.";

    public static string Predesignreceivedinvalidinput => "The pre-design received invalid input";

    public static string Plate => "Plate";

    public static string Width => "Width";
  }
}
