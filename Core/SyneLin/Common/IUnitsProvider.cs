namespace SyneLin.Common
{
  /// <summary>
  /// The units a service shows its values in, registered in the container the service resolves from.
  /// </summary>
  public interface IUnitsProvider
  {
  }
}
