namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// Base of the library concretes.
  /// </summary>
  public abstract class MprlMaterialConcrete : MprlMaterialBase
  {
    public bool CalculateDependentValues { get; set; }
  }
}
