using MyToolkit.Mvvm;
using Pelvilor.CalcController.Checks;

namespace Pelvilor.MezzanineFloors.ViewModels.Results
{
    /// <summary>
    /// One row of a mezzanine floor results list: the profile result at Index of the results,
    /// its struts and weight, and, on the first row, the weight of the whole structure.
    /// </summary>
    public class ProfileResultViewModel : ViewModelBase
    {
        private static ProfileResultViewModel invisible;
        private bool isEnabled = true;
        private bool isVisible = true;
        private double totalWeight;
        private double totalWeightOfTheStructure = double.NaN;

        public ProfileResultViewModel(int index)
        {
            Index = index;
        }

        /// <summary>
        /// A hidden placeholder row, shared by every list.
        /// </summary>
        public static ProfileResultViewModel Invisible => invisible ??= new ProfileResultViewModel(-1) { IsVisible = false };

        public int Index { get; }

        public ProfileResult Model { get; private set; }

        public bool IsEnabled
        {
            get => isEnabled;
            set => Set(ref isEnabled, value);
        }

        public bool IsVisible
        {
            get => isVisible;
            set => Set(ref isVisible, value);
        }

        public int StrutsCount => Model?.StrutsCount ?? 0;

        public double TotalWeight
        {
            get => totalWeight;
            set => Set(ref totalWeight, value);
        }

        /// <summary>
        /// NaN on every row but the one that shows the structure's weight.
        /// </summary>
        public double TotalWeightOfTheStructure
        {
            get => totalWeightOfTheStructure;
            set => Set(ref totalWeightOfTheStructure, value);
        }

        /// <summary>
        /// Shows the given profile result; its total weight becomes the row's weight.
        /// </summary>
        public void SetModel(ProfileResult model)
        {
            Model = model;
            TotalWeight = model.TotalWeight;
            RaisePropertyChanged(string.Empty);
        }
    }
}
