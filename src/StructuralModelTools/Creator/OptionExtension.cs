/*
 * Adds a lazy fallback to LanguageExt Option: the given factory runs only when the option holds no
 * value.
 */
using System;
using LanguageExt;

namespace StructuralModelTools.Creator
{
    internal static class OptionExtension
    {
        public static Option<T> Otherwise<T>(this Option<T> option, Func<Option<T>> source)
        {
            if (option.IsSome)
            {
                return option;
            }

            return source();
        }
    }
}
