using System;

namespace PrideZa.PropertyGrid.Common.StoreActions
{
    /// <summary>
    /// A part of a store's state (TState of TSource) that its owner passes on as the store changes,
    /// until it closes.
    /// </summary>
    public abstract class RelayStore<TSource, TState>
    {
        private readonly Store store;

        protected RelayStore(Store store)
        {
            this.store = store;
            store.Subscribe(Receive);
        }

        public TState State { get; protected set; }

        public bool IsClosed { get; private set; }

        public event Action<TState> StateChanged;

        protected abstract void OnReceived(TSource state);

        protected void Broadcast(TState state)
        {
            State = state;
            StateChanged?.Invoke(state);
        }

        protected void Close()
        {
            IsClosed = true;
            store.Unsubscribe(Receive);
        }

        private void Receive(State state)
        {
            if (state is TSource source)
                OnReceived(source);
        }
    }
}
