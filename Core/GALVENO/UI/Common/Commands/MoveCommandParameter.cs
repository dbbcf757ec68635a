namespace GALVENO.UI.Common.Commands
{
  /// <summary>
  /// What a drag and drop moves (the subject) and where to (the target).
  /// </summary>
  public class MoveCommandParameter
  {
    public object Subject { get; set; }

    public object Target { get; set; }
  }
}
