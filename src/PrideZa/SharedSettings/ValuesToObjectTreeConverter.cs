using PrideZa.Diagnostics;
using PrideZa.SharedSettings.Helpers;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PrideZa.SharedSettings
{
    /// <summary>
    /// Maps a flat, ordered sequence of stored values onto a typed settings object and back. Both
    /// directions walk public properties in the same order, so a value's position in the sequence
    /// is its only link to a property.
    /// </summary>
    public class ValuesToObjectTreeConverter : IValuesToObjectTreeConverter
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("sharedsettings.valtoobjtreeservice");
        private readonly IConvertersProvider convertersProvider;

        public ValuesToObjectTreeConverter(IConvertersProvider convertersProvider)
        {
            this.convertersProvider = convertersProvider;
        }

        /// <summary>
        /// Converts the IEnumerable of settings values to an Object tree decribed by type T.
        /// Compined keys are written into the leaves of tree as corresponding values
        /// </summary>
        /// <typeparam name="T">Type which describes the Object tree</typeparam>
        /// <param name="settingsValues">IEnumerable of the values which should be parsed into the Object tree.
        /// The order of the values and keys should be the same. Otherwise correct values cannot be written to the
        /// output object tree because their positions are dependent of order of the read values</param>
        /// <returns>Returns Object which is an instance of the input type <typeparamref name="T"/>
        /// with values stored in the correspondding properties</returns>
        public T Convert<T>(IEnumerable<object> settingsValues)
        {
            var type = typeof(T);

            // One enumerator is shared by the whole recursion, so each leaf consumes exactly one
            // value in visiting order. Fewer values than leaves is not detected here.
            return (T)Convert(type, settingsValues.GetEnumerator());
        }

        /// <summary>
        /// The general recursive method which converts the settings values to the defined Object tree
        /// It invokes to itself untill typeToBuild is primitive type or a type without a converter is met.
        /// </summary>
        /// <param name="typeToBuild">Type which describes constructing object</param>
        /// <param name="valuesEnumerator">Enumeratort of the values which should be written into the constructing object.</param>
        private object Convert(Type typeToBuild, IEnumerator<object> valuesEnumerator)
        {
            if (convertersProvider.IsFinalType(typeToBuild))
            {
                // The result of MoveNext is ignored. Once the values run out, Current is whatever
                // the enumerator yields past its end, not an error.
                valuesEnumerator.MoveNext();
                return valuesEnumerator.Current;
            }

            // create an instance which type is described by the typeToBuild and then write values into all it's properties
            // by invoking this method iteratively
            object objectTreeLevelToBuild = Activator.CreateInstance(typeToBuild);

            // This must visit properties in the same order as ConvertBack, or values land on the
            // wrong properties.
            foreach (var property in GetPublicPropertiesOrderedByName(typeToBuild))
            {
                // Non-final property types recurse and need a public parameterless constructor for
                // Activator.CreateInstance.
                object valueInObjectTree = Convert(property.PropertyType, valuesEnumerator);
                property.SetValue(objectTreeLevelToBuild, valueInObjectTree);
            }

            return objectTreeLevelToBuild;
        }

        /// <summary>
        /// Converts Object tree given by the instance of a type to the linear list of setting values
        /// described by fundamental types
        /// </summary>
        /// <param name="objectTree">instance of a type to be converted to the linear list</param>
        /// <returns>list of setting values described by fundamental primitive types which are stored 
        /// in the leaves of the object tree</returns>
        /// <exception cref="ArgumentNullException">objectTree is null</exception>
        public IEnumerable<object> ConvertBack(object objectTree)
        {
            // A null root is rejected. A null nested property value reaches this same check on the
            // recursive call, so a partly filled tree cannot be flattened.
            if (objectTree == null)
            {
                ideaLogger.LogDebug("Argument objectTree is null");
                Ensure.ArgumentNotNull(objectTree, nameof(objectTree));
            }
            Type objectTreeType = objectTree.GetType();

            // A final type is emitted as a single leaf value, even a collection or a type handled
            // by a converter.
            if (convertersProvider.IsFinalType(objectTreeType))
            { yield return objectTree; }
            else
            {
                foreach (PropertyInfo property in GetPublicPropertiesOrderedByName(objectTreeType))
                {
                    // The operation scope names the property, so a failure deep in the tree is
                    // logged with its property path.
                    using (ideaLogger.PushOperation($"{nameof(ConvertBack)}({property.Name})"))
                    {
                        foreach (var val in ConvertBack(property.GetValue(objectTree)))
                        {
                            yield return val;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts by the concatenated key parts with ordinal comparison. GetProperties gives no
        /// guaranteed order, while this order depends only on the generated keys and not on culture
        /// or declaration order.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetPublicPropertiesOrderedByName(Type objectTreeType)
        {
            // ordering the properties ensures that even when properties in the class definition are defined
            // in different order the keys will be generated in the same order.

            /*
             * GetProperties doesn't ensure any specific order of the output list (the order corresponds to the
             * order of properties stored in Assembly.
             * EX: If k1 and k2 belong to type/assembly of CustomizationSettings and if k1 comes before k2,
             *    then the order of keys in output is not certain (it is determined by the compiler)
             *          AUTOMATE SECTIONS BUILD [KeySeparator] REPORT GENERATION
             * If k1 and k2 belong to type/assembly of GeneralSettings and if they come accordingly,
             *    then the order of keys in output is ordered correctly
             *          Check[KeySeparator]AUTOMATE SECTIONS BUILD REPORT GENERATION
             */
            return objectTreeType
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .OrderBy(property =>
                {
                    var propertyKeyParts = PropertyKeyPartsGenerator.GetKeyPartsOfProperty(property);
                    string propertyKey = string.Join("", propertyKeyParts);

                    return propertyKey;
                }, StringComparer.Ordinal);
        }
    }
}
