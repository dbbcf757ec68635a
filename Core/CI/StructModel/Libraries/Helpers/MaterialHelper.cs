namespace CI.StructModel.Libraries.Helpers
{
  public static class MaterialHelper
  {
    /// <summary>
    /// The library bolt assembly of that name, which makes the model's assemblies.
    /// </summary>
    public static BoltAssemblyMature FindBoltAssemblyMature(StructModelContainer container, string name)
    {
      return new BoltAssemblyMature(name);
    }
  }
}
