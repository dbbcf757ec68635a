namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// A named signal for the mutators that listen to it.
    /// </summary>
    public sealed record SignalRaisedAction(string Signal);
}
