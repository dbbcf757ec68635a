/*
 * Immutable record saying that a tab was opened in, or closed from, a tab group. The kind, group
 * and tab are all fixed at construction.
 */
using Pelvilor.Common.Tabs;

namespace Pelvilor.Common.Events
{
    public class TabGroupEvent
    {
        public enum Type
        {
            TabOpened,
            TabClosed
        }

        public Type EventType { get; }

        public ITab Tab { get; }

        public ITabGroup TabGroup { get; }

        public TabGroupEvent(Type eventType, ITabGroup tabGroup, ITab tab)
        {
            this.EventType = eventType;
            this.TabGroup = tabGroup;
            this.Tab = tab;
        }
    }
}
