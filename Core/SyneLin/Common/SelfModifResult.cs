using System.Collections.Generic;

namespace SyneLin.Common
{
  /// <summary>
  /// The answer of a data recorder to a self modification of its data: the records it changed, or
  /// why it failed.
  /// </summary>
  public class SelfModifResult
  {
    public List<WsDataRecord> Data { get; set; }

    public bool IsSuccess { get; set; } = true;

    public string ErrorDetails { get; set; }
  }
}
