namespace SyneLin.WsLibCssService.LibraryEntities
{
  /// <summary>
  /// The library entities (materials, cross-sections and bolt assemblies) of a project, as the
  /// project's importers are handed them.
  /// </summary>
  public interface ILibEntityRepository
  {
  }
}
