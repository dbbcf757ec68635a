namespace PrideZa.Diagnostics.UserEvents
{
    /// <summary>
    /// A usage event (a screen shown, a click) that a logger records.
    /// </summary>
    public interface IIdeaUserEvent
    {
        string EventCategory { get; }

        string EventAction { get; }

        string EventLabel { get; }

        int EventValue { get; }

        string EventName { get; }
    }
}
