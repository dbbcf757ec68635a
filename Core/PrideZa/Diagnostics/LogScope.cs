using System;
using System.Globalization;
using System.Text;
using System.Threading;

namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The properties pushed on the current flow of execution; each message written meanwhile carries them.
    /// </summary>
    internal sealed class LogScope : IDisposable
    {
        private static readonly AsyncLocal<LogScope> current = new AsyncLocal<LogScope>();

        private readonly LogScope parent;
        private readonly string name;
        private readonly object value;

        private LogScope(LogScope parent, string name, object value)
        {
            this.parent = parent;
            this.name = name;
            this.value = value;
        }

        public static IDisposable Push(string name, object value)
        {
            LogScope scope = new LogScope(current.Value, name, value);
            current.Value = scope;
            return scope;
        }

        /// <summary>
        /// " {name=value, ...}" for the properties pushed, the outermost first, or "" for none.
        /// </summary>
        public static string Describe()
        {
            LogScope scope = current.Value;
            if (scope == null)
            {
                return string.Empty;
            }

            StringBuilder text = new StringBuilder();
            for (; scope != null; scope = scope.parent)
            {
                text.Insert(0, (scope.parent != null ? ", " : string.Empty) + scope.name + "=" + Convert.ToString(scope.value, CultureInfo.InvariantCulture));
            }

            return " {" + text + "}";
        }

        public void Dispose()
        {
            if (current.Value == this)
            {
                current.Value = parent;
            }
        }
    }
}
