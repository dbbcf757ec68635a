using System.Collections.Generic;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// The operations' data a design strategy proposes.
  /// </summary>
  public class PDDesignData : List<IConnectionCmdData>, IPDDesignData
  {
    /// <summary>The proposal is this one operation's data.</summary>
    public void SetListCmdData(IConnectionCmdData cmdData)
    {
      Clear();
      Add(cmdData);
    }
  }
}
