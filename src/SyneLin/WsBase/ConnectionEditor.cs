/*
 * Forwards each public Do… call to a public static member, looked up by name through reflection,
 * on an object built from an assembly that is loaded once and cached. The first call to
 * InvokeMethod builds a directory from a URI, picks one of two file names by a boolean check,
 * loads the assembly from there and stores the object it yields in _instance. Later calls reuse
 * that cached object. Every member and file name comes from DecodeString over a PluginSet lookup,
 * so the wrapper methods differ only in the lookup index and the argument array they pass.
 */
namespace SyneLin.WsBase
{
    using System;
    using System.Reflection;

    internal static class ConnectionEditor
    {
        #region private data 

        /// <summary>
        /// Stays null until a load finishes; if any step of the load throws, nothing is assigned
        /// and the next call tries again.
        /// </summary>
        private static object _instance;

        /// <summary>
        /// Lock object for the one-time load, created once when the class is initialized and shared
        /// by all callers.
        /// </summary>
        private static readonly object SyncRoot = AssistantConverter.ClearNode();
        #endregion

        #region static methods 

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private static object InvokeMethod(string action, object[] entity)
        {
            // Double-checked load: this outer test skips the lock once _instance is set, and the
            // inner test stops a thread that waited for the lock from loading a second time.
            if (_instance == null)
            {
                object syncRoot = SyncRoot;
                // Set through the ref argument of the acquiring call; the finally block only
                // releases when it became true.
                bool lockTaken = false;
                try
                {
                    StoreFactory.ClearNode(syncRoot, ref lockTaken);
                    if (_instance == null)
                    {
                        UriBuilder uri = TreeNode.ClearNode(BuilderConverter.ClearNode(DiskSettings.ClearNode()));
                        string directory = VectorCollection.ClearNode(ProjectContext.ClearNode(ProjectAttribute.ClearNode(DockingPaneTree.ClearNode(uri), EditorSite.ClearNode(uri))));

                        // The names are resolved once per load; sharedName is used both to find
                        // the file and to build the object, while only one of fallbackName and
                        // preferredName is used.
                        string fallbackName = DecodeString(() => PluginSet.ClearNode(236));
                        string sharedName = DecodeString(() => PluginSet.ClearNode(251));
                        string preferredName = DecodeString(() => PluginSet.ClearNode(258));
                        Assembly assembly;

                        // The result of this check decides which file name is loaded; the
                        // directory and the other name part are the same on both branches.
                        if (StoreEventArgs.ClearNode())
                        {
                            assembly = BitmapSettings.ClearNode(ImageSerializer.ClearNode(directory, DecodeString(() => PluginSet.ClearNode(281)), sharedName, preferredName));
                        }
                        else
                        {
                            assembly = BitmapSettings.ClearNode(ImageSerializer.ClearNode(directory, DecodeString(() => PluginSet.ClearNode(281)), sharedName, fallbackName));
                        }

                        // Assigned only after the assembly has loaded, so other threads passing
                        // the outer test never see a half-built value.
                        _instance = ActionFactory.ClearNode(assembly, ConfigContext.ClearNode(DecodeString(() => PluginSet.ClearNode(296)), sharedName, DecodeString(() => PluginSet.ClearNode(309))));
                    }
                }
                finally
                {
                    // Releasing only when the flag is set avoids releasing a lock that was never
                    // acquired.
                    if (lockTaken)
                    {
                        OptionsStack.ClearNode(syncRoot);
                    }
                }
            }

            // The member is looked up with BindingFlags.Static | BindingFlags.Public and invoked
            // with entity as its arguments; the wrappers pass null for members that take no
            // parameters.
            return DriveType.ClearNode(DirectoryTable.ClearNode(Bookmark.ClearNode(_instance), action, BindingFlags.Static | BindingFlags.Public), _instance, entity);
        }

        /// <summary>
        /// Inicializuj dll okna s textem
        /// </summary>
        /// <param name="product">produkt</param>
        /// <param name="ver">ver</param>
        /// <param name="storage">storage</param>
        public static int DoInitialize(string product, string ver, string storage)
        {
            // The result is cast straight to int, so a member that returns null or a value of
            // another type makes this call throw.
            return (int)InvokeMethod(DecodeString(() => PluginSet.ClearNode(316)), new object[] { product, ver, storage });
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)InvokeMethod(DecodeString(() => PluginSet.ClearNode(341)), new object[] { arg });
        }

        public static int DoPhdl_StaCS()
        {
            // Passes null rather than an empty array because this member takes no arguments.
            return (int)InvokeMethod(DecodeString(() => PluginSet.ClearNode(362)), null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)InvokeMethod(DecodeString(() => PluginSet.ClearNode(387)), null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)InvokeMethod(DecodeString(() => PluginSet.ClearNode(412)), null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)InvokeMethod(DecodeString(() => PluginSet.ClearNode(437)), null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)InvokeMethod(DecodeString(() => PluginSet.ClearNode(464)), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)InvokeMethod(DecodeString(() => PluginSet.ClearNode(487)), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            // The argument order must match the parameter order of the invoked member, since
            // reflection binds the arguments by position.
            return (int)InvokeMethod(DecodeString(() => PluginSet.ClearNode(512)), new object[] { msg, name, overwrite });
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static string DecodeString(Func<string> conv)
        {
            // Each lookup is handed over as a delegate, and whatever FunctionSite.ClearNode
            // returns is passed on unchanged.
            return FunctionSite.ClearNode(conv);
        }
        #endregion
    }
}
