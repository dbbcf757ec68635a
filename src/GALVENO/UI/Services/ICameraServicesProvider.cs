namespace GALVENO.UI.Services
{

  /// <summary>
  /// Returns the camera service that belongs to a given tag object.
  /// </summary>
  public interface ICameraServicesProvider
  {
    ICameraService Get(ICameraServicesProviderTag tag);
  }
}
