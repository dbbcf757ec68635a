/*
 * Code-behind for the combinations editor: it sets the Telerik theme and palette, then handles
 * buttons that add, copy and delete combinations and the load cases inside them. Every handler
 * reads the CombinationViewModel from DataContext and works on its Combinations collection and its
 * selected Combination. Editing a load case inside a combination finishes with
 * TypeTypeOfLoadCaseInCombinationChanged, which receives the combination data rebuilt by GetData.
 * Coefficient text boxes are parsed on focus loss with the shared CI coefficient converter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources.Properties;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using PurlinsCombinationType = Pelvilor.DataModel.Purlins.CombinationType;

namespace Pelvilor.Common.Combinations
{
    /// <summary>
    /// Interaction logic for TypeCombinationsView.xaml
    /// </summary>
    public partial class TypeCombinationsView : UserControl
    {
        public TypeCombinationsView()
        {
            // The theme and palette are global Telerik settings, so they affect every Telerik
            // control in the application and are set before InitializeComponent creates this
            // view's controls.
            StyleManager.ApplicationTheme = new Windows8Theme();
            Windows8Palette.Palette.MainColor = Colors.White;
            // FindResource throws if AccentColor cannot be resolved, and this runs before
            // InitializeComponent, so the key has to be available from the application resources.
            Windows8Palette.Palette.AccentColor = (Color)FindResource("AccentColor");
            Windows8Palette.Palette.BasicColor = Windows8Palette.Palette.AccentColor;
            Windows8Palette.Palette.StrongColor = Colors.Black;
            Windows8Palette.Palette.MarkerColor = Colors.Black;
            Windows8Palette.Palette.ValidationColor = Colors.Red;
            this.InitializeComponent();

            // Passing true subscribes even to mouse-down events that the grid has already marked
            // handled.
            this.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(OnMouseDown), true);
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // test se provádí před dotažením a aktualizací dat. Kombinace se zobrazuje správně ale rowindex testu je nesprávný (nekorektně označuje element pod myší).
            GridViewRow parentRowOfClickedElement = (e.OriginalSource as FrameworkElement).ParentOfType<GridViewRow>();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var typeCombinationsViewModel = this.DataContext as CombinationViewModel;
        }

        /// <summary>
        /// Removes the selected combination and selects its neighbour. Example: with three
        /// combinations and the last one (index 2) deleted, two remain, so index 2 is past the end
        /// and becomes 1. Deleting the only combination gives -1, which clears the selection and
        /// both load-case lists.
        /// </summary>
        private void RadButton_ClickDelete(object sender, RoutedEventArgs e)
        {
            var dataVM = this.DataContext as CombinationViewModel;
            if (dataVM?.Combination == null) return;

            var index = dataVM.Combinations.IndexOf(dataVM.Combination);
            dataVM.Combinations.Remove(dataVM.Combination);

            if (index > dataVM.Combinations.Count - 1)
                index--;
            if (index >= 0)
                dataVM.Combination = dataVM.Combinations[index];
            else
            {
                dataVM.Combination = null;
                dataVM.LoadCasesInCombiVM = null;
                dataVM.LoadCasesInCombiVMFiltered = null;
            }
        }

        private void RadButton_LCClickDelete(object sender, RoutedEventArgs e)
        {
            // The clicked button's DataContext is the load-case row it belongs to.
            var combinationsVM = (e.OriginalSource as FrameworkElement)?.DataContext as LoadCaseInCombiVM;
            if (combinationsVM == null) 
                return;

            var dataVM = this.DataContext as CombinationViewModel;
            if (dataVM == null) 
                return;

            // This relies on a combination being selected, because dataVM.Combination is not
            // checked for null here.
            dataVM.Combination.LoadCasesInCombiVM.Remove(combinationsVM);
            var comb = dataVM.Combination.GetData();

            dataVM.Combination.TypeTypeOfLoadCaseInCombinationChanged(comb);
        }

        private void RadButton_ClickAddLoadCase(object sender, RoutedEventArgs e)
        {
            var dataVM = this.DataContext as CombinationViewModel;
            if (dataVM?.Combination == null) 
                return;
           
            // pouze se vytvoří prázdný stav a přidá se do kombinace 
            Combination combination = dataVM.Combination.GetData();
            TypeOfLoadCase newTypeOfLoadCase = TypeOfLoadCase.Qk;
            LoadCaseInCombiVM newloadCaseNo = new LoadCaseInCombiVM(
                dataVM.Combination, 
                combination, 
                dataVM.Combination.LoadCasesVM,
                newTypeOfLoadCase);
            newloadCaseNo.Name = "Přidaný stav";
            newloadCaseNo.Psi = 1;
            newloadCaseNo.Gamma = 1;
            dataVM.Combination.LoadCasesInCombiVM.Add(newloadCaseNo);
            dataVM.Combination.TypeTypeOfLoadCaseInCombinationChanged(combination);
        }

        private void RadButton_ClickCopy(object sender, RoutedEventArgs e)
        {
            var dataVM = this.DataContext as CombinationViewModel;
            if (dataVM?.Combination == null) return;

            var combination = dataVM.Combination.GetData();
            // The pre-increment reserves the next index for the copy and stores it back into
            // MaxCombinationIndex.
            var combi = new CombinationsVM(dataVM, combination, dataVM.Combination.LoadCasesVM, ++dataVM.MaxCombinationIndex);
            dataVM.Combinations.Add(combi);
        }

        private void RadButton_ClickAddCombination(object sender, RoutedEventArgs e)
        {
            var dataVM = this.DataContext as CombinationViewModel;
            if (dataVM == null) return;

            // MaxCombinationIndex is already incremented here, so it is passed as it stands below.
            Combination combination = new Combination {Id = 1, Index = ++dataVM.MaxCombinationIndex};
            combination.CombinationStructure = dataVM.CurrentCombinationStructure;
            // Deflection direction follows the structure type. Any other structure keeps the
            // default value of Combination.
            switch (combination.CombinationStructure)
            {
                case CombinationStructure.B:
                    combination.DeflectionDirection = DeflectionDirection.Max;
                    break;
                case CombinationStructure.E:
                    combination.DeflectionDirection = DeflectionDirection.Min;
                    break;
                case CombinationStructure.KP:
                    combination.DeflectionDirection = DeflectionDirection.Max;
                    break;
                
            }
            combination.CombinationFormula = CombinationFormula.FormulaOneULS;

            // Accidental combinations are stored with the ULS combination type.
            switch (dataVM.CurrentCombinationGroup)
            {
                case CombinationGroup.ULS:
                    combination.CombinationType = PurlinsCombinationType.ULS;
                    break;
                case CombinationGroup.SLS:
                    combination.CombinationType = PurlinsCombinationType.SLS;
                    break;
                case CombinationGroup.Accidental:
                    combination.CombinationType = PurlinsCombinationType.ULS;
                    break;
            }
            combination.LoadSituation = LoadSituationType.All;
            combination.LoadSituationHorizontal = LoadSituationType.All;
            var combi = new CombinationsVM(dataVM,
                combination,
                dataVM.LoadcasesVM[dataVM.CurrentCombinationStructure],
                dataVM.MaxCombinationIndex);
            // Both lists are cleared after construction so the new combination starts with no load
            // cases.
            combi.LoadCasesInCombiVM.Clear();
            combi.LoadCasesData.Clear();

            dataVM.Combinations.Add(combi);
        }

        private void TextBox_LostKeyboardFocusCombiName(object sender, KeyboardFocusChangedEventArgs e)
        {
            var combinationsVM = (e.OriginalSource as FrameworkElement)?.DataContext as CombinationsVM;
            if (combinationsVM == null) return;

            combinationsVM.CombiInfo = ((e.Source as TextBox)?.Text);
        }

        private void NumberBox_LostKeyboardFocusGamma(object sender, KeyboardFocusChangedEventArgs e)
        {
            LoadCaseInCombiVM loadCaseInCombiVM = (e.OriginalSource as FrameworkElement)?.DataContext as LoadCaseInCombiVM;
            try
            {
                // A parse failure, a missing text box or a missing row raises an exception that
                // the empty catch swallows, so Gamma stays as it was.
                var gammaValue = (double)UnitConverters.CoeffConverter.ConvertBack((e.Source as NumberBox)?.Text, typeof(double), "double", System.Threading.Thread.CurrentThread.CurrentCulture);
                var gamma = (float)gammaValue;
                loadCaseInCombiVM.Gamma = gamma;
            }
            catch (Exception)
            {
            }
        }

        private void NumberBox_LostKeyboardFocusPsi(object sender, KeyboardFocusChangedEventArgs e)
        {
            LoadCaseInCombiVM loadCaseInCombiVM = (e.OriginalSource as FrameworkElement)?.DataContext as LoadCaseInCombiVM;
            try
            {
                // Psi is set through LoadCaseInCombiVM, and bad text leaves the value as it was in
                // the same way as for Gamma.
                var psiValue = (double)UnitConverters.CoeffConverter.ConvertBack((e.Source as NumberBox)?.Text, typeof(double), "double", System.Threading.Thread.CurrentThread.CurrentCulture);
                var psi = (float)psiValue;
                loadCaseInCombiVM.Psi = psi;
            }
            catch (Exception)
            {
            }
        }
    }
}
