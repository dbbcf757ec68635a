namespace PrideZa.Diagnostics.UserEvents
{
    /// <summary>
    /// Category names shared by the usage-tracking events.
    /// </summary>
    public static class EventCategories
    {
        public const string Application = "Application";
    }
}
