/*
 * Answers whether numbered modules are enabled by reading an integer-keyed dictionary that is
 * fetched through reflection from an assembly loaded from the executing assembly's folder.
 * GetDEInstance locates that dictionary again on every call, and Check, CheckLastRelease and Set
 * all go through it. ModuleCheck and Set both add 1000 to the caller's key, so module 8 is stored
 * under key 1008. A stored value counts as enabled only when it is a non-zero int.
 */
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SyneLin.WsBase
{
    internal static class CheckModules
    {
        static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("mods");
        /// <summary>
        /// Returns true only when keys 8, 16, 19, 33, 37, 41, 46, 48, 51, 53 and 55 all pass
        /// ModuleCheck. The nested ifs stop at the first key that fails, and a null dictionary
        /// gives false.
        /// </summary>
        internal static bool CheckLastRelease()
        {
            var de = GetDEInstance();
            if (de != null)
            {
                var list = de as IDictionary<int, object>;
                if (ModuleCheck(list, GetInt(() => 8)) == true)
                    if (ModuleCheck(list, GetInt(() => 16)) == true)
                        if (ModuleCheck(list, GetInt(() => 19)) == true)
                            if (ModuleCheck(list, GetInt(() => 33)) == true)
                                if (ModuleCheck(list, GetInt(() => 37)) == true)
                                    if (ModuleCheck(list, GetInt(() => 41)) == true)
                                        if (ModuleCheck(list, GetInt(() => 46)) == true)
                                            if (ModuleCheck(list, GetInt(() => 48)) == true)
                                                if (ModuleCheck(list, GetInt(() => 51)) == true)
                                                    if (ModuleCheck(list, GetInt(() => 53)) == true)
                                                        return ModuleCheck(list, GetInt(() => 55));
            }
            return false;
        }

        /// <summary>
        /// Tests a single key the same way, and returns false without any lookup when the
        /// dictionary could not be obtained.
        /// </summary>
        internal static bool Check(int key)
        {
            var de = GetDEInstance();
            return de != null && ModuleCheck(de as IDictionary<int, object>, key);
        }

        /// <summary>
        /// Removing first means the Add never throws on a duplicate, so an existing entry is
        /// replaced; for example, Set(8, 1) leaves 1 under key 1008.
        /// </summary>
        internal static void Set(int key, object val)
        {
            var list = GetDEInstance() as IDictionary<int, object>;
            list.Remove(GetInt(() => 1000) + key);
            list.Add(GetInt(() => 1000) + key, val);
        }

        /// <summary>
        /// A missing entry or a null value leaves val null and gives false. Otherwise the value is
        /// unboxed as int, so a stored value of any other type throws InvalidCastException; 0 gives
        /// false and any other int gives true.
        /// </summary>
        private static bool ModuleCheck(IDictionary<int, object> de, int key)
        {
            object val = null;
            de.TryGetValue(GetInt(() => 1000) + key, out val);
            if (val == null || (int)val == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Combines UriBuilder's path and fragment and unescapes them, so a folder name containing
        /// '#' or escaped characters such as %20 is kept whole. It then loads a file from that
        /// folder, gets a type with throwOnError and ignoreCase set, reads a static property, and
        /// reads an instance property from that property's value. A type that cannot be found
        /// throws instead of returning null.
        /// </summary>
        internal static object GetDEInstance()
        {
            ProjectOptions enc = new ProjectOptions();
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            Assembly asm = Assembly.LoadFrom(Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path + uri.Fragment)) + GetStr(() => enc.GenerateDrive(() => new byte[] { 84, 9, 73, 11, 69, 13, 32, 15, 83, 17, 125, 19, 121, 21, 123, 23, 119, 25, 116, 27, 50, 29, 122, 31, 76, 33, 78, 35 }, (byte)8, '\0')));
            var type = asm.GetType(enc.GenerateDrive(() => new byte[] { 79, 13, 71, 15, 62, 17, 81, 19, 123, 21, 123, 23, 117, 25, 117, 27, 114, 29, 48, 31, 100, 33, 103, 35 }, (byte)12, '\0'), true, true);
            var de = type.GetProperty(enc.GenerateDrive(() => new byte[] { 86, 32, 79, 34, 80, 36, 81, 38, 70, 40, 71, 42, 72, 44, 72, 46 }, (byte)31, '\0')).GetValue(null);
            var mods = de.GetType().GetProperty(enc.GenerateDrive(() => new byte[] { 91, 32, 64, 34, 87, 36, 68, 38 }, (byte)31, '\0')).GetValue(de, null);
            return mods;
        }

        /// <summary>
        /// Runs the delegate and returns the string it produces.
        /// </summary>
        private static string GetStr(System.Func<string> source)
        {
            return source();
        }

        /// <summary>
        /// Runs the delegate and returns the int it produces.
        /// </summary>
        private static int GetInt(System.Func<int> source)
        {
            return source();
        }
    }
}
