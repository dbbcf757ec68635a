/*
 * Single contract for the modal interactions modules need: message boxes, file pickers, generic
 * view dialogs, report display, project dialogs, and module editors such as snow, wind, sandwich
 * panel, fire resistance, load forces and combinations. Several editors take the current value and
 * return a value of the same type, so callers keep their own copy until the result comes back. A
 * few pass state back through ref parameters instead.
 */
using CommonServiceLocator;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common.Report;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Universal;
using Pelvilor.DataModel.Wind;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Pelvilor.Common
{
    public interface IDialogService
    {
        void ShowAboutDialog();

        void ShowCladdingRulesViolationDialog(object view);

        /// <summary>
        /// data matches the argument of IDialogWindowViewModel.OnOpen and the returned object
        /// matches its GetResult, so callers must cast the result themselves; buttons is optional
        /// and nullable.
        /// </summary>
        object ShowDialogWindow(object view, object data = null, MessageBoxButton? buttons = null);

        string ShowFileDialog(string filter, string path = null);

        MessageBoxResult ShowMessageBox(string messageText, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None);

        void ShowError(string messageText, string caption = null);
        void ShowInfo(string messageText, string caption = null);

        void ShowNewProjectDialog();

        void ShowProjectManagerDialog();

        /// <summary>
        /// regenerateDocument, when given, receives a date, a ReportBuilderBase.ReportActionType
        /// and a string callback, which lets the report viewer ask for the document to be rebuilt;
        /// it defaults to null.
        /// </summary>
        void ShowReport(string htmlFilePath, DateTime date, Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>> regenerateDocument = null, bool showSettingsButtom = true);

        void ShowSettingsDialog(CountryCode countryCode, bool isHomeTabOnly);

        SideRailsDesignerResult ShowSideRailsDesignerDialog(SideRailsGeometry geometry, double claddingWeight, WallCladdingType wallCladdingType, SideRailsDesignerSource source);

        /// <summary>
        /// currentNote is passed by ref, so the dialog can replace the caller's note string in
        /// place rather than returning it.
        /// </summary>
        void ShowUserInfoSettings(IProjectItem pi, ref string currentNote);

        /// <summary>
        /// currentModel is passed in and a SnowLoad is returned; callers should take the returned
        /// object rather than expect currentModel to change.
        /// </summary>
        SnowLoad ShowSnowModuleDialog(ViewState callingView, int basicSnow, CountryCode countryCode, double loadWidth, SnowLoad currentModel, bool isSnowLoadAc, bool isSnowLoadAcc_2, double qdd, double combicoeff, bool doubleBending = false);

        WindLoad ShowWindModuleDialog(ViewState callingView, IProjectItem projectItem, CountryCode countryCode, WindLoad currentModel, double roofAngle = 5, bool openFromModuleSameSpanBothApply = false);

        SandwichPanelData ShowSandwichPanelDialog(SandwichPanelData sandwichPanelData);

        FireResistanceData ShowFireResistanceDialog(FireResistanceData fireResistanceData, StabilityRestriction purlinStability, CountryCode countryCode, bool canInputNormalForce = false);

        string ShowProjectNoteDialog(string note);

        void ShowChangedParametersDialog(IEnumerable<string> parameters);

        /// <summary>
        /// talvedex switches between the two input modes of the load force list; bayLength is the
        /// member span the loads are placed on.
        /// </summary>
        List<LoadForce> ShowLoadForceDialog(List<LoadForce> dta, double bayLength, bool talvedex);

        UniversalModuleBaseTemplate ShowUniversalModuleTemplateDataDialog(CountryCode countryCode, Type datatype);
        CombinationsTemplate ShowCombinationsTemplateDataDialog(CountryCode countryCode, Type datatype);

        UniversalData ShowMemberEditUMDialog(UniversalData dta, CountryCode countryCode, bool v, int masterpage, int page, IList<TypeOfUILoadCase> LoadCaseTypes);

        /// <summary>
        /// loadCaseSettings is passed by ref so the caller's settings can be replaced. The
        /// post-create callback receives a CombinationsAndLoadCases, the same type
        /// ICombinationGenerator.CreateDefaultForStructure returns. combinationStructure and the
        /// callback are optional.
        /// </summary>
        bool ShowCombinationDialog(CountryCode countryCode, string title, ref LoadCaseSettings loadCaseSettings,
          IList<TypeOfLoadCase> availableLoadCases, IDictionary<CombinationStructure, CombinationsAndLoadCases> combinationsStructureDict,
          CombinationStructure? combinationStructure = null, Action<CombinationsAndLoadCases> fcePostCreateDefaulAction = null);

        /// <summary>
        /// The three visibility flags are passed separately from the settings object and take part
        /// in what the dialog shows.
        /// </summary>
        void ShowCombinationReportSettingsDialog(bool userCombination, CombinationReportSettings combinationReportSettings,
          bool extremeVisible, bool connectionVisible, bool reactionsVisible);

        bool UserCombinationWillBeUsedDialog();
    }
}
