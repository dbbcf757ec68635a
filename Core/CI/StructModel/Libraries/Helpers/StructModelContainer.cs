using Unity;

namespace CI.StructModel.Libraries.Helpers
{
  /// <summary>
  /// The services (units ...) that the model's library helpers resolve.
  /// </summary>
  public class StructModelContainer
  {
    public StructModelContainer(IUnityContainer container)
    {
      Container = container;
    }

    public IUnityContainer Container { get; }
  }
}
