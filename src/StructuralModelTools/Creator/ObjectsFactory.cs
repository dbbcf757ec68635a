/*
 * Declares per-type lookup tables for the factory: three instance dictionaries keyed by Type, and
 * one static set of types.
 */
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        readonly IDictionary<Type, UserCreatorFunc> userCreators;
        readonly IDictionary<Type, UserConversionFunc> userConversions;
        readonly IDictionary<Type, CheckDataFunc> checkData;

        /// <summary>
        /// Shared by every instance, and null until some code assigns it.
        /// </summary>
        internal static HashSet<Type> UseFromSMClass;
    }
}
