using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
  /// <summary>
  /// Makes a connection's typology; OriginalID is then the text of the last one made.
  /// </summary>
  public interface IConTypologyFactory
  {
    PrideZa.ConDesignProposer.Common.ConTypology CreateTypology(IConnectionModel model, object settings);

    string OriginalID { get; }
  }
}
