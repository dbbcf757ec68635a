using CI.EyeshotAdapter.WebDraw;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// Gives the drawing of a connection model for the web viewer.
  /// </summary>
  public interface IConnectionPresenterWebGl
  {
    DrawData GetSceneData(IConnectionModel connectionModel);
  }
}
