using System;

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Checks of arguments and states that the code relies on; a failed one throws.
    /// </summary>
    public static class Ensure
    {
        public static void ArgumentNotNull(object argument, string argumentName)
        {
            if (argument == null)
                throw new ArgumentNullException(argumentName);
        }

        public static void ReferenceNotNull(object reference, string message)
        {
            if (reference == null)
                throw new NullReferenceException(message);
        }

        public static void Assert(bool condition, string message)
        {
            if (!condition)
                throw new InvalidOperationException(message);
        }
    }
}
