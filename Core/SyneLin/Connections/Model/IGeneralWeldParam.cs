namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a general weld operation: the weld it joins to.
  /// </summary>
  public interface IGeneralWeldParam
  {
    int JoiningWeldId { get; }
  }
}
