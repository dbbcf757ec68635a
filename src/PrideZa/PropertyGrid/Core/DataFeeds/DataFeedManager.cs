/*
 * Maps a DataFeed key to a typed IDataFeed<T>. Register throws on a duplicate key, and GetDataFeed
 * throws ArgumentException when the key is missing or was registered with a different T.
 */
using System;
using System.Collections.Generic;
using PrideZa.PropertyGrid.DataFeeds;

namespace PrideZa.PropertyGrid.Core.DataFeeds
{
    internal class DataFeedManager
    {
        /// <summary>
        /// Feeds are stored as object so that feeds of different T share one dictionary.
        /// </summary>
        private readonly Dictionary<DataFeed, object> _genDataFeeds = [];

        internal void Register<T>(DataFeed dataFeed, IDataFeed<T> feed)
        {
            _genDataFeeds.Add(dataFeed, feed);
        }

        internal IDataFeed<T> GetDataFeed<T>(DataFeed dataFeed)
        {
            return _genDataFeeds.TryGetValue(dataFeed, out var feed) && feed is IDataFeed<T> genFeed
                ? genFeed
                : throw new ArgumentException($"Data feed '{dataFeed}' not found.");
        }
    }
}
