/*
 * Prism pub/sub event whose payload bundles a LinkModules target, an untyped data object and a
 * country code.
 */
using Pelvilor.DataModel;
using Prism.Events;

namespace Pelvilor.Common.Events
{
    public class OnlineModuleLinkEvent : PubSubEvent<OnlineModuleLinkEventArgs>
    {
        public OnlineModuleLinkEvent()
        {
        }
    }

    public class OnlineModuleLinkEventArgs
    {
        public LinkModules Target { get; set; }

        public object Data { get; set; }

        public CountryCode CountryCode { get; set; }
    }
}
