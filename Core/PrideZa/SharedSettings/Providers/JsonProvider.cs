using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Services;

namespace PrideZa.SharedSettings.Providers
{
    /// <summary>
    /// Settings in a JSON text (a project file's settings, ...), read and written through the
    /// serializer; an empty text holds none.
    /// </summary>
    public class JsonProvider : IProvider
    {
        private readonly ISerializerService serializerService;

        public JsonProvider(ISerializerService serializerService)
        {
            this.serializerService = serializerService;
        }

        public string Json { get; set; }

        public List<object> Fetch(SortedSet<KeyWithType> keys)
            => string.IsNullOrEmpty(Json) ? Enumerable.Repeat<object>(null, keys.Count).ToList() : serializerService.Deserialize(Json, keys, (key, value) => value).ToList();

        public Task<List<object>> FetchAsync(SortedSet<KeyWithType> keys, CancellationToken cancellationToken = default) => Task.FromResult(Fetch(keys));

        public SortedDictionary<Key, object> FetchAll()
            => string.IsNullOrEmpty(Json) ? new SortedDictionary<Key, object>() : serializerService.Deserialize(Json, (key, value) => new KeyValuePair<Key, object>(key, value)).ToSortedDictionary();

        public Task<SortedDictionary<Key, object>> FetchAllAsync(CancellationToken cancellationToken = default) => Task.FromResult(FetchAll());

        public void Write(SortedDictionary<Key, object> items)
        {
            Json = string.IsNullOrEmpty(Json) ? serializerService.Serialize(items) : serializerService.Serialize(Json, items);
        }

        public Task WriteAsync(SortedDictionary<Key, object> items, CancellationToken cancellationToken = default)
        {
            Write(items);
            return Task.CompletedTask;
        }
    }
}
