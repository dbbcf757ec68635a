using System;
using System.Linq;

using System.Windows;

using Prism.Commands;
using Prism.Events;
using SyneLin.Common;
using Unity;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Base Controller for a toolbar buttons functionality
    /// </summary>
    /// <typeparam name="D">Data model type</typeparam>
    /// <typeparam name="VM">View model type</typeparam>
    /// <typeparam name="S">Status model type</typeparam>
    /// <typeparam name="FG">Groupe of flag Type</typeparam>
    public class WsToolBarController<D, VM, S, FG> : BaseController<D, VM, S>
        where VM : class, IDataViewModel<D,S> where D : class where S : class, new()
    {
        #region Creator
        public WsToolBarController(IUnityContainer container, IWsDalModel<D, S> dalModel)
            : base(container, dalModel)
        {
            // The container must hold a MainRegionControllerBase<D, VM, S> under this name.
            // Otherwise the "as" cast yields null and the subscription at the end of the
            // constructor throws.
            myMainRegion = myContainer.Resolve<object>("MainRegionController") as MainRegionControllerBase<D, VM, S>;
            // The execute action does nothing. The command exists so that buttons can query
            // CanEnableButton and be re-queried through RaiseCanExecuteChanged.
            CanEnableCommand = new DelegateCommand<string>(s => { }, CanEnableButton);
            ProjectCommand = new DelegateCommand<string>(ProjectAction, CanProjectAction);
            BackstageCommand = new DelegateCommand<string>(BackstageAction, CanBckAction);
            // This is called from the base constructor, before a derived constructor body runs.
            // Overrides must not depend on fields set there, and the base version throws, so every
            // subclass must override it.
            myFlagGroupe = InitialStatus(true);
			myFlagGroupeBackup = InitialStatus(true);
            myMainRegion.OnRefreshUI += myMainRegion_OnRefreshUI;
        }
        #endregion Creator
        #region Attributes

        protected MainRegionControllerBase<D, VM, S> myMainRegion;

        protected bool myIsServerConnected = true;
        private bool myIsDataChanged = true;
        protected FG myFlagGroupe;

		private FG myFlagGroupeBackup;
        
		#endregion Attributes

		/// <summary>
		/// Store of main ribbon commands
		/// </summary>
		protected DelegateCommand<string> ActionProjectCommand
		{
			get
			{
				// ProjectCommand forwards both Execute and CanExecute to this command of the main
				// region.
				return myMainRegion.ActionProjectCommand;
			}
		}



		#region Properties
		public DelegateCommand<string> CanEnableCommand { get; private set; }
        public DelegateCommand<string> ProjectCommand { get; private set; }
        public DelegateCommand<string> BackstageCommand { get; private set; }


        /// <summary>
        /// Flag about operativity of Spreadsheet Engine; true -> not connected
        /// </summary>
        public bool IsNotServerOK
        {
            get { return !myIsServerConnected; }
            set
            {
                // The field holds the inverse of the property. The setter returns when nothing
                // would change, so PropertyChanged fires only on a real change. For example, with
                // connected true, setting true stores false and raises the event, while a second
                // true returns here.
                if (myIsServerConnected != value)
                { return; }

                myIsServerConnected = !value;
                OnPropertyChanged("IsNotServerOK");
            }
        }

        /// <summary>
        /// Flag about stage in calculation process
        /// </summary>
        public FG FlagGroupe
        {
            get { return myFlagGroupe; }
            set
            {
                    // The derived CheckFlagGroup decides the resulting flags from the current and
                    // the requested ones. FlagGroupeUpdate then raises FlagGroupe changed even if
                    // the result is unchanged.
                    myFlagGroupe = CheckFlagGroup(myFlagGroupe,value);
                FlagGroupeUpdate();
            }
        }

        #endregion Properties
        #region Methods

        /// <summary>
        /// Get a new status flags from the controller
        /// </summary>
        /// <param name="empty">data model description</param>
        /// <returns>new status flags</returns>
        virtual public FG InitialStatus(bool empty)
        {
            throw new NotImplementedException();
        }

 

        /// <summary>
        /// Call back when command CanEnableCommand is  executed 
        /// </summary>
        private bool CanEnableButton(string arg)
        {
            // With no project loaded, every button bound to this command is disabled and
            // OnEnableButton is not consulted.
            if (myViewModel == null)
                return false;

            return OnEnableButton(arg);
        }

        /// <summary>
        /// Callback when view model is changed
        /// </summary>
        /// <param name="arg">new view model</param>
        public override void    OnProjectChanged(ProjectChangedEventArg<VM> arg)
        {
            // Unsubscribe from old view model
            if (myViewModel != null)
            {
                myViewModel.OnChangedForUI -= mySlabViewModel_OnChangedForUI;
                myViewModel.OnChangedData -= mySlabViewModel_OnChangedData; 

				myViewModel.UndoRedo.UndoCountChanged -= UndoRedo_CountChanged;
				myViewModel.UndoRedo.RedoCountChanged -= UndoRedo_CountChanged;
                myViewModel.GetStatusWrapper().OnChanged -= StatusWrapper_OnChanged;
            }

            // The base call replaces myViewModel. It must stay between the unsubscribe and
            // subscribe blocks, so handlers move from the old model to the new one and the old one
            // stops reaching this controller.
            base.OnProjectChanged(arg);

            // Subscribe to new view model
            if (myViewModel != null)
            {
                myViewModel.OnChangedForUI += mySlabViewModel_OnChangedForUI;
                myViewModel.OnChangedData += mySlabViewModel_OnChangedData;

				myViewModel.UndoRedo.UndoCountChanged += UndoRedo_CountChanged;
				myViewModel.UndoRedo.RedoCountChanged += UndoRedo_CountChanged;
				myViewModel.GetStatusWrapper().OnChanged += StatusWrapper_OnChanged;
                
				myFlagGroupe = InitialStatus(false);
            }
            else
            {
                myFlagGroupe = InitialStatus(true);
            }

            // This forces OnIsDataChanged on the update below, so a newly loaded or cleared
            // project always counts as changed data.
            myIsDataChanged = true;
            FlagGroupeUpdate();

            ProjectCommand.RaiseCanExecuteChanged();
        }

        private void StatusWrapper_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
        {
            OnStatusChanged(propName, oldValue, newValue);
        }

        public virtual void OnStatusChanged(string name, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Undo and redo availability feeds the enabled state of project commands, so their state
        /// is re-queried on every count change.
        /// </summary>
        private void UndoRedo_CountChanged(object sender, EventArgs e)
        {
            ProjectCommand.RaiseCanExecuteChanged();
        }
        private void mySlabViewModel_OnChangedData(object sender, EventArgs e)
        {
            // This only marks the data. OnIsDataChanged runs at the next FlagGroupeUpdate.
            myIsDataChanged = true;
        }


        private void myMainRegion_OnRefreshUI()
        {
            ProjectCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// handler of changes in view model
        /// </summary>
        private void mySlabViewModel_OnChangedForUI(object sender, EventArgs e)
        {
            // After a calculation the derived class adjusts the flags. Any other UI change resets
            // them to the loaded-project initial state.
            if (myViewModel.IsCalculate == true)
            {
                OnCalculated();
            }
            else
            {
                myFlagGroupe = InitialStatus(false);
            }
             FlagGroupeUpdate();
            
            ProjectCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Virtual method for reflecting calculation
        /// </summary>
		virtual public void OnCalculated() { }

        /// <summary>
        /// Recount flag groupe and set dependent properties
        /// </summary>
        private void FlagGroupeUpdate()
        {
            // OnIsDataChanged runs once per batch of data changes. The flag is cleared only after
            // it returns, so if it throws, the next update retries.
            if (myIsDataChanged == true)
            {
                OnIsDataChanged();
                myIsDataChanged = false;
            }
            OnPropertyChanged("FlagGroupe");

        }

        virtual public void OnIsDataChanged() { }



        /// <summary>
        /// Call back for a change in ViewModel
        /// </summary>
        /// <param name="newStatus"></param>
		override public void OnUIStatusChanged(NavigatorEventArg<D> newStatus)
        {
            // Status events that arrive with no project loaded are ignored.
            if (myViewModel == null)
            { return; }

            FlagGroupeUpdate();
            CanEnableCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Virtual method called by the command BackstageCommand
        /// </summary>
        virtual public void BackstageAction(string arg)
        {
            // An unknown argument throws. Overrides should handle their own arguments and pass the
            // rest to this base.
            switch (arg)
            {
                case "About":
                    WsApp.AboutDialog();
                    break;
                case "Preferences":
                    ((WsApp)System.Windows.Application.Current).PreferencesDialog(null);
                    break;
                case "Close":
                    System.Windows.Application.Current.MainWindow.Close();
                    break;
                default: throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Call back in the buttons on bacstage view is enabled
        /// </summary>
        private bool CanBckAction(string arg)
        {
            // Backstage commands are always enabled.
            return (true);
        }

        /// <summary>
        /// Virtual method for settings of new status flags (Validation)
        /// </summary>
        /// <param name="bas">current flags in the controller</param>
        /// <param name="value">new flags</param>
        /// <returns>obtained flags from the input</returns>
		virtual public FG CheckFlagGroup(FG bas, FG value)
        {
            throw new NotImplementedException();
        }

        public virtual bool OnEnableButton(string arg)
        {
            throw new NotImplementedException();
        }


        public virtual void ProjectAction(string arg) 
		{
			ActionProjectCommand.Execute(arg);
		}
        public virtual bool CanProjectAction( string arg) 
		{
			return ActionProjectCommand.CanExecute(arg);
		}
		#endregion Methods

		
	}
}
