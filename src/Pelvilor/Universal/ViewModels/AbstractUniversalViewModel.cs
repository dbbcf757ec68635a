/*
 * Base view model for UniversalData (the Trimmer module) that implements INotifyDataErrorInfo by
 * delegating to a Validator built over this instance. Derived models must supply
 * UniversalModuleType. Validator error changes reach OnErrorsChanged, which recomputes HasErrors
 * and then forwards ErrorsChanged. A change of HasErrors is announced through the inherited
 * RaisePropertyChanged. Unlike the other three bases, this class also supplies a fixed
 * EventCategory.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Pelvilor.Common;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Universal.ViewModels
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    internal abstract class AbstractUniversalViewModel : ModuleViewModel<UniversalData>, INotifyDataErrorInfo
    {
        protected const int CurrentDataVersion = 1;

        /// <summary>
        /// Each concrete view model must provide this value; the base class does not read it.
        /// </summary>
        protected abstract string UniversalModuleType { get; }

        private readonly Pelvilor.Common.Validation.Validator _validator;
        private bool _hasErrors;

        protected AbstractUniversalViewModel(IDialogService dialogService)
            : base(dialogService)
        {
            DialogService = dialogService;
            _validator = new Pelvilor.Common.Validation.Validator(this);
            // Attached at construction so HasErrors follows the validator from the start.
            _validator.ErrorsChanged += OnErrorsChanged;
        }

        #region Overrides of ModuleViewModel

        /// <summary>
        /// A fixed category string shared by every derived model.
        /// </summary>
        protected override string EventCategory => "Universal module";

        protected override string Title => Resources.UniversalModule; //"Univerzální modul";

        #endregion



        #region Implementation of INotifyDataErrorInfo

        /// <summary>
        /// Raised when the validation errors for a property or entity has changed.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors
        {
            get { return _hasErrors; }
            private set
            {
                // Unchanged values return early, so no property-change notification is raised for
                // them.
                if (_hasErrors == value)
                    return;
                _hasErrors = value;
                RaisePropertyChanged(nameof(HasErrors));
            }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // Error lookup is entirely the validator's; this class keeps no error list of its own.
            return _validator.GetErrors(propertyName);
        }
        #endregion

        #region Properties

        protected IDialogService DialogService { get; }

        #endregion




        #region Event handlers

        private void OnErrorsChanged(object sender, string propertyName)
        {
            HasErrors = _validator.HasErrors();
            // Raised after HasErrors is updated, so handlers read the new state; it is skipped if no
            // handler is attached.
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        #endregion
    }
}
