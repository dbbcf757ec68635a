namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a plate the library's general plate operation made (the plate keeps them as its Parameters).
  /// </summary>
  public interface IGeneralPlateParam
  {
  }
}
