using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The property grid's state: the selected objects, their properties and groups. Each With gives a
    /// new state and leaves this one as it is.
    /// </summary>
    public sealed class State
    {
        public State() : this(Array.Empty<object>(), ImmutableList<ObjectData>.Empty, ImmutableDictionary<Property, PropertyState>.Empty, ImmutableDictionary<Group, GroupState>.Empty)
        {
        }

        private State(IReadOnlyList<object> objects, ImmutableList<ObjectData> objectData, ImmutableDictionary<Property, PropertyState> properties, ImmutableDictionary<Group, GroupState> groups)
        {
            Objects = objects;
            ObjectData = objectData;
            Properties = properties;
            Groups = groups;
        }

        public IReadOnlyList<object> Objects { get; }

        public ImmutableList<ObjectData> ObjectData { get; }

        public ImmutableDictionary<Property, PropertyState> Properties { get; }

        public ImmutableDictionary<Group, GroupState> Groups { get; }

        public State WithObjects(IReadOnlyList<object> objects) => new State(objects, ObjectData, Properties, Groups);

        public State WithObjectData(ImmutableList<ObjectData> objectData) => new State(Objects, objectData, Properties, Groups);

        public State WithProperties(ImmutableDictionary<Property, PropertyState> properties) => new State(Objects, ObjectData, properties, Groups);

        public State WithGroups(ImmutableDictionary<Group, GroupState> groups) => new State(Objects, ObjectData, Properties, groups);
    }
}
