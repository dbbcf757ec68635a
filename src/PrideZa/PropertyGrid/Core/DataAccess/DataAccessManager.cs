/*
 * Routes property reads, writes and on-set notifications to the CachedDataWrapper responsible for
 * each property. List builds the property list once per DataType by asking each wrapper the
 * selector dispatcher returns for that type, and records which wrapper owns each (type, property)
 * pair. Get and Set map the instance to a DataType and look up that pair, so List must already
 * have run for that type or they throw ArgumentException.
 */
using System;
using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.DataAccess;

namespace PrideZa.PropertyGrid.Core.DataAccess
{
    internal class DataAccessManager
    {
        private readonly DataTypeConverterManager _dataTypeConverter;
        private readonly DataAccessSelectorDispatcher _selectorDispatcher;
        private readonly Dictionary<DataType, List<Property>> _properties = [];
        /// <summary>
        /// Keyed by DataType as well as property, because the same Property may be served by
        /// different wrappers for different types.
        /// </summary>
        private readonly Dictionary<(DataType, Property), CachedDataWrapper> _targetWrappers = [];
        /// <summary>
        /// OnSet routing ignores the type: TryAdd keeps the first wrapper that claimed the property
        /// for any type.
        /// </summary>
        private readonly Dictionary<Property, CachedDataWrapper> _onSetTargetWrappers = [];

        internal DataAccessManager(DataAccessSelectorDispatcher selectorDispatcher, DataTypeConverterManager dataTypeConverter)
        {
            _selectorDispatcher = selectorDispatcher;
            _dataTypeConverter = dataTypeConverter;
        }

        internal IReadOnlyCollection<Property> List(IDataAccessContext context, DataType type)
            => GetOrBuildProperties(context, type);

        internal object? Get(IDataAccessContext context, object? instance, Property property)
            => GetWrapper(instance, property).Get(context, instance, property);

        internal SetResult Set(IDataAccessContext context, object? instance, Property property, object? value)
            => GetWrapper(instance, property).Set(context, instance, property, value);
      
        internal void OnSet(Property property)
            => GetOnSetWrapper(property).OnSet(property);

        private CachedDataWrapper GetWrapper(object? obj, Property property)
        {
            // The instance, which may be null, is mapped to a DataType whose properties must
            // already have been built by List.
            var type = _dataTypeConverter.Convert(obj);
            if (!_targetWrappers.TryGetValue((type, property), out var wrapper))
                throw new ArgumentException($"No data access set up for the property. Property: {property}");

            return wrapper;
        }

        private CachedDataWrapper GetOnSetWrapper(Property property)
        {
            if (!_onSetTargetWrappers.TryGetValue(property, out var wrapper))
                throw new ArgumentException($"No data access set up for the property. Property: {property}");

            return wrapper;
        }

        private List<Property> GetOrBuildProperties(IDataAccessContext context, DataType type)
        {
            if (_properties.TryGetValue(type, out var r))
                return r;

            return BuildProperties(context, type);
        }

        private List<Property> BuildProperties(IDataAccessContext context, DataType type)
        {
            List<Property> p = [];
            // The first wrapper to list a property for this type owns it, and later duplicates are
            // skipped for routing but still appended to the list. For example, if wrappers A and B
            // both list P, then P appears twice in the result and Get for P goes to A.
            foreach (var wrapper in _selectorDispatcher.Get(type))
            {
                var properties = wrapper.List(context, type);
                p.AddRange(properties);
                foreach (var property in properties)
                {
                    if (!_targetWrappers.ContainsKey((type, property)))
                    {
                        _targetWrappers.Add((type, property), wrapper);
                        _onSetTargetWrappers.TryAdd(property, wrapper);
                    }
                }
            }

            _properties.Add(type, p);
            return p;
        }
    }
}
