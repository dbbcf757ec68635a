/*
 * Carries out commands for one group through the store. SetCollapsed dispatches
 * GroupCollapsedChangedAction only when the requested value differs from the collapsed state that
 * the group's GroupStore currently holds.
 */
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Common.StoreActions;

namespace PrideZa.PropertyGrid.Core.Groups
{
    internal class GroupActions : IGroupActions
    {
        private readonly Store _store;
        private readonly GroupStore _groupStore;
        private readonly Group _group;

        public GroupActions(Store store, GroupStore groupStore, Group group)
        {
            _store = store;
            _groupStore = groupStore;
            _group = group;
        }

        public void SetCollapsed(bool isCollapsed)
        {
            if (_groupStore.State.IsCollapsed == isCollapsed)
                return;

            _store.Dispatch(new GroupCollapsedChangedAction(_group, isCollapsed));
        }
    }
}
