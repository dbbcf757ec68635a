/*
 * Prism pub/sub event whose payload is a System.Version.
 */
using Prism.Events;
using System;

namespace Pelvilor.Common.Events
{
    public class NewVersionAvailableEvent : PubSubEvent<Version>
    {
        public NewVersionAvailableEvent()
        {
        }
    }
}
