namespace SyneLin.Connections.Model
{
  /// <summary>
  /// How a timber connecting plate sits: on the member's face (Default) or slotted into it.
  /// </summary>
  public enum TimberConnectingPlateType
  {
    Default,
    Slotted,
  }
}
