using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// A material of the model.
  /// </summary>
  public interface IMaterial : IModelItem
  {
  }
}
