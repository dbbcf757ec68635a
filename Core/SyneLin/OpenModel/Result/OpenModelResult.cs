using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// The analysis results that come with an open model: its members' results (a connection's export
  /// writes its load effects' internal forces here). The import here reads its connections'
  /// geometry and materials only.
  /// </summary>
  public class OpenModelResult
  {
    public List<ResultOnMembers> ResultOnMembers { get; set; }
  }
}
