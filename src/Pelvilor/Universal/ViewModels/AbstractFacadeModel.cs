/*
 * Base view model for FacadeData that implements INotifyDataErrorInfo through a Validator created
 * over this instance. When the validator reports a change, OnErrorsChanged recomputes HasErrors
 * from the validator and then raises ErrorsChanged for the affected property. A real change of
 * HasErrors goes to the virtual OnPropertyChanged hook with its previous and new values, and that
 * hook is empty unless a derived model overrides it.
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

    internal abstract class AbstractFacadeModel : ModuleViewModel<FacadeData>, INotifyDataErrorInfo
    {
        protected const int CurrentDataVersion = 1;

        private readonly Pelvilor.Common.Validation.Validator _validator;
        private bool _hasErrors;

        protected AbstractFacadeModel(IDialogService dialogService)
            : base(dialogService)
        {
            DialogService = dialogService;
            // The handler is attached in the constructor, so error changes reported after
            // construction keep HasErrors current.
            _validator = new Pelvilor.Common.Validation.Validator(this);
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
                if (_hasErrors == value)
                    return;
                // Reaching this line means the value really changes, so before and after are
                // opposite booleans.
                var before = HasErrors;
                _hasErrors = value;
                var after = HasErrors;
                OnPropertyChanged(nameof(HasErrors), before, after);
            }
        }

        /// <summary>
        /// Delegates to the validator, which holds all per-property errors for this model.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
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
            // Raised only when something has subscribed to ErrorsChanged.
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }



        #endregion

        /// <summary>
        /// No-op hook that derived facade models can override; it receives only HasErrors changes
        /// from this class.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName, object before, object after)
        {
        }
    }
}
