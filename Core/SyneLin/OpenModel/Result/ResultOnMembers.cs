using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// Results of the open model's members.
  /// </summary>
  public class ResultOnMembers
  {
    public List<ResultOnMember> Members { get; set; }
  }
}
