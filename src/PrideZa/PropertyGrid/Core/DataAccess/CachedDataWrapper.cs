/*
 * Wraps one IDataAccess and caches, per Property, the getter, setter, on-set action and value
 * convertors it hands out, so each is requested from the underlying access at most once per
 * wrapper. Get reads through the cached getter and then applies the get convertor. Set converts
 * first and then calls the cached setter. OnSet runs the cached action when there is one.
 */
using System;
using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.DataAccess;

namespace PrideZa.PropertyGrid.Core.DataAccess
{
    internal class CachedDataWrapper
    {
        private readonly Dictionary<Property, Func<IDataAccessContext, object?, object>> _getters = [];
        private readonly Dictionary<Property, Func<IDataAccessContext, object?, object?, SetResult>> _setters = [];
        /// <summary>
        /// Null is stored too, so a property whose OnSet yields no action is remembered and the
        /// data access is not asked for it again.
        /// </summary>
        private readonly Dictionary<Property, Action?> _onSetActions = [];
        private readonly IDataAccess _dataAccess;

        private readonly Dictionary<Property, Func<object?, object?>> _valueConvertorsToGet = [];
        private readonly Dictionary<Property, Func<object?, object?>> _valueConvertorsToSet = [];

        internal CachedDataWrapper(IDataAccess dataAccess)
        {
            _dataAccess = dataAccess;
        }

        public IReadOnlyCollection<Property> List(IDataAccessContext context, DataType type)
            => _dataAccess.List(context, type);

        public object? Get(IDataAccessContext context, object? instance, Property property)
        {
            if (!_valueConvertorsToGet.TryGetValue(property, out var convertor))
            {
                // Identity convertor used when the data access does not implement
                // IDataAccessConvertor, so values pass through unchanged.
                convertor = static obj => obj;
                if (_dataAccess is IDataAccessConvertor cnv)
                    convertor = cnv.GetGetterConvertor(property);

                _valueConvertorsToGet.Add(property, convertor);
            }

            if (!_getters.TryGetValue(property, out var getter))
            {
                getter = _dataAccess.Get(property);
                _getters.Add(property, getter);
            }

            var value = getter(context, instance);
            return convertor(value);
        }

        public SetResult Set(IDataAccessContext context, object? instance, Property property, object? value)
        {
            if (!_valueConvertorsToSet.TryGetValue(property, out var convertor))
            {
                convertor = static obj => obj;
                if (_dataAccess is IDataAccessConvertor cnv)
                    convertor = cnv.GetSetterConvertor(property);

                _valueConvertorsToSet.Add(property, convertor);
            }

            if (!_setters.TryGetValue(property, out var setter))
            {
                setter = _dataAccess.Set(property);
                _setters.Add(property, setter);
            }

            // This is the reverse of Get: the incoming value is converted before it reaches the
            // setter, and the setter's SetResult is returned unchanged.
            var convertedValue = convertor(value);
            return setter(context, instance, convertedValue);
        }

        public void OnSet(Property property)
        {
            if (!_onSetActions.TryGetValue(property, out var action))
            {
                action = _dataAccess.OnSet(property);
                _onSetActions.Add(property, action);
            }

            if (action is not null)
                action();
        }
    }
}
