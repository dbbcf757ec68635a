/*
 * Base view model for StiffeningMemberData that implements INotifyDataErrorInfo by handing error
 * storage to a Validator built over this instance. Error changes flow from the validator into
 * OnErrorsChanged, which updates HasErrors and then forwards ErrorsChanged. Unlike the column and
 * facade bases, a change of HasErrors raises the inherited RaisePropertyChanged notification
 * directly instead of calling a before/after hook.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Pelvilor.Common;
using System.Collections.Generic;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Universal.ViewModels
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    internal abstract class AbstractStiffeningMemberModel : ModuleViewModel<StiffeningMemberData>, INotifyDataErrorInfo
    {
        protected const int CurrentDataVersion = 1;

        private readonly Pelvilor.Common.Validation.Validator _validator;
        private bool _hasErrors;

        protected AbstractStiffeningMemberModel(IDialogService dialogService)
            : base(dialogService)
        {
            DialogService = dialogService;
            _validator = new Pelvilor.Common.Validation.Validator(this);
            // Subscribing here ties HasErrors to the validator for the model's whole lifetime.
            _validator.ErrorsChanged += OnErrorsChanged;
        }

        #region Overrides of ModuleViewModel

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
                // The early return means the notification is raised only when the value actually
                // flips.
                if (_hasErrors == value)
                    return;
                _hasErrors = value;
                RaisePropertyChanged(nameof(HasErrors));
            }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // Errors for each property are kept by the validator and returned here unchanged.
            return _validator.GetErrors(propertyName);
        }
        #endregion

        #region Properties

        protected IDialogService DialogService { get; }

        #endregion




        #region Event handlers

        private void OnErrorsChanged(object sender, string propertyName)
        {
            // HasErrors is recomputed from the whole validator, not only the property named in the
            // event.
            HasErrors = _validator.HasErrors();
            // Raised after HasErrors is updated; skipped when ErrorsChanged has no handler.
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        #endregion

    }
}
