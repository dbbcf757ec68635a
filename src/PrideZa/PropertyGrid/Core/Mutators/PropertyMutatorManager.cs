/*
 * Keeps property mutators in four priority-ordered lists, one per hook (initialize, value change,
 * values set, signal), and runs them to produce a new State. A mutator is added to every list
 * whose interface it implements, so one object can serve several hooks. EnsureEnabled refreshes
 * each box's IsEnabled flag; boxes start disabled and Invoke skips disabled ones. Each Mutate
 * method runs the enabled mutators of its list in order and applies each output to the state, so
 * each mutator sees the changes made by the ones before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Diagnostics;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Core.DataAccess;
using PrideZa.PropertyGrid.Mutators;
using PrideZa.PropertyGrid.Utils;

namespace PrideZa.PropertyGrid.Core.Mutators
{
    internal class PropertyMutatorManager
    {
        private static readonly IIdeaLogger _logger = IdeaDiagnostics.GetLogger("pg.core.mutators.propertymutatormanager");

        private readonly List<PropertyMutatorBox<IInitializePropertyMutator>> _initMutators = [];
        private readonly List<PropertyMutatorBox<IValuePropertyMutator>> _valueMutators = [];
        private readonly List<PropertyMutatorBox<IValuesSetPropertyMutator>> _valuesSetMutators = [];
        private readonly List<PropertyMutatorBox<ISignalPropertyMutator>> _signalMutators = [];

        /// <summary>
        /// Pairs a mutator with its priority and with the enabled flag from the last EnsureEnabled
        /// call; IsEnabled is false until then.
        /// </summary>
        private sealed class PropertyMutatorBox<T>(T instance, int priority)
            where T : IPropertyMutator
        {
            public T Instance { get; } = instance;
            public int Priority { get; } = priority;
            public bool IsEnabled { get; set; }
        }

        internal void Register(IPropertyMutator mutator, int priority)
        {
            bool registered = false;
            if (mutator is IValuesSetPropertyMutator valuesSetMutator)
            {
                registered = true;
                Add(_valuesSetMutators, new(valuesSetMutator, priority));
            }

            if (mutator is IValuePropertyMutator valueMutator)
            {
                registered = true;
                Add(_valueMutators, new(valueMutator, priority));
            }

            if (mutator is ISignalPropertyMutator signalMutator)
            {
                registered = true;
                Add(_signalMutators, new(signalMutator, priority));
            }


            if (mutator is IInitializePropertyMutator initMutator)
            {
                registered = true;
                Add(_initMutators, new(initMutator, priority));
            }

            // A mutator that implements none of the four hook interfaces would never be invoked,
            // so it is rejected.
            if (!registered)
                throw new ArgumentException($"Unknown mutator type {mutator.GetType()}.", nameof(mutator));

            _logger.LogTrace($"Added mutator {mutator.GetType()}.");
        }

        internal void EnsureEnabled(DataAccessContext context)
        {
            // IsEnabled is queried once for each list a mutator belongs to, so a mutator
            // registered in several lists is asked several times with the same context.
            foreach (var mutator in _initMutators)
                mutator.IsEnabled = mutator.Instance.IsEnabled(context);

            foreach (var mutator in _valuesSetMutators)
                mutator.IsEnabled = mutator.Instance.IsEnabled(context);

            foreach (var mutator in _valueMutators)
                mutator.IsEnabled = mutator.Instance.IsEnabled(context);

            foreach (var mutator in _signalMutators)
                mutator.IsEnabled = mutator.Instance.IsEnabled(context);
        }

        internal State MutateOnInitialize(DataAccessContext context)
        {
            return Invoke(context, _initMutators, static (x, y) => x.OnInitialize(y));
        }

        internal State MutateOnValuesSet(DataAccessContext context)
        {
            return Invoke(context, _valuesSetMutators, static (x, y) => x.OnValuesSet(y));
        }

        internal State MutateOnPropertyChanged(DataAccessContext context, Property property)
        {
            return Invoke(context, _valueMutators, (x, y) => x.OnValueChange(y, property));
        }

        internal State MutateOnSignal(DataAccessContext context, string signal)
        {
            return Invoke(context, _signalMutators, (x, y) => x.OnSignal(y, signal));
        }

        /// <summary>
        /// Applies one mutator's output in three passes: global parameter changes to every
        /// property, then per-property parameter changes on top of them, then per-object user data.
        /// The result is built from the context's state, and the context itself is not modified.
        /// </summary>
        private static State ApplyChanges(DataAccessContext context, IPropertyMutatorOutput changes)
        {
            var state = context.State;
            var properties = state.Properties;
            var objectData = state.ObjectData;

            var globalParametersChanges = changes.GetGlobalParametersChanges();
            // The loop enumerates the collection captured before it began, so reassigning
            // properties inside the loop does not change which entries are visited.
            foreach (var p in properties)
            {
                var key = p.Key;
                var value = p.Value;
                var parameters = value.Parameters;
                foreach (var kv in globalParametersChanges)
                    parameters = parameters.Set(kv.Key, kv.Value);

                properties = properties.SetItem(key, value.WithParameters(parameters));
            }

            foreach (var (property, parametersChanges) in changes.GetParametersChanges())
            {
                // A change for an unknown property throws here; Invoke catches it and discards
                // this mutator's entire output, including the global changes already applied to
                // the local copy.
                if (!properties.TryGetValue(property, out var propertyState))
                    throw new InvalidOperationException($"Property {property} not found.");

                var parameters = propertyState.Parameters;
                foreach (var kv in parametersChanges)
                    parameters = parameters.Set(kv.Key, kv.Value);

                properties = properties.SetItem(property, propertyState.WithParameters(parameters));
            }

            foreach (var (changedObject, userDataChanges) in changes.GetObjectUserDataChanges())
            {
                // Objects are matched by reference, and the index found in Objects is used to
                // address ObjectData at the same position; an unknown object throws
                // ArgumentException.
                var index = IndexOf(state.Objects, changedObject);
                var oldData = objectData[index];
                objectData = objectData.SetItem(index, oldData.WithUserData(userDataChanges));
            }

            return state.WithProperties(properties).WithObjectData(objectData);
        }

        private static void Add<T>(List<PropertyMutatorBox<T>> collection, PropertyMutatorBox<T> box)
            where T : IPropertyMutator
        {
            collection.Add(box);
            // The list is re-sorted in descending priority after every insert, so mutators
            // registered with priorities 10, 0 and 5 run as 10, 5, 0; List.Sort is not stable, so
            // the order among equal priorities is not fixed.
            collection.Sort((x, y) => y.Priority.CompareTo(x.Priority));
        }

        private State Invoke<T>(DataAccessContext context, IEnumerable<PropertyMutatorBox<T>> mutators, Func<T, IPropertyServiceContext, IPropertyMutatorOutput?> func)
            where T : IPropertyMutator
        {
            // A mutator that throws, returns null or produces changes that fail to apply is
            // skipped. In each case the context keeps the state from before that mutator, and
            // later mutators still run.
            foreach (var mutator in mutators.Where(static x => x.IsEnabled).Select(static x => x.Instance))
            {
                IPropertyMutatorOutput? changes = null;
                try
                {
                    _logger.LogTrace($"Invoking mutator {mutator.GetType()}.");
                    changes = func.Invoke(mutator, context);
                }
                catch (Exception ex)
                {
                    _logger.LogFailWarning($"Error in mutator {mutator.GetType()}.", ex);
                }

                if (changes is null)
                {
                    _logger.LogTrace($"Got no changes.");
                    continue;
                }

                _logger.LogTrace($"Applying changes.");

                try
                {
                    var state = ApplyChanges(context, changes);
                    // Reassigning context is what chains the mutators: the next one receives this
                    // state, and the last state reached is returned.
                    context = context.WithState(state);
                }
                catch (Exception ex)
                {
                    _logger.LogFailWarning($"Error applying changes from mutator {mutator.GetType()}.", ex);
                }
            }

            return context.State;
        }

        private static int IndexOf(IReadOnlyList<object> objects, object obj)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                if (objects[i] == obj)
                    return i;
            }

            throw new ArgumentException("Object not found.");
        }
    }
}
