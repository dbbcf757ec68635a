namespace SyneLin
{
  /// <summary>
  /// The checked project a workspace model is synchronized with: its structural model, its
  /// library and its settings.
  /// </summary>
  public interface IIdeaProject
  {
    GALVENO.Services.Common.IServiceInputParam ServiceInputParam { get; }

    WsLibCssService.LibraryEntities.ILibEntityRepository LibraryEntityRepository { get; }

    IdeaProjectInfo ProjectInfo { get; }
  }
}
