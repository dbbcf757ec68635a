namespace SyneLin.Common.PlugIn
{
  /// <summary>
  /// The data wrappers a plug-in's controller holds under one id.
  /// </summary>
  public interface IDiWrapperCollection
  {
  }
}
