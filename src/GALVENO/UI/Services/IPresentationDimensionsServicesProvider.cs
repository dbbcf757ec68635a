namespace GALVENO.UI.Services
{

  /// <summary>
  /// Returns the presentation dimensions that belong to a given tag object.
  /// </summary>
  public interface IPresentationDimensionsServicesProvider
  {
    IPresentationDimensions Get(IPresentationDimensionsServicesProviderTag tag);
  }
}
