// Stand-in for the MyToolkit package: MyToolkit.Messaging.Messenger, the members the program calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MyToolkit.Messaging
{
    /// <summary>Hands each message sent to the actions registered for its type, in registration order.</summary>
    public class Messenger
    {
        private readonly List<(Type Type, object Receiver, Delegate Action)> _registrations = new List<(Type, object, Delegate)>();

        public static Messenger Default { get; } = new Messenger();

        public void Register<T>(object receiver, Action<T> action)
        {
            lock (_registrations)
            {
                _registrations.Add((typeof(T), receiver, action));
            }
        }

        /// <summary>Removes every registration for messages of type T.</summary>
        public void Deregister<T>()
        {
            lock (_registrations)
            {
                _registrations.RemoveAll(r => r.Type == typeof(T));
            }
        }

        public void Send<T>(T message)
        {
            List<Action<T>> actions;
            lock (_registrations)
            {
                actions = _registrations.Where(r => r.Type == typeof(T)).Select(r => (Action<T>)r.Action).ToList();
            }

            actions.ForEach(a => a(message));
        }
    }
}
