/*
 * Provides the shared main-window controller for a document-based desktop app, tying a loaded data
 * object to one main plug-in, an undo/redo service, the framework layout and a single string-keyed
 * action command. When data arrives, OnDataChanged builds the undo/redo service and resolves and
 * initializes the plug-in; when data is cleared, it tears both down and hides the data and detail
 * panes. Switching the active plug-in moves its views into the bindable region properties and
 * rewires its visibility and ribbon events. Main-window Loaded opens a project passed on the
 * command line, possibly downloading it first. Closing asks to close the open project and cancels
 * shutdown if that is refused.
 */
using SyneLin.WsBase;
using PrideZa.Diagnostics;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// Generic controller over a data type D and the plug-in type P that displays it; bound views
    /// read its regions, titles and ActionCommand through INotifyPropertyChanged.
    /// </summary>
    public abstract class DataControllerAndPlugIn<D, P> : DataControllerBase<D>, INotifyPropertyChanged, IWindowProperties
		where D : class
		where P : class, IMainPlugIn<D>
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.idearswsbase.datacontrollerandplugin");

		/// <summary>
		/// Bit tested against SharedAppData.AppUserMode when a command-line project is opened; when
		/// set, the file-existence check is skipped.
		/// </summary>
		private const uint DemoUserModeFlag = 128u;

		#region Local parameters

		/// <summary>
		/// Null whenever no data is loaded; every Undo/Redo/ClearUR path checks it before use.
		/// </summary>
		protected IUrService myUndoRedo = null;
        SyneLin.PlugIn.Framework.IFrameworkLayout myFrameworkLayout;
		string myMainTitle;
		ImageSource menuFileImage;

		#endregion

		#region Constructor

        /// <summary>
        /// Starts in the no-data state: no plug-in, data and detail panes hidden, and the ribbon
        /// groups from ListRibbonGroupsWithoutData.
        /// </summary>
        public DataControllerAndPlugIn(
			Unity.IUnityContainer container,
            IDalModel<D> model
		) : base(container, model)
		{
			MainPlugIn = null;

			ActionCommand = new DelegateCommand<string>(OnAction, OnCanAction);
            myFrameworkLayout = container.Resolve<SyneLin.PlugIn.Framework.IFrameworkLayout>();
			myFrameworkLayout.DetailHidden = true;
			myFrameworkLayout.DataHidden = true;
			WriteMainWindowTitle();
            ListRibbonGroups = ListRibbonGroupsWithoutData();

            // Window events are hooked only when a WPF application with a main window exists, so
            // construction outside the running app skips auto-open and close confirmation.
            if (Application.Current != null && Application.Current.MainWindow != null)
			{
				Application.Current.MainWindow.Closing += MainWindow_Closing;
				Application.Current.MainWindow.Loaded += MainWindow_Loaded;
            }

            KeyUpEventCommand = new DelegateCommand<KeyEventArgs>(KeyUpEventHandler);
        }

		#endregion

		#region Properties

		public DelegateCommand<string> ActionCommand
		{
			get;
			private set;
		}

        public IUrService UndoRedo
		{
			get { return myUndoRedo; }
		}

		public P MainPlugIn
		{
			get;
			private set;
		}

		public Control MainRegion
		{
			get;
			protected set;
		}

		public Control DataRegion
		{
			get;
			protected set;
		}

		public Control DetailRegion
		{
			get;
			protected set;
		}

		public IEnumerable<Control> ListRibbonGroups
		{
			get;
            protected set;
		}

        public ICommand KeyUpEventCommand { get; }
        #endregion

        /// <summary>
        /// F1 opens this link; derived controllers can override it to point at their own help page.
        /// </summary>
        protected virtual string HelpLink => GALVENO.UI.Common.Properties.AppStrings.HelpLinkGeneral;

        protected override void InitFileExtension()
		{
			XmlFileExtension=WsBase.WsApp.ApplicationFileExtension;
			BinFileExtension=WsBase.WsApp.ApplicationFileBinExtension;
		}

        #region Override Base

        /// <summary>
        /// Non-null data always produces a fresh undo/redo service and a newly resolved plug-in;
        /// null data reverses both and restores the empty-state layout and ribbon.
        /// </summary>
        protected override void OnDataChanged(D data)
		{
			if (data != null)
			{
				base.OnDataChanged(data);

                // Registered in the container before the plug-in is resolved, so the plug-in's
                // dependencies can receive this same service instance.
                SetUndoRedo(new UrService());

				// InitializeData and then SetDefaultTask run in this order, so the plug-in holds
				// the data before its first task is chosen.
				MainPlugIn = myContainer.Resolve<P>();
				PlugInAdmin.AddPlugIn(MainPlugIn);
				MainPlugIn.InitializeData(data);
				MainPlugIn.SetDefaultTask(null);

				RaisePropertyChanged(nameof(MainPlugIn));
				UiButttonEnableRefresh();
				WriteMainWindowTitle();
			}
			else
			{
				// no project open
				SetUndoRedo(null);

                // Removed from the admin before Dispose so the admin never keeps a disposed
                // plug-in; base.OnDataChanged(null) runs only after this teardown.
                if (PlugInAdmin != null)
                {
                    PlugInAdmin.RemovePlugIn(MainPlugIn);
                }

                if (MainPlugIn != null)
                {
                    MainPlugIn.Dispose();
                    MainPlugIn = null;
                }

                base.OnDataChanged(data);

                RaisePropertyChanged(nameof(MainPlugIn));
                UiButttonEnableRefresh();

				myFrameworkLayout.DetailHidden=true;
				myFrameworkLayout.DataHidden=true;
                ListRibbonGroups = ListRibbonGroupsWithoutData();
                RaisePropertyChanged(nameof(ListRibbonGroups));
				WriteMainWindowTitle();
			}
            RaisePropertyChanged(nameof(IsExistData));
        }

        /// <summary>
        /// With a new service, attaches the count handlers; with null, detaches them from the
        /// previous service so it no longer refreshes command state. Either way the field then
        /// holds the argument.
        /// </summary>
        private void SetUndoRedo(IUrService ur)
		{
			if (ur != null)
			{
				myContainer.RegisterInstance(ur);
                ur.RedoCountChanged += ur_CountChanged;
                ur.UndoCountChanged += ur_CountChanged;
            }
            else if (myUndoRedo != null)
			{
                myUndoRedo.RedoCountChanged -= ur_CountChanged;
                myUndoRedo.UndoCountChanged -= ur_CountChanged;
            }

			myUndoRedo = ur;
        }

		/// <summary>
		/// Undo/redo counts decide whether Undo, Redo and ClearUR are enabled, so each change
		/// re-queries OnCanAction.
		/// </summary>
		void ur_CountChanged(object sender, EventArgs e)
		{
			ActionCommand.RaiseCanExecuteChanged();
		}

        /// <summary>
        /// The actual plug-in's ID is captured before the base release runs. Afterwards the main
        /// plug-in is closed only if it was not that plug-in; otherwise the callback is invoked
        /// directly.
        /// </summary>
        protected override void ReleasePlugins(Action callback)
        {
            Guid acId = PlugInAdmin.ActualPlugIn != null ? PlugInAdmin.ActualPlugIn.ID : Guid.Empty;
            base.ReleasePlugins(() =>
            {
                if (MainPlugIn != null && acId != MainPlugIn.ID)
                {
                    MainPlugIn.Close(true, callback);
                }
                else if (callback != null)
                {
                    callback();
                }
            });
        }

        /// <summary>
        /// The plug-in's temporary data is saved first and the base temp save runs in its
        /// completion callback, so the two always happen in that order.
        /// </summary>
        protected override void OnPluginSaveDataTemp(Action callback)
        {
            MainPlugIn.SaveTempData(true, ()=> { base.OnPluginSaveDataTemp(callback); });
        }

        protected virtual IEnumerable<Control> ListRibbonGroupsWithoutData()
        {
            return new List<Control>();
        }

        protected override void UiButttonEnableRefresh()
		{
			ActionCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Keeps MainRegion, DataRegion and DetailRegion pointing at the views of whichever plug-in
        /// is now actual, and its pane and ribbon events wired to this controller.
        /// </summary>
        protected override void OnChangedActualPlugIn(SyneLin.Common.PlugIn.IPlugIn _old, SyneLin.Common.PlugIn.IPlugIn _new)
        {
			base.OnChangedActualPlugIn(_old, _new);

			// Handlers are removed from the plug-in PlugInAdmin now reports as actual before being
			// added to _new. If that is the same object it ends up with one subscription, not two;
			// removing an unattached handler does nothing.
			if (PlugInAdmin.ActualPlugIn != null)
			{
				PlugInAdmin.ActualPlugIn.OnChangeVisibleDataView -= _new_OnChangeVisibleDataView;
				PlugInAdmin.ActualPlugIn.OnChangeVisibleDetailView -= _new_OnChangeVisibleDetailView;
				PlugInAdmin.ActualPlugIn.OnVisibleRibbonGroup -= _new_OnVisibleRibbonGroup;
			}

			if (_new == null)
			{
				MainRegion=null;
				DataRegion=null;
				DetailRegion=null;
                ListRibbonGroups=null;
			}
			else
			{
				MainRegion=_new.MainView;
				DataRegion=_new.DataView;
				DetailRegion=_new.DetailView;

				_new.OnChangeVisibleDataView+=_new_OnChangeVisibleDataView;
				_new.OnChangeVisibleDetailView+=_new_OnChangeVisibleDetailView;
				_new.OnVisibleRibbonGroup+=_new_OnVisibleRibbonGroup;
			}

			RaisePropertyChanged(nameof(MainRegion));
			RaisePropertyChanged(nameof(DataRegion));
			RaisePropertyChanged(nameof(DetailRegion));
            RaisePropertyChanged(nameof(ListRibbonGroups));
        }

		/// <summary>
		/// A ribbon update is ignored when there is no admin or when it comes from a plug-in other
		/// than the actual one; with no actual plug-in any sender is accepted.
		/// </summary>
		void _new_OnVisibleRibbonGroup(SyneLin.Common.PlugIn.IPlugIn sender, IEnumerable<Control> groups)
		{
			if (PlugInAdmin == null || (PlugInAdmin.ActualPlugIn != null && sender.ID!=PlugInAdmin.ActualPlugIn.ID))
			{
				return;
			}

			ListRibbonGroups = groups;
			RaisePropertyChanged(nameof(ListRibbonGroups));
        }

		/// <summary>
		/// A plug-in showing its detail view clears DetailHidden, and hiding it sets the flag.
		/// </summary>
		void _new_OnChangeVisibleDetailView(SyneLin.Common.PlugIn.IPlugIn sender, bool visible)
		{
			myFrameworkLayout.DetailHidden=!visible;
		}

		void _new_OnChangeVisibleDataView(SyneLin.Common.PlugIn.IPlugIn sender, bool visible)
		{
			myFrameworkLayout.DataHidden=!visible;
		}

		/// <summary>
		/// Only a non-null new task changes the layout; clearing the task keeps the current one.
		/// </summary>
		protected override void OnChangedActualTaskPlugIn(SyneLin.Common.PlugIn.IPlugIn sender, SyneLin.Common.PlugIn.IPlugInTask _old, SyneLin.Common.PlugIn.IPlugInTask _new)
		{
			base.OnChangedActualTaskPlugIn(sender, _old, _new);

			if (_new != null)
			{
				myFrameworkLayout.SwitchLayout(_new.Layout, _new.ID, _new.CustomLayout);
			}
		}
		#endregion

		#region Actions

		/// <summary>
		/// Dispatches the command-parameter strings bound to ActionCommand; an unknown string
		/// throws NotImplementedException, so new buttons need a case here and in OnCanAction.
		/// </summary>
		public virtual void OnAction(string cmd)
		{
			ideaLogger.LogTrace($"OnAction, action = '{cmd}'.");

			switch (cmd)
			{
				case "New":
					if (IsExistData)
					{
						// With data open, New and Open first close the project and continue only
						// if the callback reports true, so a cancelled close keeps the current
						// project.
						CloseProject((b) => { if (b) { NewProject(); } });
					}
					else
					{
						NewProject();
					}
					break;
				case "Open":
					if (IsExistData)
					{
						CloseProject((b) => { if (b) { OpenProject(); } });
					}
					else
					{
						OpenProject();
					}
					break;
				case "SaveAs":
					SaveAsProject();
					break;
				case "Save":
					SaveProject();
					break;
				case "Close":
					CloseProject(null);
					break;

				case "SaveAsProjectCloud":
					DataStorageSaveAs(null);
					break;
				case "SaveProjectCloud":
					DataStorageSave(null);
					break;
				case "OpenProjectCloud":
					DataStorageOpen();
					break;
				case "Undo":
					if (myUndoRedo != null) {myUndoRedo.GoUndo();}
					break;
				case "Redo":
					if (myUndoRedo != null) { myUndoRedo.GoRedo(); }
					break;
				case "ClearUR":
					if (myUndoRedo != null) { myUndoRedo.Clear(); }
					break;
				case "Exit":
					Application.Current.MainWindow.Close();
					break;
				case "About":
					WsApp.AboutDialog();
					break;
				case "Preferences":
					(Application.Current as WsApp).PreferencesDialog(myContainer.Resolve<IEventAggregator>());
					break;
				case "Licences":
					WsApp.StartLicences();
					break;
                case "Units":
                    WsApp.UnitsDialog(myContainer.Resolve<IEventAggregator>(), null);
                    break;
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Enablement for the same strings as OnAction; unknown strings are disabled rather than
		/// throwing. Save needs data plus IsTempSaved, SaveAs needs data plus AnyProjectItem.
		/// </summary>
		public virtual bool OnCanAction(string cmd)
		{
			bool enabled = false;

			// Define a global application action to take.
			switch (cmd)
			{
				case "New":
					enabled = true;
					break;
				case "Open":
					enabled = true;
					break;
				case "Save":
                    enabled = IsExistData && IsTempSaved;
                    ideaLogger.LogTrace($"IsExistData: {IsExistData}, IsTempSaved: {IsTempSaved}");
                    break;
				case "SaveAs":
					enabled = IsExistData && AnyProjectItem;
					ideaLogger.LogTrace($"IsExistData: {IsExistData}, AnyProjectItem: {AnyProjectItem}");
					break;
				case "Close":
					enabled = IsExistData;
					break;
				case "SaveAsProjectCloud":
					enabled = CanDataStorageSaveAs;
					break;
				case "SaveProjectCloud":
					enabled = CanDataStorageSave;
					break;
				case "OpenProjectCloud":
					enabled = CanDataStorageOpen;
					break;
				case "Undo":
					// Enabled only with a live service and a non-zero count; ClearUR is enabled
					// when either count is non-zero.
					enabled = (myUndoRedo == null ? false : myUndoRedo.CountUndo != 0);
					break;
				case "Redo":
					enabled = (myUndoRedo == null ? false : myUndoRedo.CountRedo != 0);
					break;
				case "ClearUR":
					enabled = (myUndoRedo == null ? false : myUndoRedo.CountRedo != 0 || myUndoRedo.CountUndo != 0);
					break;
				case "Exit":
					enabled = true;
					break;
				case "About":
				case "Preferences":
				case "Licences":
					enabled = true;
					break;
                case "Units":
                    enabled = true;
                    break;
                default:
					enabled = false;
					break;
			}

			ideaLogger.LogTrace($"Command '{cmd}' is {(enabled ? "enabled" : "disabled")}.");
            return enabled;
		}
        #endregion

        #region Window properties (titles)

        public string MainTitle
		{
			// Combines the two parts, skipping an empty one: title "a" and postfix "App" give "a -
			// App"; an empty title gives just "App"; an empty postfix gives just "a".
			get { return string.IsNullOrEmpty(myMainTitle) ? MainTitlePostfix :
					string.IsNullOrEmpty(MainTitlePostfix) ? myMainTitle :
					string.Format("{0} - {1}", myMainTitle, MainTitlePostfix); }
			set
			{
				if (myMainTitle==value) { return; }
				myMainTitle=value;
				RaisePropertyChanged(nameof(MainTitle));
			}
		}

		public string MainTitlePostfix
		{
			get;
			set;
		}

		public ImageSource MenuFileImage
		{
			get
			{
				// Loaded lazily from a pack URI on first read; a value set earlier is returned
				// instead.
				if (menuFileImage==null)
				{
					menuFileImage=new BitmapImage(new Uri("pack://application:,,,/SyneLin.WsBase;component/Images/IDEA_32x32.png"));
				}
				return menuFileImage;
			}
			set { menuFileImage=value; }
		}

		/// <summary>
		/// The title changes only while data is loaded and a short file name exists; otherwise the
		/// previous title stays shown.
		/// </summary>
		protected override void WriteMainWindowTitle()
		{
			if (IsExistData && ShortFileName != null)
			{
				MainTitle = ShortFileName;
				RaisePropertyChanged(nameof(ShortFileName));
				RaisePropertyChanged(nameof(CurrentProjectFilePath));
			}
		}

		protected override void OnChangedProjectFilePath()
		{
			WriteMainWindowTitle();
		}
		#endregion
		public event PropertyChangedEventHandler PropertyChanged;
		protected void RaisePropertyChanged(string name)
		{
			// Copies the delegate to a local so a handler unsubscribing between the null check and
			// the call cannot cause a null invocation.
			var changed = PropertyChanged;
			if (changed != null)
			{
				changed(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Runs inside CanBeOpenTemp's callback, then looks at the first command-line argument,
		/// ignoring it when it equals Constants.SecretEthParam.
		/// </summary>
		private void MainWindow_Loaded(object sender, RoutedEventArgs e)
		{
			CanBeOpenTemp(() =>
			{
				if (Application.Current is WsApp ws && ws.Args.Length > 0 && ws.Args[0] != Constants.SecretEthParam)
				{
					string passedProjUri = ws.Args[0];

					ideaLogger.LogInformation($"Application {SharedAppData.ApplicationName} is opening project '{passedProjUri}'.");

					// An argument carrying the custom browser prefix is treated as a download
					// address: the prefix is removed, the file goes into a new GUID-named
					// temporary file with the .ideacon extension, and that file is opened.
					if (passedProjUri.StartsWith(Constants.CustomBrowserProtocol))
					{
						string sendedUri = passedProjUri;
						passedProjUri = passedProjUri.Replace(Constants.CustomBrowserProtocol, "");
						string tempFileName = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), ".ideacon");
						try
						{
							// The async download is awaited with Wait on the UI thread, so the
							// window is blocked until it completes. The stream is closed before
							// GoOpenProject reads the file.
							Task.Run(async () =>
							{
								ideaLogger.LogDebug($"Trying to download '{passedProjUri}' to '{tempFileName}'");
								using (var stream = new FileStream(tempFileName, FileMode.Create, FileAccess.Write))
								{
									await GetProjectAsync(passedProjUri, stream);
								}
							}).Wait();

							ideaLogger.LogDebug($"'{passedProjUri}' is saved to temp file '{tempFileName}'");
							GoOpenProject(tempFileName);
						}
						catch (Exception ex)
						{
							ideaLogger.LogDebug($"Opening project failed parameter = {sendedUri}", ex);
							Application.Current.MainWindow.Close();
						}
						finally
						{
							// The temporary copy is deleted whether opening succeeded or not; a
							// failure to delete is only logged.
							try
							{
								ideaLogger.LogDebug($"Deleting temporary ideacon project {tempFileName}");
								CI.Common.Tools.DiskOperations.DeleteFile(tempFileName);
							}
							catch (Exception ex)
							{
								ideaLogger.LogDebug($"Deleting temporary ideacon project {tempFileName} failed", ex);
							}
						}
					}
					else if ((SharedAppData.AppUserMode & DemoUserModeFlag) == 0 &&
						!passedProjUri.ToLower().StartsWith(Constants.CustomCommandParam) &&
						!passedProjUri.StartsWith(Constants.ProjectDirectoryParam, StringComparison.InvariantCultureIgnoreCase) &&
						!passedProjUri.StartsWith(Constants.SharedReposParam, StringComparison.InvariantCultureIgnoreCase))
					{
						// Reached when the demo bit is clear and the argument has none of the
						// three special prefixes. A missing file closes the main window instead of
						// showing an empty app.
						if (!File.Exists(passedProjUri))
						{
							ideaLogger.LogInformation($"Application {SharedAppData.ApplicationName} can not open missing file '{passedProjUri}'.");
							Application.Current.MainWindow.Close();
						}
						else
						{
							ideaLogger.LogDebug($"Opening project {passedProjUri}");
							GoOpenProject(passedProjUri);
						}
					}
					else
					{
						// In demo mode, ordinary paths are opened without the existence check;
						// arguments with a special prefix open nothing.
						if (!passedProjUri.ToLower().StartsWith(Constants.CustomCommandParam) &&
                            !passedProjUri.StartsWith(Constants.ProjectDirectoryParam, StringComparison.InvariantCultureIgnoreCase) &&
                            !passedProjUri.StartsWith(Constants.SharedReposParam, StringComparison.InvariantCultureIgnoreCase))
						{
							ideaLogger.LogDebug($"Opening project {passedProjUri}");
							GoOpenProject(ws.Args[0]);
						}
						else
						{
                            ideaLogger.LogDebug($"Starting the application with special start parameter ");
                        }
					}
				}
			});
		}

		/// <summary>
		/// Throws ArgumentException unless the address is absolute HTTPS under one fixed host
		/// suffix. A non-success HTTP status throws from EnsureSuccessStatusCode; either exception
		/// reaches the caller's catch, which closes the window.
		/// </summary>
		private async Task GetProjectAsync(string uri, Stream stream)
		{
			// A project link is downloaded only from the program's own site.
			if (!Uri.TryCreate(uri, UriKind.Absolute, out Uri address) || address.Scheme != Uri.UriSchemeHttps ||
				!address.Host.EndsWith(".prideza.com", StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException($"'{uri}' is not an address on the program's site", nameof(uri));
			using (var client = new System.Net.Http.HttpClient())
			{
                var response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

				await response.Content.CopyToAsync(stream);
			}
		}

		/// <summary>
		/// Shutdown depends on closing the open project: the callback's result sets e.Cancel, so a
		/// refused close keeps the window open.
		/// </summary>
		private void MainWindow_Closing(object sender, CancelEventArgs e)
		{
            ideaLogger.LogTrace($"MainWindow_Closing");

			if (IsExistData)
			{
				// The idle generator is stopped while the close runs and restarted only if the
				// close is refused, since the app keeps running in that case.
				var idle = myContainer.Resolve<IIdleEvent>() as SyneLin.Common.IIdleEventGenerator;
				if (idle != null)
				{
					idle.Stop();
				}
				CloseProject((b) => { if (idle != null && !b) { idle.Start(); } e.Cancel = !b; });
			}
			else { e.Cancel = false; }
		}

		/// <summary>
		/// Only F1 is marked handled; every other key is left unhandled for other handlers.
		/// </summary>
		private void KeyUpEventHandler(KeyEventArgs args)
		{
			var handled = false;

			if (args.Key == Key.F1)
			{
				SyneLin.Controls.Behaviors.HyperlinkRequestNavigateBehavior.Navigate(new Uri(HelpLink));
				handled = true;
			}

			args.Handled = handled;
		}
	}
}
