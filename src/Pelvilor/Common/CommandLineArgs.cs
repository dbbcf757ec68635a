/*
 * Parses the process command line once, in the static constructor, into argument and value pairs
 * that the Contains overloads query; the executable path is skipped. The constants are the strings
 * the program looks for. Those without a leading dash match standalone tokens, which carry a null
 * value.
 */
using System;
using System.Collections;
using System.Linq;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;

namespace Pelvilor.Common
{
    public static class CommandLineArgs
    {
        public const string Brazil = "brazil";
        public const string Crit = "-crit";
        public const string LoadTable = "-load-table";
        public const string MyDain = "-mydain";
        public const string NoRecentFiles = "norecentfiles";
        public const string Out = "-out";
        public const string Plind = "talvedex";
        public const string SameSpanExtLoadRatio = "-samespanext-loadratio";
        public const string NoVersion = "no-version";
        public const string NoVersionCheck = "no-version-check";
        private static readonly IList<ProgramArgument> arguments;
        [DebuggerDisplay("{Argument}: {Value}")]
        internal sealed class ProgramArgument
        {
            public string Argument { get; }

            public string Value { get; }

            public ProgramArgument(string argument)
            {
                this.Argument = argument;
            }

            public ProgramArgument(string argument, string value)
            {
                this.Argument = argument;
                this.Value = value;
            }
        }
        public static IEnumerable Arguments => arguments;

        public static bool Contains(string p)
        {
            return arguments.Any(i => i.Argument == p);
        }

        /// <summary>
        /// Uses the first match. Without valueIsFile, the result tells whether a value followed the
        /// flag; with it, whether that value names an existing file. A missing value gives false.
        /// </summary>
        public static bool Contains(string p, out string value, bool valueIsFile = false)
        {
            ProgramArgument argument = arguments.FirstOrDefault(i => i.Argument == p);
            if (argument != null)
            {
                value = argument.Value;
                return valueIsFile ? System.IO.File.Exists(value) : value != null;
            }
            value = null;
            return false;
        }

        /// <summary>
        /// Parses with the invariant culture, so "1.5" gives 1.5 under any locale. A missing
        /// argument or an unparsable value returns false with value 0.
        /// </summary>
        public static bool Contains(string p, out double value)
        {
            ProgramArgument argument = arguments.FirstOrDefault(i => i.Argument == p);
            if (argument != null)
            {
                return double.TryParse(argument.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
            }
            value = 0;
            return false;
        }

        /// <summary>
        /// True only when every given argument is present; an empty list returns true.
        /// </summary>
        public static bool Contains(params string[] p)
        {
            return p.All(pp => arguments.Any(i => i.Argument == pp));
        }

        /// <summary>
        /// Has no body. Calling it runs the static constructor if that has not yet run, so parsing
        /// happens at a known moment.
        /// </summary>
        public static void Init() { }

        private static IList<ProgramArgument> ParseArguments(string[] args)
        {
            if (args == null || args.Length == 0)
                return Array.Empty<ProgramArgument>();

            var lstArgs = new List<ProgramArgument>();
            for (var i = 0; i < args.Length; i++)
            {
                // A dash token always takes the next token as its value, even another dash token:
                // "-crit -out x" gives -crit with value "-out", then x on its own. The i++ here
                // plus the loop's step skip the consumed value, and a trailing dash token gets
                // null.
                if (args[i].StartsWith("-"))
                {
                    var arg = args[i++];
                    string value = null;

                    if (i < args.Length)
                    {
                        value = args[i];
                    }

                    lstArgs.Add(new ProgramArgument(arg, value));
                }
                else
                {
                    lstArgs.Add(new ProgramArgument(args[i]));
                }
            }
            return lstArgs.ToArray();
        }
        static CommandLineArgs()
        {
            arguments = ParseArguments(Environment.GetCommandLineArgs().Skip(1).ToArray());
        }
    }
}
