/*
 * View-model for a snow menu bar that holds the selected country code and the associated module
 * view-model, raising change notifications through Prism's BindableBase. Changing CountryCode also
 * raises a notification for CountryCodeSnowText. That property is computed: it maps Cz, Sk and Pl
 * to localized standard captions and any other code to an empty string, so bound text refreshes
 * along with the selection. The constructor's dependencies are kept in readonly fields.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Pelvilor.Resources.Properties;

namespace ZalveVan.ViewModels
{
    public class MenuBarSnowViewModel : BindableBase
    {
        #region Private Fields

        /// <summary>
        /// Backing field for CountryCode, holding the enum's default value until it is first set.
        /// </summary>
        CountryCode countryCode;
        private IModuleViewModel moduleViewModel;
        private readonly IProjectController projectController;
        private readonly IApplicationSettings applicationSettings;
        private readonly IDialogService dialogService;
        private readonly IProjectItemDispatcherTabService projectItemTabService;
        private readonly IEventAggregator eventAggregator;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the View Model for the menu bar.
        /// </summary>
        /// <param name="projectController">The associated project controller.</param>
        /// <param name="applicationSettings">The associated application settings.</param>
        /// <param name="dialogService">The associated dialog service.</param>
        /// <param name="projectItemTabService">The associated project item tab Service.</param>
        /// <param name="eventAggregator">The associated event aggregator.</param>
        public MenuBarSnowViewModel(IProjectController projectController, IApplicationSettings applicationSettings,
            IDialogService dialogService, IProjectItemDispatcherTabService projectItemTabService, IEventAggregator eventAggregator)
        {
            // Set the fields.
            this.projectController = projectController;
            this.applicationSettings = applicationSettings;
            this.dialogService = dialogService;
            this.projectItemTabService = projectItemTabService;
            this.eventAggregator = eventAggregator;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The selected country code.
        /// </summary>
        public CountryCode CountryCode
        {
            get { return this.countryCode; }
            set
            {
                // The equality guard skips both notifications when the same code is assigned
                // again.
                if (this.countryCode != value)
                {
                    this.countryCode = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.CountryCode)));
                    // CountryCodeSnowText has no setter and is derived from CountryCode, so it
                    // must be announced here for its bound text to update. For example, switching
                    // from Cz to Sk changes it from SS_CSN_EN1991 to SS_STN_EN1991.
                    this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.CountryCodeSnowText)));
                }
            }
        }

        /// <summary>
        /// The associated module's ViewModel.
        /// </summary>
        public IModuleViewModel ModuleViewModel
        {
            get { return this.moduleViewModel; }
            set
            {
                // object.Equals copes with null on either side and uses the instance's Equals
                // override, so assigning an equal view-model raises no notification.
                if (object.Equals(this.moduleViewModel, value)) return;
                this.moduleViewModel = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.ModuleViewModel)));
            }
        }

        #endregion

        #region Public Properties

        public string CountryCodeSnowText
        {
            get
            {
                // Resolved afresh on every read from the current CountryCode, so it needs no
                // backing field of its own.
                switch (CountryCode)
                {
                    case CountryCode.Cz:
                        return Pelvilor.Resources.Properties.Resources.SS_CSN_EN1991;
                    case CountryCode.Sk:
                        return Pelvilor.Resources.Properties.Resources.SS_STN_EN1991;
                    case CountryCode.Pl:
                        return Pelvilor.Resources.Properties.Resources.SS_PL_EN1991;
                    default:
                        return "";
                }
            }
        }
        #endregion
    }
}
