using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// A bolt assembly of the model.
  /// </summary>
  public interface IBoltAssembly : IModelItem
  {
  }
}
