namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// Timber.
  /// </summary>
  public interface IMatTimber : IMaterial
  {
  }
}
