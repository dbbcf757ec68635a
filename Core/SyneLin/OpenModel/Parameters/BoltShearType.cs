namespace SyneLin.OpenModel.Parameters
{
  /// <summary>
  /// How a bolt grid carries shear; it takes the names of the connection model's BoltShearType, by which
  /// a grid's interaction is converted.
  /// </summary>
  public enum BoltShearType
  {
    AfterSlip, None, Bearing, Normal, SHEAR, PRELOADED_SHEAR, Preload, Friction, TypeB, Category_A, Category_B, Category_C,
    DistortationalStiffness, ShearLoadFromConnectedPart, ShankInShearPlane, ThreadsInShearPlane, ThreadsOutShearPlane,
    MixtShankThreadsShearPlane, Follow,
  }
}
