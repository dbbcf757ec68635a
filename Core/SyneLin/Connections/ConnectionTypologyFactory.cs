using PrideZa.ConDesignProposer.Common;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
  /// <summary>
  /// The connection library's typology factory: the typologies of <see cref="ConTypologyFactory"/>.
  /// </summary>
  public class ConnectionTypologyFactory : IConTypologyFactory
  {
    private readonly ConTypologyFactory factory = new ConTypologyFactory();

    public ConTypology CreateTypology(IConnectionModel model, object settings) => factory.Create(model, settings);

    public string OriginalID => factory.GetConTypologyString();
  }
}
