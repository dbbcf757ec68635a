using System.Collections.Generic;

namespace SyneLin.OpenModel.Message
{
  /// <summary>
  /// The messages of the open model's export or import.
  /// </summary>
  public class OpenMessages
  {
    public List<OpenMessage> Messages { get; set; } = new List<OpenMessage>();
  }
}
