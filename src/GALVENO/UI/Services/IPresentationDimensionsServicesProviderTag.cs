namespace GALVENO.UI.Services
{

  /// <summary>
  /// Empty marker interface used as the lookup key for presentation dimensions.
  /// </summary>
  public interface IPresentationDimensionsServicesProviderTag
  {
  }
}
