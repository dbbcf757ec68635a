using System.Collections.Generic;
using SyneLin.OpenModel.Message;

namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// The check results of one connection in the open model, as the connection editor exports them:
  /// the summary of each kind of check, the plates', welds', bolts', anchors' and concrete blocks'
  /// results, and the messages of a connection that could not be checked.
  /// </summary>
  public class ConnectionCheckRes
  {
    public string Name { get; set; }

    public List<CheckResSummary> CheckResSummary { get; set; } = new List<CheckResSummary>();

    public List<CheckResPlate> CheckResPlate { get; set; } = new List<CheckResPlate>();

    public List<CheckResWeld> CheckResWeld { get; set; } = new List<CheckResWeld>();

    public List<CheckResBolt> CheckResBolt { get; set; } = new List<CheckResBolt>();

    public List<CheckResAnchor> CheckResAnchor { get; set; } = new List<CheckResAnchor>();

    public List<CheckResConcreteBlock> CheckResConcreteBlock { get; set; } = new List<CheckResConcreteBlock>();

    public OpenMessages Messages { get; set; }
  }
}
