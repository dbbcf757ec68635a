using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Sync
{
  /// <summary>
  /// The model's materials by the key of the library material they were made of.
  /// </summary>
  public interface IMaterialContainerConversionTable
  {
    bool TryGetMaterial(string key, out IMaterial material);
  }
}
