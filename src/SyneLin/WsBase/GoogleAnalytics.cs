/*
 * Sends tracking hits as form-encoded HTTP POSTs to a fixed endpoint. It implements ITrack
 * explicitly, so the two tracking methods can only be reached through the interface. Both build a
 * key/value list from the protocol version "1", the stored tracking and client IDs, a hit type
 * ("event" or "screenview") and a "ua" value from GetOsVer, then post it using a new HttpClient
 * that is disposed once the response arrives. GetOsVer asks WMI for the Win32_OperatingSystem
 * version and falls back to Environment.OSVersion.
 */
namespace SyneLin.WsBase
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>
    /// Google Analytics tracking.
    /// </summary>
    internal class GoogleAnalytics : ITrack
    {
        /// <summary>
        /// Set once in the constructor with no checks, so a null or empty ID is sent as given.
        /// </summary>
        private readonly string googleTrackingId;
        private readonly string googleClientId;
        private readonly string endpoint = "https://tracking.example/collect";
        /// <summary>
        /// Sent as the "v" field of every hit.
        /// </summary>
        private readonly string googleVersion = "1";

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleAnalytics"/> class.
        /// </summary>
        /// <param name="trackingId">Google Analytics host id.</param>
        /// <param name="clientId">Client identification.</param>
        public GoogleAnalytics(string trackingId, string clientId)
        {
            googleTrackingId = trackingId;
            googleClientId = clientId;
        }

        async Task<HttpResponseMessage> ITrack.TrackEvent(string category, string action, string label)
        {
            // IsNullOrEmpty means an empty string is rejected too, even though the exception type
            // says null.
            if (string.IsNullOrEmpty(category))
            {
                throw new ArgumentNullException("category");
            }

            if (string.IsNullOrEmpty(action))
            {
                throw new ArgumentNullException("action");
            }

            using (var client = new HttpClient())
            {
                // Built as a list of pairs rather than a dictionary so that the optional "el"
                // field can be appended afterward.
                List<KeyValuePair<string, string>> postData = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("v", googleVersion),
                    new KeyValuePair<string, string>("tid", googleTrackingId),
                    new KeyValuePair<string, string>("cid", googleClientId),
                    new KeyValuePair<string, string>("t", "event"),
                    new KeyValuePair<string, string>("ec", category),
                    new KeyValuePair<string, string>("ea", action),
                    new KeyValuePair<string, string>("ua", GetOsVer())
                };

                // A null label leaves out "el", but an empty string is still sent as an empty
                // field.
                if (label != null)
                {
                    postData.Add(new KeyValuePair<string, string>("el", label));
                }

                // ConfigureAwait(false) keeps the continuation off the caller's synchronization
                // context, so callers that block with Wait do not deadlock on a UI context.
                return await client.PostAsync(this.endpoint, new FormUrlEncodedContent(postData)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Get application OS version.
        /// </summary>
        /// <returns>OS verion.</returns>
        public static string GetOsVer()
        {
            try
            {
                using (var searcher = GetMngObj("Win32_OperatingSystem"))
                {
                    // When no WMI instance is found the runtime version is used instead, so the
                    // result always has the form "Windows/<version>", for example
                    // "Windows/10.0.19045".
                    return searcher == null ? string.Format("Windows/{0}", Environment.OSVersion.Version) : string.Format("Windows/{0}", searcher["Version"]);
                }
            }
            catch
            {
                // Any WMI failure, such as the service being unavailable, also falls back to the
                // runtime version, so GetOsVer never throws.
                return string.Format("Windows/{0}", Environment.OSVersion.Version);
            }
        }

        async Task<HttpResponseMessage> ITrack.TrackApplication(string appName, string screenView, string appVer)
        {
            string url = endpoint;

            if (string.IsNullOrEmpty(appName))
            {
                throw new ArgumentNullException("appName");
            }

            if (string.IsNullOrEmpty(screenView))
            {
                throw new ArgumentNullException("screenView");
            }

            // appVer is required here, unlike the optional label of an event hit.
            if (string.IsNullOrEmpty(appVer))
            {
                throw new ArgumentNullException("appVer");
            }

            using (HttpClient client = new HttpClient())
            {
                // The same screenView value goes into "cd", and appName goes into "an".
                var postData = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("v", googleVersion),
                    new KeyValuePair<string, string>("tid", googleTrackingId),
                    new KeyValuePair<string, string>("cid", googleClientId),
                    new KeyValuePair<string, string>("t", "screenview"),
                    new KeyValuePair<string, string>("an", appName),
                    new KeyValuePair<string, string>("av", appVer),
                    new KeyValuePair<string, string>("cd", screenView),
                    new KeyValuePair<string, string>("ua", GetOsVer())
                };

                HttpContent req = new FormUrlEncodedContent(postData);
                return await client.PostAsync(url, req).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns the first non-null instance of the named WMI class, or null when the class has
        /// no instances.
        /// </summary>
        private static ManagementObject GetMngObj(string className)
        {
            using (ManagementClass gpuClass = new ManagementClass(className))
            {
                foreach (ManagementObject mngUnit in gpuClass.GetInstances())
                {
                    using (mngUnit)
                    {
                        if (mngUnit != null)
                        {
                            return mngUnit;
                        }
                    }
                }
            }

            return null;
        }
    }
}
