namespace PrideZa.Diagnostics.UserEvents
{
    /// <summary>
    /// The user clicked a control: its label and kind ("button").
    /// </summary>
    public class NavigationClickEvent : IIdeaUserEvent
    {
        public NavigationClickEvent(string label, string controlType)
        {
            EventLabel = label;
            EventAction = "Click " + controlType;
        }

        public string EventCategory => "Navigation";

        public string EventAction { get; }

        public string EventLabel { get; }

        public int EventValue => 0;

        public string EventName => EventAction + " " + EventLabel;
    }
}
