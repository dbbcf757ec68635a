using System;
using System.Collections.Generic;

namespace PrideZa.PropertyGrid.Common.StoreActions
{
    /// <summary>
    /// Holds the grid's state: each action dispatched is reduced into the next state, which the
    /// subscribers then receive.
    /// </summary>
    public class Store
    {
        private readonly Func<State, object, State> reduce;
        private readonly List<Action<State>> subscribers = new List<Action<State>>();

        public Store(Func<State, object, State> reduce, State initialState = null)
        {
            this.reduce = reduce;
            State = initialState ?? new State();
        }

        public State State { get; private set; }

        public void Dispatch(object action)
        {
            State = reduce(State, action);
            foreach (var subscriber in subscribers.ToArray())
                subscriber(State);
        }

        public void Subscribe(Action<State> subscriber) => subscribers.Add(subscriber);

        public void Unsubscribe(Action<State> subscriber) => subscribers.Remove(subscriber);
    }
}
