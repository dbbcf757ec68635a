namespace SyneLin.Connections.Commands
{
  /// <summary>
  /// What a plate cut is made against: a plate (Level0), a member (Level1) or a work plane (Level2).
  /// </summary>
  public enum StateLevel
  {
    Level0,
    Level1,
    Level2,
  }
}
