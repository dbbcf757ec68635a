/*
 * Answers license and feature checks by loading a companion assembly beside the executing one and
 * reading an integer-keyed dictionary from it. Each entry point reloads that data, casts it to
 * IDictionary<int, object>, then reads, tests or adds an entry. A key counts as enabled only when
 * its value is present and a nonzero int.
 */
namespace Licensing
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Marker attribute whose constructor ignores its string, so applying it records nothing beyond
    /// its presence.
    /// </summary>
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {

        }
    }
    internal static partial class LicenseChecker
    {
        internal static bool IsLicenseValid()
        {
            object i = LoadLicenseData();
            if (i != null)
            {
                // Overall validity is the flag stored under key 7.
                return ValueHolder(i as IDictionary<int, object>, ExtractSoftSystemId(() => 7));
            }
            return false;
        }

        internal static bool IsFeatureEnabled(int featureId)
        {
            object i = LoadLicenseData();
            if (i != null)
            {
                return ValueHolder(i as IDictionary<int, object>, featureId);
            }
            return false;
        }

        internal static void SetValue(int featureId, object value)
        {
            IDictionary<int, object> dict = LoadLicenseData() as IDictionary<int, object>;
            // Under the IDictionary contract Add throws when the key already exists, so this only
            // inserts features not yet present.
            dict.Add(ExtractSoftSystemId(() => featureId), value);
        }

        internal static object GetValue(int featureId)
        {
            object obj = default;
            var i = (LoadLicenseData() as IDictionary<int, object>).TryGetValue(featureId, out obj);
            return obj;
        }

        private static bool ValueHolder(IDictionary<int, object> i, int featureId)
        {
            object val__ = null;
            bool contained = i.TryGetValue(ExtractSoftSystemId(() => featureId), out val__);

            // A missing key leaves val__ null, so absence and a stored 0 both yield false; the
            // (int) unboxing needs the stored value to be an int.
            if (val__ == null || (int)val__ == 0)
            {
                return false;
            }
            return true;
        }

        internal static object LoadLicenseData()
        {
            Cipher crypto = new Cipher();
            var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            // The CodeBase URI's host and path are unescaped into a local path, its directory is
            // taken, and the decoded file name is joined to it.
            Assembly assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Uri.UnescapeDataString(Path.Combine(uriBuilder.Host, uriBuilder.Path))), FetchAgentDetails(() => crypto.Decode(ClientNameData, 8, '\0'))));
            Type licenseType = assembly.GetType(crypto.Decode(TypeNameData, 0xC, '\0'), true, true);
            // The decoded property is read with a null target, as a static, to get an instance;
            // the second decoded property on that instance is the returned data.
            object instance = licenseType.GetProperty(crypto.Decode(InstancePropertyData, 0x1f, '\0')).GetValue(null, null);
            return instance.GetType().GetProperty(crypto.Decode(DataPropertyData, 0x1f, '\0')).GetValue(instance);
        }

        private static string FetchAgentDetails(Func<string> iss) => iss();

        private static int ExtractSoftSystemId(Func<int> iss) => iss();
    }
}
