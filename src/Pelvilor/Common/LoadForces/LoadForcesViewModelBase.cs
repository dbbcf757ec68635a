/*
 * Base view-model that carries one validation message, reported through IDataErrorInfo.Error. It
 * also declares virtual copy, delete and add actions and a Validate hook for derived view-models
 * to override.
 */
namespace Pelvilor.Common.LoadForces
{
    using System;
    using System.ComponentModel;
    using Pelvilor.Resources.Properties;
    using MyToolkit.Model;

    public class LoadForcesViewModelBase : ObservableObject, IDataErrorInfo
    {
        public string Error => ValidationError;

        public string ValidationError
        {
            get => validationError;
            set
            {
                // Ordinal comparison skips identical text, so setting the same message again
                // raises no notifications.
                if (string.Equals(validationError, value, StringComparison.Ordinal))
                {
                    return;
                }
                Set(() => ValidationError, ref validationError, value);
                // Error only mirrors ValidationError, so its change is announced as well, for
                // bindings that read Error.
                RaisePropertyChanged(() => Error);
                RaisePropertyChanged(() => ValidationError);
            }
        }

        public string this[string columnName] => throw new NotImplementedException();

        /// <summary>
        /// Empty; nothing in this class calls it, so any call comes from derived code.
        /// </summary>
        protected virtual void Validate()
        {
        }

        /// <exception cref="NotImplementedException">Base method should not be called</exception>
        public virtual void OnClickCopy()
        {
            throw new NotImplementedException();
        }
        /// <exception cref="NotImplementedException">Base method should not be called</exception>
        public virtual void OnClickDelete()
        {
            throw new NotImplementedException();
        }
        /// <exception cref="NotImplementedException">Base method should not be called</exception>
        public virtual void OnClickAdd()
        {
            throw new NotImplementedException();
        }

        private string validationError;
    }
}
