namespace PrideZa.Diagnostics.UserEvents
{
    /// <summary>
    /// The user opened a link: its address.
    /// </summary>
    public class NavigationLinkClickEvent : IIdeaUserEvent
    {
        public NavigationLinkClickEvent(string url)
        {
            EventLabel = url;
        }

        public string EventCategory => "Navigation";

        public string EventAction => "Click link";

        public string EventLabel { get; }

        public int EventValue => 0;

        public string EventName => EventAction + " " + EventLabel;
    }
}
