using Prism.Events;

namespace Pelvilor.MezzanineFloors.ViewModels.Results
{
    /// <summary>
    /// Sent by the results view models when a result is chosen, telling the mezzanine floor view
    /// model which dependent results to drop.
    /// </summary>
    public class ResultsChanged : PubSubEvent<DeleteResultsChangedType>
    {
    }
}
