using PrideZa.Diagnostics.UserEvents;

namespace SyneLin.MprlClient.Services
{
  /// <summary>
  /// A user event of the library editor (category "Mprl").
  /// </summary>
  public class MprlEvent : IdeaEvent
  {
    public MprlEvent(string action, string name, string label, int value)
      : base("Mprl", action, name, label, value)
    {
    }
  }
}
