/*
 * Handles the Wind module's step navigation, property validation, action commands and the
 * shelter-settings dialog. Calculate runs its calculation steps in a fixed order up to the current
 * navigator index, so each later step first recomputes every step before it. Validation builds a
 * rule chain, fires the rule for one property name, and returns a PropertyError when the shared
 * context ends up holding a message. When highlightErrors is set, the Calculate check also pushes
 * the text of erroneous NumberBoxes back to their bindings and marks them invalid. The shelter
 * dialog edits copies of H1 and H2, and on OK writes them back and recomputes Phi.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Generic;
using Pelvilor.Common;
using Pelvilor.ClimaLoads.Views.Wind;
using Pelvilor.ClimaLoads.Project;
using Pelvilor.CalcController.Wind;
using Pelvilor.DataModel.Wind;
using MessageBox = Pelvilor.Common.MessageBox;

namespace Pelvilor.ClimaLoads.ViewModels.Wind;

//ViewModel pro modul Vítr
public partial class WindLoadViewModel : ModuleViewModel<WindLoad>, IDialogWindowViewModel
{
    //Příkaz provádějící akci
    public ICommand ActionCommand { get; }

    //Titulek okna dialogu
    string IDialogWindowViewModel.Title => Pelvilor.Resources.Properties.Resources.TabTitle_WindModule;

    /// <summary>
    /// Returns true for every action type, so step selection is never blocked here.
    /// </summary>
    private bool CanSelectIndex(int actionType)
    {
        return true;
    }

    //Po změně kroku
    private void MoveSelection(int actionType)
    {
        // If the current item is not in Navigator, IndexOf gives -1 and the offset is applied from
        // there before clamping.
        int currentIndex = Navigator.IndexOf(CurrentNavigatorItem);

        // actionType is a signed step offset, and the result is clamped into 0..Count-1.
        currentIndex += actionType;
        if (currentIndex < 0)
            currentIndex = 0;
        if (currentIndex >= Navigator.Count)
            currentIndex = Navigator.Count - 1;

        // A disabled target is skipped by retrying with the offset widened by one in the same
        // direction, still measured from the unchanged current item. For example, from index 2
        // with +1 and item 3 disabled, the retry uses +2 and lands on 4.
        if (Navigator[currentIndex].IsEnabled == false)
            MoveSelection(actionType > 0 ? actionType + 1 : actionType - 1);
        else
            CurrentNavigatorItem = Navigator[currentIndex];
    }

    /// <summary>
    /// Returns true for every action, so navigator actions are always enabled.
    /// </summary>
    private bool CanExecuteNavigatorAction(NavigatorAction action)
    {
        return true;
    }

    private void HandleNavigatorAction(NavigatorAction action)
    {
        switch (action)
        {
            case NavigatorAction.CommonDataInput:
                break;
            case NavigatorAction.RoofType:
                break;
            case NavigatorAction.MultiSpanRoofType:
                break;
        }
    }

    //Vytvoření specializované instance modulu projektu
    protected override ProjectItemBase CreateProjectItem()
    {
        // The module name in the project info uses the same resource string as the dialog title.
        return new WindProjectItem { Info = new ProjectInfo { Module = Pelvilor.Resources.Properties.Resources.TabTitle_WindModule } };
    }

    //Validace hodnot v tabulkách
    protected override PropertyError ValidateProperty(string propertyName, int index = -1)
    {
        // Nothing in this method sets presentInList, so every returned error carries false.
        bool presentInList = false;
        string error = string.Empty;

        // The context holds a reference to this view model so its rule methods can read current
        // values. Its errorMessage field is where any rule's result ends up.
        var context = new ValidationContext { viewModel = this };
        // Each AddAction pairs a property getter with its check, and only the rule for
        // propertyName is fired. The LengthOverhang rule is written inline and stores the
        // ValidateMinValue result straight into the context.
        Validator.GetEmpty()
        .AddAction(() => DefaultBaseWindSpeed, context.ValidateNotNegative1)
        .AddAction(() => SeasonCoefficient, context.ValidateMinimum1)
        .AddAction(() => WindDirectionCoefficient, context.ValidateMinimum2)
                .AddAction(() => OrographyCoefficient, context.ValidateMinimum3)
        .AddAction(() => RefHeightRidge, context.ValidateRange1)
        .AddAction(() => RefHeightShiel, context.ValidateRange2)
        .AddAction(() => RefHeightWall, context.ValidateRange3)
        .AddAction(() => HeightAtic, context.ValidateRange4)
        .AddAction(() => WideD, context.ValidateNotNegative2)
        .AddAction(() => LengthB, context.ValidateNotNegative3)
        .AddAction(() => HeightArc, context.ValidateNotNegative4)
        .AddAction(() => Phi, context.ValidateFraction)
        .AddAction(() => WideWallD, context.ValidateArcHeight)
        .AddAction(() => LengthOverhang, () => context.errorMessage = Validator.ValidateMinValue(LengthOverhang, 0, DeltaLength))
        .TriggerActionOnProperty(propertyName);
        // This stays empty when no registered rule matches propertyName or when the rule found
        // nothing.
        error = context.errorMessage;

        //If error property, not input number case
        if (!string.IsNullOrEmpty(error))
        {
            PropertyError result = new PropertyError
            {
                PropertyName = propertyName,
                Error = error,
                PresentInList = presentInList
            };

            return result;
        }
        // Null signals that the property is valid.
        return null;
    }

    //Lze provnout akci
    protected virtual bool CanAction(ActionType obj)
    {
        switch (obj)
        {
            case ActionType.ShelterSettings:
                return true;
            case ActionType.Calculate:
                // highlightErrors requests a one-time pass that makes existing errors visible on
                // the current page.
                if (highlightErrors)
                {
                    List<NumberBox> listErrorNumberBox = new List<NumberBox>();
                    foreach (var propertyErrors in Errors)
                    {
                        foreach (var propertyError in propertyErrors.Value)
                        {
                            // The page of navigatorItem is searched for a NumberBox matched by the
                            // property name. Properties without such a box are skipped.
                            var errorBox = FindChild<NumberBox>(navigatorItem.Page as UserControl, propertyError.PropertyName);
                            if (errorBox != null)
                                listErrorNumberBox.Add(errorBox);
                        }
                    }

                    foreach(var errorNumberBox in listErrorNumberBox)
                    {
                        // Pushing the box's current text to the source reruns binding validation,
                        // so the check below sees the box's present state.
                        errorNumberBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                        BindingExpression currentExpression = BindingOperations.GetBindingExpression(errorNumberBox, TextBox.TextProperty);
                        BindingExpressionBase currentExpressionBase = BindingOperations.GetBindingExpressionBase(errorNumberBox, TextBox.TextProperty);

                        // A box whose Text binding carries no validation error (no binding, or its
                        // value became valid on the update) has nothing to mark; otherwise the
                        // error's content and exception are copied here.
                        if (currentExpression?.ValidationError == null)
                            continue;
                        // The copied content and exception are wrapped in a new ValidationError
                        // tied to an ExceptionValidationRule. MarkInvalid then attaches it to the
                        // box's binding so the error template shows.
                        ValidationError validationError = new ValidationError(new ExceptionValidationRule(),
                                                                    currentExpression,
                                                                    currentExpression.ValidationError.ErrorContent,
                                                                    currentExpression.ValidationError.Exception);
                        Validation.MarkInvalid(currentExpressionBase, validationError);
                    }
                }
                // The flag is cleared so the highlighting pass runs only once per request, while
                // Calculate stays enabled only while there are no errors.
                highlightErrors = false;
                return !HasError;
            case ActionType.ChangeView:
                return !HasError;
            case ActionType.Confirm:
                return !HasError;
            case ActionType.ConfirmCross:
                return !HasError;
            case ActionType.Print:
                return !HasError;
            // Any action type not listed is disabled.
            default:
                return false;
        }
    }

    //Příznak, zda uživatale potvrdil zadání dat
    public bool Apply
    {
        get { return applyFlag; }
        // The setter is internal and raises PropertyChanged only on an actual change, so assigning
        // the same value is silent.
        internal set
        {
            // Check if value has changed
            if (applyFlag == value)
                return;

            // Set property
            applyFlag = value;

            // Raise notification
            RaisePropertyChanged(nameof(Apply));
        }
    }

    //Provede akci
    protected virtual void OnAction(ActionType obj)
    {
        switch (obj)
        {
            case ActionType.Calculate:
                // The thresholds are cumulative. At index 5, for example, the base calculation,
                // roof and small-model updates, model check and drawing, Cpi and W10 all run, in
                // that order.
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 0)
                {
                    OnCalculate();
                    IsComplete = true;
                }
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 1)
                {
                    ChangeRoofType();
                    ChangeSmallModel();
                }
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 3)
                {
                    WindLoad model = GetModel();

                    // A non-empty message from the model check is shown, and the break leaves the
                    // whole switch. This skips every later step, the collection call and the event
                    // logging.
                    string mess = Calc.ValidateCalculate(model);
                    if (!string.IsNullOrEmpty(mess))
                    {
                        MessageBox.Show(mess, String.Empty, MessageBoxButton.OK, MessageBoxImage.Hand);
                        break;
                    }
                    OnDrawModel(false);
                }
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 4)
                {
                    OnCalculateCpi(false);
                }
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 5)
                {
                    OnCalculateW10(false);
                }
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 6)
                {
                    OnCalculateWallCpe(false);
                }
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 7)
                {
                    OnCalculateWallCpi(false);
                }
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 8)
                {
                    OnCalculateWallW10(false);
                }
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 9)
                {
                    CalculateGutterOverhang();
                }
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 10)
                {
                    CalculateAtic();
                }
                // At index 10 this step runs only when the page content is Evlatra. From index 11 on,
                // both this condition and the next one hold.
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 11 || (Navigator.IndexOf(CurrentNavigatorItem) >= 10 && CurrentNavigatorItem.Page is Views.Wind.Evlatra))
                {
                    OnCalculateEvlatra();
                }
                if (Navigator.IndexOf(CurrentNavigatorItem) >= 11 || (Navigator.IndexOf(CurrentNavigatorItem) >= 10 && CurrentNavigatorItem.Page is EvlatraWall))
                {
                    OnCalculateEvlatra();
                }
                // Forces a full garbage collection after every calculation run that gets this far.
                GC.Collect();
                // The usage event is logged only at steps 5 and 8, labelled with the current
                // step's header text.
                if (Navigator.IndexOf(CurrentNavigatorItem) == 5 || Navigator.IndexOf(CurrentNavigatorItem) == 8)
                {
                    CLogEventInformation eventInf = new CLogEventInformation()
                    {
                        EventAction = Pelvilor.Resources.Properties.Resources.TabTitle_WindModule,
                        EventLabel = CurrentNavigatorItem.Header?.ToString()
                    };
                    base.LogEventInformationC(eventInf);
                }
                break;

            case ActionType.ChangeView:
                OnChangeView();
                break; 
            case ActionType.Print:
                PrintReport();
                break;
            case ActionType.ShelterSettings:
                OnShowShelterSettings();
                break;
            case ActionType.Confirm:
            // Confirm and ConfirmCross do nothing in this method.
            case ActionType.ConfirmCross:
                {
                    break;
                }
        }
    }

    //Zobrazení nastavení pro pultovou střechu
    protected void OnShowShelterSettings()
    {

        //Vtežení dat do okna pro názvení pultové střechy
        WindLoad wlm = GetModel();
        // The dialog works on its own context, so the model changes only if the dialog is
        // confirmed.
        var shelterDataContext = new ShelterSettingsContext();
        shelterDataContext.Height1 = wlm.HeightH1;
        shelterDataContext.Height2 = wlm.HeightH2;
        // A saddle-shed roof gets distinct positive and negative variants, while every other roof
        // type uses the same countertop variant for both.
        if (wlm.RoofType == RadioButtonsRoofType.SaddleShed)
        { 
            shelterDataContext.ModelVar1 = WindCalcRoofTypes.SaddleShedWithDimensionPositive;
            shelterDataContext.ModelVar2 = WindCalcRoofTypes.SaddleShedWithDimensionNegative;
        }
        else
        {
            shelterDataContext.ModelVar1 = WindCalcRoofTypes.CountertopWithDimension;
            shelterDataContext.ModelVar2 = WindCalcRoofTypes.CountertopWithDimension;
        }

        DialogWindow dialog = new DialogWindow(true, false) { Title = ClimaLoads.Properties.Resources.ShelterSettingsTitle, Button = MessageBoxButton.OKCancel };
        var shelterSettings = new Views.Wind.ShelterSettings();
        shelterSettings.DataContext = shelterDataContext;       
        dialog.Content = shelterSettings;

        // Only an OK result (true) writes back. A cancelled or closed dialog leaves the model
        // unchanged.
        if (dialog.ShowDialog() == true)
        {
            //Zobrazení dat z okna pro názvení pultové střechy
            ShelterSettingsContext shelter = (dialog.Content as Views.Wind.ShelterSettings).DataContext as ShelterSettingsContext;
            //HeightOfHeight H1u pultové střechy, pokud je zaškrtnuto zakrytí pro pultřechu (SaddleShed)
            var oldPhi = wlm.Phi;
            // Phi is recomputed as Height1 / Height2, so heights of 3 and 4 give 0.75.
            GetModel().HeightH1 = shelter.Height1;
            //HeightOfHeight H2 u pultové střechy, pokud je zaškrtnuto zakrytí pro pultřechu (SaddleShed)
            GetModel().HeightH2 = shelter.Height2;
            //HeightOfHeight H1/H2 u pultové střechy, pokud je zaškrtnuto zakrytí pro pultřechu (SaddleShed)
            GetModel().Phi = shelter.Height1 / shelter.Height2;
            // Phi listeners are notified only when the ratio actually changed.
            if (oldPhi != wlm.Phi)
                RaisePropertyChanged(nameof(Phi));
        }
    }


    //Enumerates all visual children of the given type in the tree below the element
    public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
    {
        // A null root yields an empty sequence.
        if (depObj != null)
        {
            // The search is depth-first pre-order and lazy. A matching element is yielded before
            // any matching descendants, and each element's subtree is walked whether or not the
            // element matched.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                if (child is T)
                {
                    yield return (T)child;
                }

                foreach (T childOfChild in FindVisualChildren<T>(child))
                {
                    yield return childOfChild;
                }
            }
        }
    }
}
