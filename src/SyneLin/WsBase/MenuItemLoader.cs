/*
 * Sets up a session with ConnectionEditor when constructed, and on Enable passes values taken from
 * a dictionary obtained by reflection to a series of ConnectionEditor calls. Enable proceeds only
 * when DoInitialize did not return 1. It fills DEKeys through the parameterless GenerateDrive
 * before ClearNode and FormatServer read it. The aliases flag limits Enable to one run per
 * instance, and sparseReason does the same for Dispose. String and int constants come through the
 * GenerateDrive delegate overloads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace SyneLin.WsBase
{
    internal sealed class MenuItemLoader : IDisposable
    {
        /// <summary>
        /// Set in the constructor and later passed as AssemblyHelper.ClearNode(DEKeysFile, 0, 2)
        /// into the name list that GenerateDrive() builds.
        /// </summary>
        private string DEKeysFile;
        /// <summary>
        /// Stays null until Enable has run GenerateDrive(), and is read as key/value pairs by
        /// ClearNode and FormatServer.
        /// </summary>
        private object DEKeys;
        const int childLog = 80;
        /// <summary>
        /// The initializer value 1 is replaced by the result of DoInitialize, and Enable treats 1
        /// as a signal to do nothing.
        /// </summary>
        readonly int interceptor = 1;
        bool sparseReason;
        private bool aliases;

        /// <summary>
        /// Initialize ConnectionEditor
        /// </summary>
        public MenuItemLoader(string appName)
        {
            // The path given to DoInitialize is the local application data folder joined with
            // three generated pieces around fileName, and the executing assembly's version string
            // is passed alongside appName.
            DEKeysFile = GenerateDrive(() => PluginSet.ClearNode(100));
            var fileName = GenerateDrive(() => PluginSet.ClearNode(111));
            var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + GenerateDrive(() => PluginSet.ClearNode(126)) + fileName + GenerateDrive(() => PluginSet.ClearNode(139));
            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.interceptor = ConnectionEditor.DoInitialize(appName, version, path);
        }

        public void Enable()
        {
            // Both conditions must hold: Enable has not already completed, and initialization did
            // not return 1.
            if (aliases == false)
            {
                if (this.interceptor != 1)
                {
                    // Has to run before ClearNode() and FormatServer(), because both of them read
                    // DEKeys.
                    this.GenerateDrive();
                    ConnectionEditor.DoPhdl_RAIW(GetAppInfo(), true);
                    ConnectionEditor.DoPhdl_RVLIW(ClearNode(), true);
                    ConnectionEditor.DoPhdl_RPLIW(NavigateXmlFile(), FormatServer(), true);
                    ConnectionEditor.DoPhdl_SDOTFA();
                    ConnectionEditor.DoPhdl_SAC(1);
                    ConnectionEditor.DoPhdl_StaCS();
                    aliases = true;
                }
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private void GenerateDrive()
        {
            string DEKeysFolder = GenerateDrive(() => PluginSet.ClearNode(146));
            string DEKeysList = GenerateDrive(() => PluginSet.ClearNode(159));
            // The first member lookup uses public static binding flags, and its value is read with
            // a null target. That is what a static member needs.
            object str = TemplateEditor.ClearNode(Options.ClearNode(SolutionResolver.ClearNode(ServerResolver.ClearNode(new string[]{ DEKeysList, DEKeysFolder, AssemblyHelper.ClearNode(DEKeysFile, 0, 2), PluginSet.ClearNode(95), DEKeysList, GenerateDrive(() => PluginSet.ClearNode(168)) })), GenerateDrive(() => PluginSet.ClearNode(179)), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public), null);
            // The second lookup uses public instance flags and reads its value from str, so DEKeys
            // comes from the object obtained on the line above.
            System.Reflection.PropertyInfo pck = Options.ClearNode(Bookmark.ClearNode(str), GenerateDrive(() => PluginSet.ClearNode(196)), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            this.DEKeys = TemplateEditor.ClearNode(pck, str);
        }

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private string GetAppInfo()
        {
            return string.Empty;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private string ClearNode()
        {
            // Walks DEKeys and appends a formatted entry for each pair that passes both bounds,
            // above 859 and below 3000, then returns the built text. Pairs at 859 or 3000 and
            // beyond are skipped.
            StringBuilder sb = DiskSerializer.ClearNode();
            IEnumerator<KeyValuePair<int, object>> storeEnum = AddinSet.ClearNode(this.DEKeys as ICollection<KeyValuePair<int, object>>);
            try
            {
                while (ReferenceOptions.ClearNode(storeEnum))
                {
                    KeyValuePair<int, object> pair = SymbolAttribute.ClearNode(storeEnum);
                    int key = DiskService.ClearNode(ref pair);
                    if (key > GenerateDrive(() => 859))
                    {
                        if (DiskService.ClearNode(ref pair) < GenerateDrive(() => 3000))
                        {
                            TextFileEventArgs.ClearNode(sb, ServerDictionary.ClearNode(this.GenerateDrive(() => PluginSet.ClearNode(205)), (object)DiskService.ClearNode(ref pair), DirectoryConverter.ClearNode(ref pair)));
                        }
                    }
                }
            }
            finally
            {
                // Releases the enumerator even when formatting throws, but only if one was
                // actually obtained.
                if (storeEnum != null)
                    PackageService.ClearNode(storeEnum);
            }
            return ActivityContext.ClearNode(sb);
        }

        private string NavigateXmlFile()
        {
            return string.Empty;
        }

        private string FormatServer()
        {
            // Returns one generated string when key 1040 holds a non-zero int. It returns another
            // when key 860 holds exactly 1 and nothing was read for key 868, and an empty string
            // otherwise. For example, 1040 = 0, 860 = 1 and 868 missing gives the second string.
            var de = this.DEKeys as IDictionary<int, object>;
            object ver = null;
            if (StoreLoader.ClearNode(de, GenerateDrive(() => 1040), ref ver) && ver != null && (int)ver != 0)
            {
                return this.GenerateDrive(() => PluginSet.ClearNode(224));
            }

            var de2 = this.DEKeys as IDictionary<int, object>;
            object ver2 = null;
            var hasver = StoreLoader.ClearNode(de2, GenerateDrive(() => 868), ref ver2);
            object res = null;
            StoreLoader.ClearNode(this.DEKeys as IDictionary<int, object>, GenerateDrive(() => 860), ref res);
            if (res != null && (int)res == 1 && ver2 == null)
            {
                return this.GenerateDrive(() => PluginSet.ClearNode(229));
            }

            return string.Empty;
        }

        public void Dispose()
        {
            // Passing true makes the first Dispose call run the one-time ViewDesigner.ClearNode
            // step.
            this.GenerateDrive(true);
            GC.SuppressFinalize(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private void GenerateDrive(bool query)
        {
            // Only the first call does anything; a call with query false just marks the step done
            // without running it.
            if (!this.sparseReason)
            {
                if (query)
                {
                    int tactics = ViewDesigner.ClearNode();
                }
                this.sparseReason = true;
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private string GenerateDrive(System.Func<string> query)
        {
            // Every generated string in this class goes through this overload.
            return FunctionSite.ClearNode(query);
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Diagnostics.DebuggerStepThrough]
        private static int GenerateDrive(System.Func<int> query) {
            // The numeric bounds and keys used in ClearNode and FormatServer go through this
            // static overload.
            return ServerList.ClearNode(query);
        }
    }
}
