namespace GALVENO.UI.Services
{

  /// <summary>
  /// Empty marker interface used as the lookup key for camera services.
  /// </summary>
  public interface ICameraServicesProviderTag
  {
  }
}
