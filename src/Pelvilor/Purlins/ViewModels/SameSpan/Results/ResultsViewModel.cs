/*
 * Abstract base view model for paging through purlin results, with commands for up and down
 * buttons, keyboard scrolling and help. Subclasses decide whether a move is allowed and perform it
 * through CanScroll and Scroll, and receive results through SelectedResults. Each scroll action
 * first calls UserGuideInfo, which sets IsResultsInfoVisible once PurlinStability is Restrained,
 * HorizontalStable or NonRestrained.
 */
using System;
using MyToolkit.Mvvm;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.Resources;

namespace Pelvilor.Purlins.ViewModels.SameSpan.Results
{
    public abstract class ResultsViewModel : MyToolkit.Mvvm.ViewModelBase
    {
        #region Constants

        /// <summary>
        /// Direction values for CanScroll and Scroll; KeyScroll forwards its own parameter
        /// unchanged, so it may pass other values.
        /// </summary>
        private const int Down = -1;
        private const int Up = 1;

        #endregion

        #region Fields

        private StabilityRestriction _purlinStability;
        private bool _isResultsInfoVisible;

        #endregion

        #region Constructors

        protected ResultsViewModel()
        {
            ScrollUpCommand = new DelegateCommand(ScrollUp, CanScrollUp);
            ScrollDownCommand = new DelegateCommand(ScrollDown, CanScrollDown);
            // This command has no can-execute check, so KeyScroll tests CanScroll itself.
            KeyScrollCommand = new Prism.Commands.DelegateCommand<int>(KeyScroll);
            InfoCommand = new DelegateCommand(ShowInfo);
        }

        #endregion

        #region Properties

        public DelegateCommand InfoCommand { get; }

        public Prism.Commands.DelegateCommand<int> KeyScrollCommand { get; }

        public DelegateCommand ScrollDownCommand { get; }

        public DelegateCommand ScrollUpCommand { get; }

        public bool IsResultsInfoVisible
        {
            get => _isResultsInfoVisible;
            protected set
            {
                if (_isResultsInfoVisible == value) return;

                _isResultsInfoVisible = value;
                RaisePropertyChanged(nameof(IsResultsInfoVisible));
            }
        }

        public abstract ISelectedResultsProvider SelectedResults { set; }

        protected StabilityRestriction PurlinStability
        {
            get => _purlinStability;
            set
            {
                if (_purlinStability == value) return;

                _purlinStability = value;
                RaisePropertyChanged(nameof(PurlinStability));

                // Restrained is left out, so for Restrained the info appears only on the first
                // scroll, while the other two stable values show it as soon as they are set.
                if (_purlinStability == StabilityRestriction.HorizontalStable ||
                    _purlinStability == StabilityRestriction.NonRestrained)
                    UserGuideInfo();
            }
        }

        #endregion

        #region Methods

        protected abstract bool CanScroll(int direction);

        protected abstract void Scroll(int direction);

        #endregion

        #region Private methods

        private bool CanScrollDown()
        {
            return CanScroll(Down);
        }

        private bool CanScrollUp()
        {
            return CanScroll(Up);
        }

        private bool IsPurlinStable()
        {
            return PurlinStability == StabilityRestriction.Restrained ||
                   PurlinStability == StabilityRestriction.HorizontalStable ||
                   PurlinStability == StabilityRestriction.NonRestrained;
        }

        /// <summary>
        /// Checks CanScroll before moving, because this command has no can-execute guard, unlike
        /// the button commands.
        /// </summary>
        private void KeyScroll(int keyStroke)
        {
            UserGuideInfo();

            if (CanScroll(keyStroke))
                Scroll(keyStroke);
        }

        private void ScrollDown()
        {
            UserGuideInfo();
            Scroll(Down);
        }

        private void ScrollUp()
        {
            UserGuideInfo();
            Scroll(Up);
        }

        private void UserGuideInfo()
        {
            // Nothing in this class hides the info again, so once it is visible the notifications
            // below fire only once.
            if (IsResultsInfoVisible) return;
            
            if (IsPurlinStable())
            {
                IsResultsInfoVisible = true;
                RaisePropertyChanged("IsUserGuideVisible");
            }
        }

        private void ShowInfo()
        {
            // Restrained opens the results-table help page; any other value, including the
            // default, opens the index.
            if (PurlinStability == StabilityRestriction.Restrained) Help.ShowHelp(HelpFile.ResultsTable);
            else Help.ShowHelp(HelpFile.Index);
        }

        #endregion
    }
}
