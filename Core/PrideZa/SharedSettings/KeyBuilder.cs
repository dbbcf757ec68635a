using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using PrideZa.SharedSettings.Attributes;
using PrideZa.SharedSettings.Helpers;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Services;

namespace PrideZa.SharedSettings
{
    /// <summary>
    /// A leaf's key is the key parts of the properties on its path from the root (each property's
    /// prefix, name and suffix), with the version its CurrentVersion attribute gives (1 by default);
    /// a leaf is a value the converters take whole (a number, text, enum, colour, unit, ...).
    /// </summary>
    public class KeyBuilder : IKeyBuilder
    {
        private readonly IConvertersProvider convertersProvider;

        public KeyBuilder(IConvertersProvider convertersProvider)
        {
            this.convertersProvider = convertersProvider;
        }

        public SortedSet<Key> BuildKeys<TRoot, T>(Expression<Func<TRoot, T>> callChain)
            => new SortedSet<Key>(BuildKeyTypes(callChain).Select(x => x.Key));

        public SortedSet<KeyWithType> BuildKeyTypes<TRoot, T>(Expression<Func<TRoot, T>> callChain)
        {
            var path = new List<PropertyInfo>();
            Expression expression = callChain.Body;
            while (expression is UnaryExpression unary && unary.NodeType == ExpressionType.Convert)
                expression = unary.Operand;
            while (expression is MemberExpression member)
            {
                path.Insert(0, (PropertyInfo)member.Member);
                expression = member.Expression;
            }

            var keys = new SortedSet<KeyWithType>();
            if (path.Count == 0)
            {
                AddLeaves(keys, new List<string>(), typeof(TRoot), 1);
                return keys;
            }

            var parts = path.SelectMany(PropertyKeyPartsGenerator.GetKeyPartsOfProperty).ToList();
            PropertyInfo last = path[path.Count - 1];
            AddLeaves(keys, parts, last.PropertyType, VersionOf(last));
            return keys;
        }

        private void AddLeaves(SortedSet<KeyWithType> keys, List<string> parts, Type type, int version)
        {
            if (convertersProvider.IsFinalType(type))
            {
                keys.Add(new KeyWithType(new Key(parts, version), type));
                return;
            }

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                var propertyParts = parts.Concat(PropertyKeyPartsGenerator.GetKeyPartsOfProperty(property)).ToList();
                AddLeaves(keys, propertyParts, property.PropertyType, VersionOf(property));
            }
        }

        private static int VersionOf(PropertyInfo property) => property.GetCustomAttribute<CurrentVersionAttribute>()?.Version ?? 1;
    }
}
