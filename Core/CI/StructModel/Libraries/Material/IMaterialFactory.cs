namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// Creates the materials of a model and adds them to it.
  /// </summary>
  public interface IMaterialFactory
  {
    /// <summary>
    /// A new steel with the given Id, or the next free one for 0.
    /// </summary>
    IMaterial CreateMatSteel(int id);
  }
}
