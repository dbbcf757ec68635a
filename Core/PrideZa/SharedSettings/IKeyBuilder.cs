using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings
{
    /// <summary>
    /// The keys of the leaf settings under a path of the tree (root => root.A.B), in key order.
    /// </summary>
    public interface IKeyBuilder
    {
        SortedSet<Key> BuildKeys<TRoot, T>(Expression<Func<TRoot, T>> callChain);

        SortedSet<KeyWithType> BuildKeyTypes<TRoot, T>(Expression<Func<TRoot, T>> callChain);
    }
}
