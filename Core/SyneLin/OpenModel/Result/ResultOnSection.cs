using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
  /// <summary>
  /// The results at one section of a member, at Position (a length, or a part of the member's length).
  /// </summary>
  public class ResultOnSection : ResultBase
  {
    public AbsoluteRelative AbsoluteRelative { get; set; }

    public double Position { get; set; }

    public List<ResultOfInternalForces> Results { get; set; } = new List<ResultOfInternalForces>();
  }
}
