/*
 * Holds a list of LoadCaseVM objects and the currently selected one for binding. It works out from
 * the selection whether the Psi0, Psi1 and Psi2 factors can be edited. Changing the selection
 * raises notifications for the three editability flags, for LoadCase and for LoadCases, so views
 * bound to any of them read their values again.
 */
using System.Collections.Generic;
using CI;
using Prism.Mvvm;

namespace Pelvilor.Common.Combinations
{
    class LoadCasesViewModel : BindableBase
    {
        #region Public Properties
        private List<LoadCaseVM> loadCases;
        public List<LoadCaseVM> LoadCases
        {
            get { return this.loadCases; }
            set
            {
                // For a List this Equals compares references: assigning a different list with the
                // same items still raises the notification, and reassigning the same instance does
                // not.
                if (Equals(this.loadCases, value))
                {
                    return;
                }

                this.loadCases = value;
                this.OnPropertyChanged(nameof(LoadCases));
            }
        }

        private LoadCaseVM loadCase;
        public LoadCaseVM LoadCase
        {
            get { return loadCase; }
            set
            {
                if (Equals(loadCase, value)) return;
                loadCase = value;
                OnPropertyChanged(nameof(IsPsi0Editable));
                OnPropertyChanged(nameof(IsPsi1Editable));
                OnPropertyChanged(nameof(IsPsi2Editable));
                OnPropertyChanged(nameof(LoadCase));
                RaisePropertyChanged(nameof(LoadCases));
            }
        }

        /// <summary>
        /// False with no selection, or when Extension.IsEqual reports Psi0 equal to NaN within
        /// 1e-10f; for any other result the field is editable.
        /// </summary>
        public bool IsPsi0Editable
        {
            get
            {
                if (LoadCase == null)
                {
                    return false;
                }
                if (Extension.IsEqual(LoadCase.Psi0, float.NaN, 1e-10f))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Same test as IsPsi0Editable, applied to Psi1.
        /// </summary>
        public bool IsPsi1Editable
        {
            get
            {
                if (LoadCase == null)
                {
                    return false;
                }
                if (Extension.IsEqual(LoadCase.Psi1, float.NaN, 1e-10f))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Same test as IsPsi0Editable, applied to Psi2.
        /// </summary>
        public bool IsPsi2Editable
        {
            get
            {
                if (LoadCase == null)
                {
                    return false;
                }
                if (Extension.IsEqual(LoadCase.Psi2, float.NaN, 1e-10f))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

    }
}
