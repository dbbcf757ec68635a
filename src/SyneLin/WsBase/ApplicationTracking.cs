namespace SyneLin.WsBase
{
    using System;
    using System.Collections.Generic;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using CI.Common;
    using PrideZa.Diagnostics;

    /// <summary>
    /// Provides methods related to tracking of the application
    /// </summary>
    public class ApplicationTracking
    {
        private readonly ITrack ga;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationTracking"/> class.
        /// </summary>
        /// <param name="trackingId">The tracking ID for Google Analytics.</param>
        public ApplicationTracking(string trackingId = "UA-000000000-0")
        {
            // A key missing from DE.Instance.Data leaves the matching value null.
            object education = null;
            object trial = null;
            object freeVersion = null;

            ((IDictionary<int, object>)DE.Instance.Data).TryGetValue(879, out education);
            ((IDictionary<int, object>)DE.Instance.Data).TryGetValue(874, out trial);
            ((IDictionary<int, object>)DE.Instance.Data).TryGetValue(875, out freeVersion);

            string clientId = string.Empty;
            // Anything under key 879 that is not a string, including a missing entry, gives client
            // id "-1".
            if (education is string)
            {
                clientId = (string)education;
            }
            else
            {
                clientId = "-1";
            }

            // Convert.ToBoolean throws for values it cannot convert, such as a non-boolean string,
            // and that exception leaves the constructor.
            bool free = freeVersion != null && System.Convert.ToBoolean(freeVersion);
            bool istrial = trial != null && System.Convert.ToBoolean(trial);
            string type = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypePaid;
            // Trial takes precedence, so trial and free both set still gives the trial edition.
            // Neither set gives paid.
            if (istrial)
            {
                type = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypeTrial;
            }
            else if (free)
            {
                type = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypeEducation;
            }

            // Set before the analytics client exists, so the tag applies even if no tracking
            // request is ever sent.
            IdeaDiagnostics.SetGlobalScopeTag(PrideZa.Diagnostics.Constants.IdeaLicenseEditionSentryTagName, type);

            ga = new GoogleAnalytics(trackingId, clientId);
        }

        /// <summary>
        /// Tracks application.
        /// </summary>
        /// <param name="appname">Name of the application being tracked.</param>
        public void TrackApp(string appname)
        {
            // TrackApplication throws on a null or empty name, so a placeholder is used instead.
            if (string.IsNullOrEmpty(appname))
            {
                appname = "Unknown";
            }

            DoAppTracking(appname);
        }

        /// <summary>
        /// Tracks event in application.
        /// </summary>
        /// <param name="action">Name of the action being tracked.</param>
        /// <param name="category">This category helps group events in the reports. You might categorize events by the type of event.</param>
        /// <param name="label">Label gives you the ability to attach additional information to an event that's not directly tied to the event type.</param>
        public void TrackEvent(string category, string action, string label)
        {
            DoEventTracking(category, action, label);
        }

        private void DoAppTracking(string appname)
        {
            ApplicationTracking item = this;
            var appCultureCode = Thread.CurrentThread.CurrentUICulture.Name;
            // Fire-and-forget: the caller never waits, nothing is retried, and any exception
            // inside the task is swallowed.
            Task.Factory.StartNew(delegate
            {
                try
                {
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        // The lower-cased name is sent as both the application name and the screen
                        // name.
                        appname = appname.ToLower();
                        // This library's assembly version, not the host executable's.
                        Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                        appCultureCode = appCultureCode.Replace("-", "%2D");

                        string appVer = string.Format("{0}.{1}", ver.Major, ver.Minor);
                        item.ga.TrackApplication(appname, appname, appVer).Wait();
                    }
                }
                catch
                {
                }
            });
        }

        private void DoEventTracking(string category, string action, string label)
        {
            ApplicationTracking item = this;
            var appCultureCode = Thread.CurrentThread.CurrentUICulture.Name;

            Task.Factory.StartNew(delegate
            {
                try
                {
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                        appCultureCode = appCultureCode.Replace("-", "%2D");

                        // A null label becomes " Version 2.3", so the label is never null here and
                        // the el field is always sent.
                        label += string.Format(" Version {0}.{1}", ver.Major, ver.Minor);
                        item.ga.TrackEvent(category, action, label).Wait();
                    }
                }
                catch
                {
                }
            });
        }
    }
}
