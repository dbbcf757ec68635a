namespace PrideZa.Diagnostics.UserEvents
{
  /// <summary>
  /// A user event of a category: its action, name, label and value.
  /// </summary>
  public class IdeaEvent : IIdeaUserEvent
  {
    public IdeaEvent(string category, string action, string name, string label, int value)
    {
      EventCategory = category;
      EventAction = action;
      EventName = name;
      EventLabel = label;
      EventValue = value;
    }

    public string EventCategory { get; }

    public string EventAction { get; }

    public string EventLabel { get; }

    public int EventValue { get; }

    public string EventName { get; }
  }
}
