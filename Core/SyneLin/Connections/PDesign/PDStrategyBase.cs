using CI.ApplicationSettings.PreDesign;

namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// A design strategy of a connection item.
  /// </summary>
  public abstract class PDStrategyBase
  {
    public abstract IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType);
  }
}
