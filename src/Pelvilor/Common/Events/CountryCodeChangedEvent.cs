/*
 * Prism pub/sub event with no payload, delivered through the event aggregator.
 */
using Prism.Events;

namespace Pelvilor.Common.Events
{
    public class CountryCodeChangedEvent : PubSubEvent
    {
        public CountryCodeChangedEvent()
        {
        }
    }
}
