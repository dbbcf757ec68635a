/*
 * Backs a dialog window for picking a universal module template. OnOpen builds two navigator pages
 * that both bind to this view model and sets DataType. It then loads built-in templates from a
 * folder beside the calling assembly and user templates from a per-user folder, keeping only those
 * whose data type matches. Each template is validated as it loads and is wrapped with its error,
 * and the first built-in one is preselected. GetResult returns the selected template's data.
 * Deleting a user template reloads the user list and resets the selection.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Validation;
using Prism.Mvvm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using static Pelvilor.Common.Universal.UniversalModuleValidator;

namespace Pelvilor.Common.Universal
{
    public class UniversalModulTemplateViewModel : BindableBase, IDialogWindowViewModel, INotifyDataErrorInfo
    {
        /// <summary>
        /// Subfolder name used both beside the assembly and under the per-user folder.
        /// </summary>
        public const string TemplateDirectory = "UniversalModuleTemplates";

        /// <summary>
        /// Errors flow from this validator through OnErrorsChanged, which recomputes HasErrors and
        /// re-raises ErrorsChanged for the view.
        /// </summary>
        private readonly Validator _validator;
        private ObservableCollection<UniversalModuleTemplate> templates;
        private ObservableCollection<UniversalModuleTemplate> usertemplates;

        public UniversalModulTemplateViewModel()
        {
             _validator = new Validator(this);
             _validator.ErrorsChanged += OnErrorsChanged;

        }

        public ObservableCollection<UniversalModuleTemplate> UserTemplates
        {
            get => usertemplates;
            set
            {
                if (Equals(usertemplates, value))
                    return;

                usertemplates = value;
                RaisePropertyChanged(nameof(UserTemplates));
            }
        }

        public ObservableCollection<UniversalModuleTemplate> Templates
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

        UniversalModuleTemplate template;

        /// <summary>
        /// The selected template. GetResult reads it, and OnOpen and OnDelete reset it to the first
        /// built-in template, or to null when there is none.
        /// </summary>
        public UniversalModuleTemplate Template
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
        bool qb;

        #region INotifyDataErrorInfo
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors
        {
            get => qb;
            private set
            {
                if (qb == value)
                    return;

                qb = value;
                OnPropertyChanged(nameof(HasErrors));
            }
        }

        public string Title => Resources.Properties.Resources.UM_SelectTemplate;

        public IEnumerable GetErrors(string propertyName)
        {
            return _validator.GetErrors(propertyName);
        }

        #endregion

        /// <summary>
        /// Returns the selected entry's underlying template data, or null when nothing is selected.
        /// </summary>
        public object GetResult()
        {
            return Template?.Template;
        }

        IList<NavigatorItemViewModel> qc;

        public IList < NavigatorItemViewModel > NavigatorViewModel {
            get => qc;
            set
            {
                if (Equals(qc, value))
                    return;

                qc = value;
                OnPropertyChanged(nameof(NavigatorViewModel));
            }
        }



        int currentNavigatorViewModelId;

        /// <summary>
        /// Id of currently selected NavigatortabItem
        /// </summary>
        public int CurrentNavigatorViewModelId
        {
            get => currentNavigatorViewModelId;
            set
            {
                if (currentNavigatorViewModelId == value)
                    return;

                currentNavigatorViewModelId = value;
                OnPropertyChanged(nameof(CurrentNavigatorViewModelId));
            }
        }

        NavigatorItemViewModel currentNavigatorViewModel;

        public NavigatorItemViewModel CurrentNavigatorViewModel
        {
            get => currentNavigatorViewModel;
            set
            {
                if (Equals(currentNavigatorViewModel, value))
                    return;

                // The Page notification is raised with the selection so that a binding on
                // CurrentNavigatorViewModelPage swaps its content; the Id is kept in step with the
                // chosen item.
                currentNavigatorViewModel = value;
                RaisePropertyChanged(nameof(CurrentNavigatorViewModelPage));
                CurrentNavigatorViewModelId = CurrentNavigatorViewModel.Id;
                RaisePropertyChanged(nameof(CurrentNavigatorViewModel));
            }
        }

        /// <summary>
        /// Content of the selected navigator item, or null while none is selected.
        /// </summary>
        public object CurrentNavigatorViewModelPage => currentNavigatorViewModel?.Page;

        Type qd;

        public Type DataType {
            get => qd;
            set
            {
                if (qd == value)
                    return;

                qd = value;
                OnPropertyChanged(nameof(DataType));
            }
        }
      

        public void OnOpen(object data)
        {
            
            // Both pages share this view model as their DataContext, so they see the same
            // Templates, UserTemplates and Template. Ids 0 and 1 tell them apart.
            NavigatorViewModel = new ObservableCollection<NavigatorItemViewModel>
            {
                new NavigatorItemViewModel
                {
                    Id = 0, Header = Resources.Properties.Resources.UM_Default, IsEnabled = true, Page = new UniversalModulTemplateViewProject { DataContext = this }
                },
                new NavigatorItemViewModel
                {
                    Id = 1, Header = Resources.Properties.Resources.UM_UserTemplate, IsEnabled = true, Page = new UniversalModulTemplateViewUser(){ DataContext = this }
                },
            };


            // data must be a UniversalModulTemplateArgs. Any other type makes this cast throw, and
            // null data fails on the next line.
            var templateArgs = (UniversalModulTemplateArgs)data;
           
            // DataType must be set before GetTemplates runs, because GetTemplates keeps only
            // templates whose data has exactly this type.
            DataType = templateArgs.DataType;

            // Built-in templates are read from the folder next to the assembly that called OnOpen.
            var templateDir = Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), TemplateDirectory);
            Templates = GetTemplates(templateDir);

            // User templates live in a fixed subfolder under the parent of the path PathHelper
            // returns. The folder is created when missing, so the file scan can run on a first
            // start.
            templateDir = Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), "ZalveVan", TemplateDirectory);
            if (!Directory.Exists(templateDir))
                Directory.CreateDirectory(templateDir);

            UserTemplates = GetTemplates(templateDir);

            // Preselects the first built-in template; user templates are not considered here.
            Template = Templates.FirstOrDefault();
        }

        /// <summary>
        /// Scans one folder for XML files and keeps those that deserialize to
        /// UniversalModuleDataTemplate with data of exactly DataType. Each one is validated and
        /// wrapped with its error code and message, so invalid templates are still listed, flagged.
        /// </summary>
        ObservableCollection<UniversalModuleTemplate> GetTemplates(string dir)
        {
            // The interpolated pattern is **.xml, which matches the .xml files directly in dir;
            // subfolders are not searched.
            var files = Directory.GetFiles(dir, $"*{"*.xml"}");
     
            var A_RetVal = new ObservableCollection < UniversalModuleTemplate >();

            foreach (var fileName in files)
            {
               
                var deserialized = ModuleSerializer.DeSerializeObject(fileName, typeof(UniversalModuleDataTemplate));
                var temp = deserialized as UniversalModuleDataTemplate;
                // A file that does not deserialize to UniversalModuleDataTemplate gives null here
                // and is skipped, as is a template without data.
                if (temp?.Data == null || temp.Data.GetType() != DataType) continue;

                // Run starts from NoError and an empty message and overwrites them only when a
                // check fails. For example, two points sharing an Id yield Error_InvalidNodeId.
                var errorMsg = string.Empty;
                var errorUniversalModule = ErrorUniversalModule.NoError;
                Run(temp.Data, ref errorUniversalModule, ref errorMsg);
                A_RetVal.Add(new UniversalModuleTemplate(this, fileName, temp.Data, errorUniversalModule, errorMsg));
            }

            return A_RetVal;
        }

        private void OnErrorsChanged(object sender, string propertyName)
        {
            HasErrors = _validator.HasErrors();
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Deletes a template's file only after a Yes on the confirmation box. It then reloads the
        /// user list from the user folder and selects the first built-in template again; the
        /// built-in list is not reloaded.
        /// </summary>
        internal void OnDelete(UniversalModuleTemplate universalModuleTemplate)
        {
            var result = MessageBox.Show(Resources.Properties.Resources.UM_DeleteTemplate, null, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if(result == MessageBoxResult.Yes)
            {
                // File.Delete does not throw when the file is already gone.
                File.Delete(universalModuleTemplate.File);
                var templateDir = Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), "ZalveVan", TemplateDirectory);
                if (!Directory.Exists(templateDir))
                    Directory.CreateDirectory(templateDir);

                UserTemplates = GetTemplates(templateDir);
                Template = Templates.FirstOrDefault();
            }
        }
    }
}
