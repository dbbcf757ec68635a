/*
 * Resolves values in a connection model, either by running C# scripts through the Roslyn scripting
 * API or by walking a dot-separated path of indexed segments. Evaluate and Execute hand a model
 * and a context to each script as globals. GetValueFromModel starts at the stored model and, for
 * each segment, calls a member chosen by the segment's prefix, passing the integer read from that
 * segment and binding the call at run time. GetArrayFromModel repeats that lookup for
 * comma-separated paths. Disposing drops the model and context references, after which path
 * lookups return null.
 */
namespace SyneLin.ConnectionBuilder
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using ConnectionHelpers;
    using SyneLin.Connections;
    using SyneLin.Connections.Model;
    using Microsoft.CSharp.RuntimeBinder;
    using Microsoft.CodeAnalysis.CSharp.Scripting;
    using Microsoft.CodeAnalysis.Scripting;

    public class ConnectionScriptEngine : IConnectionScriptEngine, IDisposable
    {
        private IScriptExecutionContext context;
        private bool disposedValue;
        /// <summary>
        /// Handed to scripts as a global and used as the root of path lookups; set by the
        /// constructor and the Model setter, cleared by Dispose.
        /// </summary>
        private IConnectionModel model;

        private static readonly char[] Delimiters = new char[] { ',' };
        internal static readonly char closeParen = ')';
        internal static readonly char[] dotSeparator = new char[] { '.' };

        /// <summary>
        /// Segment prefixes are read from MessageResources once, when the type initializes;
        /// GetValueFromModel matches each path segment against them.
        /// </summary>
        internal static readonly string positionToken = MessageResources.GetString(1311);
        internal static readonly string countToken = MessageResources.GetString(1328);
        internal static readonly string offsetToken = MessageResources.GetString(1347);
        internal static readonly string hashToken = MessageResources.GetString(1376);
        internal static readonly string intToken = MessageResources.GetString(1413);
        internal static readonly string rowToken = MessageResources.GetString(1450);
        internal static readonly string columnToken = MessageResources.GetString(1497);
        internal static readonly string unsupportedToken = MessageResources.GetString(1552);

        public IScriptExecutionContext Context
        {
            get
            {
                return this.context;
            }
            internal set
            {
                this.context = value;
            }
        }

        public ConnectionScriptEngine(IScriptExecutionContext context, IConnectionModel model)
        {
            this.Context = context;
            this.Model = model;
        }

        public IConnectionModel Model
        {
            get
            {
                return this.model;
            }
            set
            {
                this.model = value;
            }
        }

        /// <summary>
        /// Scripts are C#: they see the model as Model and the context as Context.
        /// </summary>
        private static readonly ScriptOptions Options = ScriptOptions.Default
            .AddReferences(typeof(ConnectionScriptEngine).Assembly)
            .AddImports("System", "System.Linq", "SyneLin.Connections", "SyneLin.Connections.Model");

        /// <summary>
        /// Blocks until the script finishes and returns the value of its final expression; the
        /// globals are built from the stored model and context on every call.
        /// </summary>
        public object Evaluate(string script)
        {
            return CSharpScript.EvaluateAsync(script, Options, new ConnectionScriptGlobals { Model = this.model, Context = this.context }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Uses the context passed in rather than the stored one, and returns the stored model, so
        /// the script's effect shows only through changes it makes to that object.
        /// </summary>
        public IConnectionModel Execute(IScriptExecutionContext context, string actionScript)
        {
            CSharpScript.RunAsync(actionScript, Options, new ConnectionScriptGlobals { Model = this.model, Context = context }).GetAwaiter().GetResult();
            return this.model;
        }

        public object GetValueFromModel(string script)
        {
            string[] properties = script.Split(dotSeparator);

            object obj = this.model;
            foreach (string p in properties)
            {
                // A null step ends the walk early, and the remaining segments are skipped so that
                // null is returned.
                if (obj == null)
                {
                    break;
                }

                // Prefixes are tested in this order, and the first one that matches decides which
                // member is called with the segment's number.
                if (p.StartsWith(hashToken))
                {
                    int inx = GetIntValue(p, hashToken.Length);
                    // The bound is checked against the stored model's Beams count, not the current
                    // object: with 3 beams, index 3 passes and 4 throws.
                    if (Model.Beams.Count < inx)
                    {
                        throw new System.ArgumentOutOfRangeException(null, string.Format(string.Empty, inx));
                    }

                    obj = InvokeMember(obj, MessageResources.GetString(1005), inx);
                }
                else if (p.StartsWith(intToken))
                {
                    int inx = GetIntValue(p, intToken.Length);
                    obj = InvokeMember(obj, MessageResources.GetString(1040), inx);
                }
                else if (p.StartsWith(positionToken))
                {
                    int inx = GetIntValue(p, positionToken.Length);
                    obj = InvokeMember(obj, MessageResources.GetString(1075), inx);
                }
                else if (p.StartsWith(countToken))
                {
                    int inx = GetIntValue(p, countToken.Length);
                    // A count below 1 ends the whole lookup with null without calling the member.
                    if (inx < 1)
                    {
                        return null;
                    }

                    obj = InvokeMember(obj, MessageResources.GetString(1090), inx);
                }
                else if (p.StartsWith(offsetToken))
                {
                    int inx = GetIntValue(p, offsetToken.Length);
                    // A negative offset returns null, while zero is passed through.
                    if (inx < 0)
                    {
                        return null;
                    }

                    obj = InvokeMember(obj, MessageResources.GetString(1107), inx);
                }
                else if (p.StartsWith(rowToken))
                {
                    int inx = GetIntValue(p, rowToken.Length);
                    obj = InvokeMember(obj, MessageResources.GetString(1134), inx);
                }
                else if (p.StartsWith(columnToken))
                {
                    int inx = GetIntValue(p, columnToken.Length);
                    obj = InvokeMember(obj, MessageResources.GetString(1179), inx);
                }
                else
                {
                    // A segment that matches no prefix throws: NotSupportedException for the
                    // unsupported prefix, ArgumentException otherwise.
                    if (p.StartsWith(unsupportedToken))
                    {
                        throw new System.NotSupportedException(string.Empty);
                    }

                    throw new System.ArgumentException(MessageResources.GetString(1232));
                }
            }

            return obj;
        }

        public IEnumerable<T> GetArrayFromModel<T>(string script)
        {
            // Each comma-separated item is a full path resolved from the model root, and results
            // keep the input order. The cast throws InvalidCastException on a mismatched type, and
            // NullReferenceException when a null result is cast to a value type.
            var itemScripts = script.Split(Delimiters);
            var result = new List<T>(itemScripts.Length);
            foreach (string item in itemScripts)
            {
                result.Add((T)this.GetValueFromModel(item));
            }

            return result;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Clearing happens once, and later calls do nothing.
            if (!this.disposedValue)
            {
                this.context = null;
                this.model = null;
                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Parses the text between startInx and the first ')': for "ab(12)" with startInx 3, ')' is
        /// at 5, so "12" is read. Without a ')' the length is negative and Substring throws;
        /// non-digits make int.Parse throw FormatException.
        /// </summary>
        public static int GetIntValue(string txt, int startInx)
        {
            int inx = txt.IndexOf(closeParen);
            string value = txt.Substring(startInx, inx - startInx);
            return int.Parse(value);
        }

        public static int GetIntValue(string txt)
        {
            // Reading starts just after the first '(': for "f(7)" that is index 2, and ')' at 3
            // yields "7". With no '(' the index becomes 0.
            return GetIntValue(txt, txt.IndexOf('(') + 1);
        }

        private static object InvokeMember(object target, string memberName, int argument)
        {
            // Builds the same dynamic call that target.memberName(argument) would compile to. The
            // member is looked up on the receiver's run-time type, the int keeps its static type,
            // and accessibility is judged from this class. A missing member or wrong signature
            // raises RuntimeBinderException, and a fresh call site is created on every call.
            var binder = Binder.InvokeMember(
                CSharpBinderFlags.None,
                memberName,
                null,
                typeof(ConnectionScriptEngine),
                new[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                });
            var site = CallSite<Func<CallSite, object, int, object>>.Create(binder);
            return site.Target(site, target, argument);
        }
    }
}
