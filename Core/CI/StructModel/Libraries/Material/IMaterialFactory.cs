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

    /// <summary>
    /// A new steel with the next free Id, the given yield strength and elastic modulus, Poisson's
    /// ratio 0.3 and the shear modulus that follows from them.
    /// </summary>
    IMatSteel CreateMatSteel(double fy, double E);

    /// <summary>The steel of the grade the name gives.</summary>
    IMaterial CreateMatSteel(string name);
  }
}
