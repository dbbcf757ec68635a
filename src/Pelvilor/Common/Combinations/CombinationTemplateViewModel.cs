/*
 * Backs the dialog that lists saved combination templates for one data type and returns the chosen
 * one. OnOpen takes the data type from its argument and makes sure the template folder exists.
 * GetTemplates then deserializes each XML file there and keeps only those whose Data has exactly
 * that runtime type. The list is rebuilt from disk on open and again after a confirmed delete, and
 * each time the first entry becomes the selection. GetResult hands back the selected item's
 * CombinationsTemplate, and validation errors from the Validator are forwarded through
 * INotifyDataErrorInfo.
 */
using Prism.Mvvm;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Universal;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.IO;

namespace Pelvilor.Common.Combinations
{
    public class CombinationTemplateViewModel : BindableBase, IDialogWindowViewModel, INotifyDataErrorInfo
    {
        /// <summary>
        /// Created in the constructor with this instance as its target; its ErrorsChanged event
        /// drives both HasErrors and the public ErrorsChanged event.
        /// </summary>
        private readonly Validator _validator;
        public CombinationTemplateViewModel()
        {
            _validator = new Validator(this);
            _validator.ErrorsChanged += OnErrorsChanged;
        }

        private ObservableCollection<CombinationTemplateVM> templates;
        public const string TemplateDirectory = "CombinationTemplates";
        private const string _searchPattern = "*.xml";

        public ObservableCollection<CombinationTemplateVM> Templates
        {
            get => templates;
            set
            {
                if (Equals(templates, value))
                    return;
                templates = value;
                RaisePropertyChanged(nameof(Templates));
            }
        }

        private CombinationTemplateVM template;

        public CombinationTemplateVM Template
        {
            get => template;
            set
            {
                if (Equals(template, value))
                    return;
                template = value;
                RaisePropertyChanged(nameof(Template));
            }
        }

        private bool hasErrors;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors
        {
            get => hasErrors;
            private set
            {
                if (hasErrors == value)
                    return;
                hasErrors = value;
                OnPropertyChanged(nameof(HasErrors));
            }
        }

        public string Title => Pelvilor.Resources.Properties.Resources.UserCombinationTemplateHeader;

        public System.Collections.IEnumerable GetErrors(string propertyName) => _validator.GetErrors(propertyName);

        /// <summary>
        /// Returns null when nothing is selected, for example when the folder held no matching
        /// templates.
        /// </summary>
        public object GetResult()
        {
            return Template?.Template;
        }
        private Type dataType;
        public Type DataType
        {
            get => dataType;
            set
            {
                if (dataType == value)
                    return;
                dataType = value;
                OnPropertyChanged("DataType");
            }
        }

        public void OnOpen(object data)
        {

            // A data argument of any other type makes this cast throw before any folder is
            // touched. DataType must be set before GetTemplates runs, because its filter compares
            // against it.
            var arg = (UniversalModulTemplateArgs)data;
            DataType = arg.DataType;
            // Templates live in a ZalveVan folder beside the local app data folder,
            // because GetDirectoryName takes its parent.
            string di =
             Path.Combine(
                Path.GetDirectoryName(
                    PathHelper.GetLocalAppDataFolderDir()),
                "ZalveVan",TemplateDirectory);
            // Creating the folder up front means Directory.GetFiles in GetTemplates has an
            // existing path to search on first use.
            if (!Directory.Exists(di))
            {
                Directory.CreateDirectory(di);
            }

            ObservableCollection<CombinationTemplateVM> ts = GetTemplates(di);

            Templates = ts;
            // Selecting the first entry gives the dialog a default result; with an empty list
            // FirstOrDefault yields null.
            Template = Templates.FirstOrDefault();

        }

        private ObservableCollection<CombinationTemplateVM> GetTemplates(string dir)
        {

            string[] files = Directory.GetFiles(dir, $"*{_searchPattern}");
            var tempVMs = new ObservableCollection<CombinationTemplateVM>();
            foreach (var file in files)
            {
                // The as cast yields null when a file deserializes to some other type, and the
                // null check below then skips that file.
                CombinationsTemplate template = ModuleSerializer.DeSerializeObject(file, typeof(CombinationsTemplate)) as CombinationsTemplate;
                string errMsg = string.Empty;
                // The type test is exact, so a template whose Data is a subclass of DataType is
                // left out. If DataType is null, no file matches.
                if (template?.Data != null && template.Data.GetType() == this.DataType)
                    tempVMs.Add(new CombinationTemplateVM(this, file, template, errMsg));
            }

            return tempVMs;
        }

        private void OnErrorsChanged(object sender, string propertyName)
        {
            // HasErrors is refreshed before the event is raised, so handlers that read it see the
            // new state.
            HasErrors = _validator.HasErrors();
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        internal void OnDelete(CombinationTemplateVM universalModuleTemplate)
        {

            // Nothing is deleted unless the user answers Yes.
            if (MessageBox.Show(Pelvilor.Resources.Properties.Resources.UM_DeleteTemplate,
                  null,
                  System.Windows.MessageBoxButton.YesNo,
                  System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                // The list is reloaded from disk instead of removing the item in memory, so the
                // selection resets to the first remaining template, or to null if none are left.
                System.IO.File.Delete(universalModuleTemplate.File);
                string di =
                Path.Combine(
                   Path.GetDirectoryName(
                       PathHelper.GetLocalAppDataFolderDir()),
                   "ZalveVan", TemplateDirectory);
                if (!Directory.Exists(di))
                {
                    Directory.CreateDirectory(di);
                }
                ObservableCollection<CombinationTemplateVM> ts = GetTemplates(di);
                Templates = ts;
                Template = Templates.FirstOrDefault();
            }

        }
    }
}
