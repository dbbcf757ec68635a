using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// The results of one member, of one kind.
  /// </summary>
  public class ResultOnMember
  {
    public Member Member { get; set; }

    public ResultType ResultType { get; set; }

    public List<ResultBase> Results { get; set; }
  }
}
