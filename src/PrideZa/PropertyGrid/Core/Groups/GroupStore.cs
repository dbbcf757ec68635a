/*
 * Relays the part of the global State that belongs to one Group. It starts from the group's entry
 * in the store's current state. On each received state it closes itself if the group is gone,
 * ignores the update if the entry is the same object, and otherwise broadcasts the new group
 * state.
 */
using System;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Common.StoreActions;

namespace PrideZa.PropertyGrid.Core.Groups
{
    internal class GroupStore : RelayStore<State, GroupState>, IGroupStore
    {
        private readonly Group _group;

        public IGroupActions Actions { get; }

        internal GroupStore(Store store, Group group)
            : base(store)
        {
            InitState(store, group);

            _group = group;
            Actions = new GroupActions(store, this, group);
        }

        private void InitState(Store store, Group group)
        {
            // The group must already exist in the store's state when this store is constructed.
            if (!store.State.Groups.TryGetValue(group, out var state))
                throw new InvalidOperationException();

            State = state;
        }

        protected override void OnReceived(State state)
        {
            if (!state.Groups.TryGetValue(_group, out var groupState))
            {
                Close();
                return;
            }

            // Reference equality, not value equality, decides whether the group state changed.
            if (ReferenceEquals(State, groupState))
                return;

            Broadcast(groupState);
        }
    }
}
