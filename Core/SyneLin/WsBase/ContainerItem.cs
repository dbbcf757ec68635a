namespace SyneLin.WsBase
{
  /// <summary>
  /// An item of a tree list that its rows can be dragged out of.
  /// </summary>
  public class ContainerItem
  {
  }
}
