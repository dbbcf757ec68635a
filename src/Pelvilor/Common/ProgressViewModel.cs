/*
 * Bindable progress state for a long operation: busy flag, indeterminate mode, message, integer
 * value, visibility and a cancellation source. ActionCommand cancels the current source when given
 * "Cancel", and is enabled only for that parameter while IsBusy is true. Each setter returns early
 * on an unchanged value; otherwise it stores through the base Set and then calls
 * RaisePropertyChanged. ProgressViewModelHelper switches these properties together at start and
 * end.
 */
using System;
using System.Threading;
using System.Windows;
using MyToolkit.Model;

namespace Pelvilor.Common
{
public class ProgressViewModel : ObservableObject 
{
        public ProgressViewModel()
        {
            ActionCommand = new Prism.Commands.DelegateCommand<object>(OnAction, CanAction);
        }

        private bool CanAction(object commandParameter)
        {
            // Any parameter other than "Cancel" keeps the command disabled.
            return commandParameter.ToString() == "Cancel" && IsBusy;
        }

        private void OnAction(object commandParameter)
        {
            if (commandParameter.ToString() == "Cancel")
            {
                // With no source assigned nothing is cancelled, so the caller must set
                // CancellationTokenSource before starting cancellable work.
                CancellationTokenSource?.Cancel();
            }
        }

        #region Properties

        private Prism.Commands.DelegateCommand<object> _actionCommand;

        /// <summary>
        ///     Ctor initializes the <see cref="ActionCommand" />.
        /// </summary>
        public Prism.Commands.DelegateCommand<object> ActionCommand
        {
            get { return _actionCommand; }
            // Private; assigned only by the constructor.
            private set
            {
                if (Equals(_actionCommand, value))
                    return;

                _actionCommand = value;
                RaisePropertyChanged(() => ActionCommand);
            }
        }

        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        ///     The <see cref="CancellationTokenSource" /> to perform task cancelation.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource
        {
            get { return _cancellationTokenSource; }
            set
            {
                // Compares instances, so assigning the same source again raises no notification.
                if (Equals(_cancellationTokenSource, value))
                    return;

                _cancellationTokenSource = value;
                RaisePropertyChanged(() => CancellationTokenSource);
            }
        }

        private bool isBusy;


        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy == value)
                    return;

                Set(nameof(IsBusy), ref isBusy, value);
                RaisePropertyChanged(() => IsBusy);
            }
        }

        private bool isIndeterminate;

        public bool IsIndeterminate
        {
            get { return isIndeterminate; }
            set
            {
                if (isIndeterminate == value)
                    return;

                Set(nameof(IsIndeterminate), ref isIndeterminate, value);
                RaisePropertyChanged(() => IsIndeterminate);
            }
        }

        private string message;

        public string Message
        {
            get { return message; }
            set
            {
                // Ordinal comparison, so a change in case alone counts as a change.
                if (string.Equals(message, value, StringComparison.Ordinal))
                    return;

                Set(nameof(Message), ref message, value);
                RaisePropertyChanged(() => Message);
            }
        }

        private int progressValue;


        /// <summary>
        /// ProgressViewModelHelper sets it to 0 at start and 100 at end.
        /// </summary>
        public int Value
        {
            get { return progressValue; }
            set
            {
                if (progressValue == value)
                    return;

                Set(nameof(Value), ref progressValue, value);
                RaisePropertyChanged(() => Value);
            }
        }

        /// <summary>
        ///     Indicates whether the progress control is shown or not.
        /// </summary>
        private Visibility visibility = Visibility.Collapsed;

        /// <summary>
        /// Starts Collapsed, so the progress display stays hidden until SetStartProgress.
        /// </summary>
        public Visibility Visibility
        {
            get { return visibility; }
            set
            {
                if (visibility == value)
                    return;

                Set(nameof(Visibility), ref visibility, value);
                RaisePropertyChanged(() => Visibility);
            }
        }
        #endregion
    }
}
