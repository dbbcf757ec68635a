using System.Collections.Generic;
using System.Collections.Immutable;

namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// What the mutators keep for one selected object.
    /// </summary>
    public sealed class ObjectData
    {
        public ObjectData() : this(ImmutableDictionary<string, object>.Empty)
        {
        }

        private ObjectData(ImmutableDictionary<string, object> userData)
        {
            UserData = userData;
        }

        public ImmutableDictionary<string, object> UserData { get; }

        public ObjectData WithUserData(IEnumerable<KeyValuePair<string, object>> changes) => new ObjectData(UserData.SetItems(changes));
    }
}
