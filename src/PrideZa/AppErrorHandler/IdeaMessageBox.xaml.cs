/*
 * Shows an error dialog that first displays a progress indicator with a "searching" text, then
 * fills in advice once a troubleshooting query finishes. The constructor picks an owner window,
 * lays out the title, details and buttons, and subscribes to Loaded and Closed. On Loaded the
 * supplied query task is awaited and its result is mapped to a solution message and button set on
 * the application dispatcher. Closing the window completes a task-completion source, so callers
 * can await WaitForDialogToClose. The refresh button only resets the progress view and raises
 * RefreshButtonClicked.
 */
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.UserEvents;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using PrideZa.AppErrorHandler.Entities;
using PrideZa.AppErrorHandler.Properties;
using PrideZa.Common;

namespace PrideZa.AppErrorHandler
{
    /// <summary>
    /// Interaction logic for IdeaMessageBox.xaml
    /// </summary>
    public partial class IdeaMessageBox : BaseMessageBox
    {
        /// <summary>
        /// One logger shared by all dialog instances.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("apperr.msgbox", LoggerCreationOptions.CreateRootPrefixNamespace);
        /// <summary>
        /// Supplied by the constructor and awaited once, when the window is loaded.
        /// </summary>
        private Task<TroubleshootingReturnEntity> troubleShootingServiceQueryTask;
        /// <summary>
        /// Completed by the Closed handler, which lets WaitForDialogToClose finish after the window
        /// closes.
        /// </summary>
        private TaskCompletionSource<bool> taskCompletionSource;

        /// <summary>
        /// True if the message box is closed with the Yes button
        /// </summary>
        public bool ClosedByYesButton { get; set; }

        /// <summary>
        /// Occurs when refresh button is clicked
        /// </summary>
        public event EventHandler RefreshButtonClicked;

        /// <summary>
        /// Flag for handling message box closed by its buttons
        /// </summary>
        internal bool ClosingByButtons { get; set; }

        /// <summary>
        /// Gets or sets the solution message.
        /// </summary>
        public string HelpedMessage
        {
            get => this.SolutionMessage.Text;

            // Writes straight into the SolutionMessage text block, so the displayed text changes
            // immediately.
            set
            {
                this.SolutionMessage.Text = value;
                this.OnPropertyChanged(nameof(this.SolutionMessage));
            }
        }

        /// <inheritdoc />
        protected override void OnClosing(CancelEventArgs e)
        {
            ideaLogger.LogTrace($"{nameof(this.OnClosing)} start");
            base.OnClosing(e);

            ideaLogger.LogTrace($"{nameof(this.OnClosing)} end");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IdeaMessageBox"/> class.
        /// </summary>
        /// <param name="owner"> The owner for the window.</param>
        /// <param name="defaultOwner">The owner if the owner is null.</param>
        /// <param name="title"> The title of the window.</param>
        /// <param name="details"> The description of the dialog window.</param>
        /// <param name="design"> The design of the window <see cref="MessageDesigns"/>.</param>
        /// <param name="showYesNoDialog"> The value determining whether the window is a yes-no dialog.</param>
        /// <param name="troubleShootingServiceQueryTask"> Task of GetSolutionMessage which queries troubleshooting service for error status </param>
        public IdeaMessageBox(ContentControl owner, ContentControl defaultOwner, string title, string details, MessageDesigns design, bool showYesNoDialog, Task<TroubleshootingReturnEntity> troubleShootingServiceQueryTask)
        {
            // Created before any event subscription, so WaitForDialogToClose is usable as soon as
            // the constructor returns.
            this.taskCompletionSource = new TaskCompletionSource<bool>();
            ideaLogger.LogDebug("Constructing {Severity} message box with title {Title}, details {Details}, yes no dialog = {YesNoDialog}", design.ToString(), title, details, showYesNoDialog);
            this.InitializeComponent();

            // The "searching for advice" state stays visible until the query result arrives.
            this.ProgressBar.Visibility = Visibility.Visible;
            this.ProgressBar.IsActive = true;
            this.ProgressMessage.Visibility = Visibility.Visible;
            this.ProgressMessage.Text = Resource.SearchingForAdvice;

            // Owner is chosen in order: the explicit owner, cast to Window (a non-Window control
            // would throw here), then the default owner only if it is an active Window, then a
            // detected window other than this dialog; otherwise there is no owner.
            if (owner != null)
            {
                ideaLogger.LogTrace("Message box owner set to the provided instance of {Type}", owner.GetType().Name);
                this.Owner = (Window)owner;
            }
            else if (defaultOwner != null && defaultOwner is Window && (defaultOwner as Window).IsActive)
            {
                ideaLogger.LogTrace("Message box owner set to the default owner instance of {Type}", defaultOwner.GetType().Name);
                this.Owner = defaultOwner as Window;
            }
            else
            {
                Window active = BaseMessageBox.TryToFindOwnerWindow();
                if (active != null && active != this)
                {
                    ideaLogger.LogTrace("Message box owner set to the detected active window instance of {Type}", active.GetType().Name);
                    this.Owner = active;
                }
            }

            // Centers on the owner when one was found, otherwise on the screen.
            this.WindowStartupLocation = this.Owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;

            this.SolutionMessage.Visibility = Visibility.Collapsed;
            this.SolutionMessage.Margin = new Thickness(0);

            this.ProgressBar.Height = 0;
            this.ProgressBar.Margin = new Thickness(0);

            this.Design = design;

            // A null title is not equal to the empty string, so it takes the first branch; only an
            // empty title shifts the content up 50 units into the unused title space.
            if (title != string.Empty)
            {
                this.ErrorTitle.Text = title;
            }
            else
            {
                this.ErrorContent.Margin = new Thickness(0, -50, 0, 0);
            }

            this.ErrorContent.Text = details;

            this.InitializeImageDesign();

            // In yes/no mode the OK button acts as "Yes" and the close button reads "No";
            // otherwise only a single "OK" close button is shown.
            this.okButton.Visibility = showYesNoDialog ? Visibility.Visible : Visibility.Collapsed;
            this.cancelButtonOnCloseApp.Content = showYesNoDialog ? "No" : "OK";

            this.troubleShootingServiceQueryTask = troubleShootingServiceQueryTask;
            // Closed fires once per window, so the result is set exactly once and any awaiter of
            // WaitForDialogToClose resumes.
            this.Closed += (sender, e) =>
            {
                taskCompletionSource.SetResult(true); // Mark the task as complete
            };

            // The query result is applied only after Loaded, when the named controls are part of a
            // shown window.
            this.Loaded += this.WaitForCloudDataAndUpdateDialog;
        }

        /// <summary>
        /// Async wait for dialog close
        /// </summary>
        /// <returns></returns>
        public async Task WaitForDialogToClose()
        {
            await this.taskCompletionSource.Task; // Wait until this message box is closed
        }


        /// <summary>
        /// An async void event handler, so every exception is caught and logged here; otherwise it
        /// would surface on the dispatcher as unhandled.
        /// </summary>
        private async void WaitForCloudDataAndUpdateDialog(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the task already finished before loading, the result is applied at once
                // without waiting.
                TroubleshootingReturnEntity result = await troubleShootingServiceQueryTask;
                await UpdateDialogWithSolutionAsync(result);
            }
            catch (Exception ex)
            {
                ideaLogger.LogWarning($"Error happened during updating an {nameof(IdeaMessageBox)} dialog.", ex);
            }
        }

        /// <summary>
        /// Updates the dialog with suitable solution message based on error status.
        /// </summary>
        /// <param name="troubleshootingReturnEntity"> entity with solution and status </param>
        private async Task UpdateDialogWithSolutionAsync(TroubleshootingReturnEntity troubleshootingReturnEntity)
        {
            // Marshals all control updates to the application dispatcher; a missing application
            // object throws here and is logged by the caller.
            await Application.Current.Dispatcher.InvokeAsync(() =>
            {
                ideaLogger.LogDebug("Updating message box UI View based on return from Troubleshooting service: {Status}, {ReleaseVersion}", troubleshootingReturnEntity?.Status, troubleshootingReturnEntity?.ReleaseVersion);
                this.ProgressBar.Visibility = Visibility.Collapsed;
                this.ProgressMessage.Visibility = Visibility.Collapsed;
                this.SolutionMessage.Visibility = Visibility.Visible;

                // A null result is treated as a timed-out request: the dialog shows a
                // not-available message, offers Cancel and reveals the refresh button.
                if (troubleshootingReturnEntity == null)
                {
                    ideaLogger.LogDebug("Showed view for timeout request");
                    this.HelpedMessage = Resource.ContentNotAvailable;
                    this.cancelButtonOnCloseApp.Content = "Cancel";
                    this.refreshButton.Visibility = Visibility.Visible;

                    return;
                }

                ideaLogger.LogDebug("Showed view for {Status} Bug", troubleshootingReturnEntity.Status);
                // Resolved keeps the current close button label and shows the download button; a
                // status not listed here leaves the solution text unchanged but visible.
                switch (troubleshootingReturnEntity.Status)
                {
                    case ErrorStatus.Open:
                        this.HelpedMessage = Resource.NewBugErrorMessage;
                        this.cancelButtonOnCloseApp.Content = "OK";
                        break;

                    case ErrorStatus.InProgress:
                        this.HelpedMessage = Resource.IssueWillBeResolvedInFuture;
                        this.cancelButtonOnCloseApp.Content = "OK";
                        break;

                    case ErrorStatus.Resolved:
                        this.HelpedMessage = Resource.Download;
                        this.downloadButton.Visibility = Visibility.Visible;
                        break;

                    case ErrorStatus.TroubleshootingFailedWithError:
                    case ErrorStatus.TroubleshootingTimedOut:
                        this.HelpedMessage = Resource.CouldntLoadAdvice;
                        this.cancelButtonOnCloseApp.Content = "OK";
                        break;

                    case ErrorStatus.NotReportedToSentry:
                        // Setting null leaves the solution area visible but empty.
                        this.HelpedMessage = null;
                        this.cancelButtonOnCloseApp.Content = "OK";
                        break;
                }
            });
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ideaLogger.LogEventInformation(new NavigationClickEvent("OK", "button"));
            // The flag is set before Close so it is already true when Closed completes the waiting
            // task.
            this.ClosedByYesButton = true;
            this.Close();
        }

        /// <summary>
        /// Triggered on clicking refresh button.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            ideaLogger.LogEventInformation(new NavigationClickEvent("Refresh", "button"));
            // Only the view is reset; the dialog starts no new query, so any refreshed result
            // comes through RefreshButtonClicked subscribers.
            this.ProgressBar.Visibility = Visibility.Visible;
            this.refreshButton.Visibility = Visibility.Collapsed;
            this.SolutionMessage.Visibility = Visibility.Collapsed;
            this.RefreshButtonClicked?.Invoke(this, e);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ideaLogger.LogEventInformation(new NavigationClickEvent("Cancel", "button"));
            // ClosedByYesButton is not touched here, so it keeps its previous value (false unless
            // set elsewhere).
            this.Close();
        }

        private void HyperLink_Click(object sender, RoutedEventArgs e)
        {
            string linkUrl = PrideZa.Translation.Resources.IdeaDownloadURL;
            ideaLogger.LogEventInformation(new NavigationLinkClickEvent(linkUrl.ToString()));

            try
            {
                var url = new Uri("https://" + linkUrl);
                // Shell execute with the "open" verb hands the URL to the system's default
                // browser.
                var sInfo = new ProcessStartInfo(url.AbsoluteUri)
                {
                    UseShellExecute = true,
                    Verb = "open"
                };
                ideaLogger.LogDebug("Openning browser with URL {Url}", url.AbsoluteUri);
                Process.Start(sInfo);
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Failed to open url \"" + linkUrl + "\" in about dialog: ", ex);

            }

            // The dialog closes whether or not the browser could be started.
            this.Close();
        }
    }
}
