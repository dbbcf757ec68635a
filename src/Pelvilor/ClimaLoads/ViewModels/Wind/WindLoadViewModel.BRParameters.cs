/*
 * Exposes the wind-load dialog's print options, building inputs, per-surface results, an error
 * flag, a note and the wind model as bindable properties of the view model, each backed by a
 * private field of the class. Every setter follows the same steps: compare the incoming value with
 * the field, return early if they match, pass the value to Set, then raise a change notification
 * under the property's own name. Because the comparison comes first, writing an unchanged value
 * publishes nothing from these setters. Several properties store their value in a field whose name
 * differs from the property's, so those fields are the state these properties share with the rest
 * of the class.
 */
using App;
using Prism.Events;
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using System;
using Unity;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadViewModel : ModuleViewModel<WindLoad>, IDialogWindowViewModel
    {
        /// <summary>
        /// Stored in isAticVisible, so this print option and any other member of the class that
        /// works with that field share one value.
        /// </summary>
        public bool PrintWallCpe
        {
            get => isAticVisible;
            set
            {
                // Returning on an equal value skips both Set and the notification, so writing a
                // checkbox's current state back raises no event from this setter.
                if (isAticVisible == value)
                    return;

                // Set runs before the notification, so listeners that read PrintWallCpe in
                // response see the state left by Set.
                Set(ref isAticVisible, value);
                // Each setter publishes its own property's name. A setter copied without changing
                // the name would announce the change under another property.
                this.RaisePropertyChanged(nameof(PrintWallCpe));
            }
        }

        /// <summary>
        /// Stored in isGutterVisible.
        /// </summary>
        public bool PrintWallCpi
        {
            get => isGutterVisible;
            set
            {
                if (isGutterVisible == value)
                    return;
                Set(ref isGutterVisible, value);
                this.RaisePropertyChanged(nameof(PrintWallCpi));

            }
        }

        /// <summary>
        /// Backed by isCalculated, so writing this print option changes that field too.
        /// </summary>
        public bool PrintWallW10
        {
            get => isCalculated;
            set
            {
                if (isCalculated == value)
                    return;

                Set(ref isCalculated, value);
                this.RaisePropertyChanged(nameof(PrintWallW10));
            }
        }

        /// <summary>
        /// Backed by isValid: setting PrintOverhang to false stores false in isValid.
        /// </summary>
        public bool PrintOverhang
        {
            get => isValid;
            set
            {
                if (isValid == value)
                    return;
                Set(ref isValid, value);
                this.RaisePropertyChanged(nameof(PrintOverhang));
            }
        }

        /// <summary>
        /// Backed by isExported.
        /// </summary>
        public bool PrintAtic
        {
            get => isExported;
            set
            {
                if (isExported == value)
                    return;
                Set(ref isExported, value);
                this.RaisePropertyChanged(nameof(PrintAtic));
            }
        }

        #region Set

        /// <summary>
        /// Compared with ==, so whether two BuildingGroup values count as equal depends on how that
        /// type defines the operator.
        /// </summary>
        public BuildingGroup BuildingGroup
        {
            get => buildingGroup;
            set
            {
                if (buildingGroup == value)
                    return;
                Set(ref buildingGroup, value);
                this.RaisePropertyChanged(nameof(BuildingGroup));
            }
        }

        /// <summary>
        /// Holds the user-entered value that goes with the building group.
        /// </summary>
        public double BuildingGroupUserValue
        {
            get => buildingGroupUserValue;
            set
            {
                // Double == treats 0.0 and -0.0 as equal, so switching between them is ignored.
                // NaN never equals itself, so assigning NaN always reaches Set and raises a
                // notification, even when the field already holds NaN.
                if (buildingGroupUserValue == value)
                    return;
                Set(ref buildingGroupUserValue, value);
                this.RaisePropertyChanged(nameof(BuildingGroupUserValue));
            }
        }

        public MeteorologicalParameter MeteorologicalParameter
        {
            get => meteorologicalParameter;
            set
            {
                // The static object.Equals returns true when both are null and otherwise calls the
                // stored object's Equals. A separate instance with equal contents is ignored only
                // if MeteorologicalParameter overrides Equals. A null stored value with a non-null
                // input goes on to Set.
                if (Equals(meteorologicalParameter, value))
                    return; 
                Set(ref meteorologicalParameter, value);
                this.RaisePropertyChanged(nameof(MeteorologicalParameter));
            }
        }

        public BuildingClass BuildingClass
        {
            get => buildingClass;
            set
            {
                // As with BuildingGroup, the result of == depends on how BuildingClass defines
                // equality.
                if (buildingClass == value)
                    return;
                Set(ref buildingClass, value);
                this.RaisePropertyChanged(nameof(BuildingClass));
            }
        }
        #endregion

        /// <summary>
        /// Stored in isOpenBuilding, so the reduction switch and that field are one value.
        /// </summary>
        public bool UseReduction
        {
            get => isOpenBuilding;
            set
            {
                if (isOpenBuilding == value)
                    return;
                Set(ref isOpenBuilding, value);
                this.RaisePropertyChanged(nameof(UseReduction));
            }
        }

        #region Roof Results

        /// <summary>
        /// Roof results; the gable and wall regions below mirror them. Each setter uses the same
        /// double comparison, so the NaN and signed-zero cases noted for BuildingGroupUserValue
        /// apply here too.
        /// </summary>
        public double FactorS20Roof
        {
            get => factorS20Roof;
            set
            {
                if (factorS20Roof == value)
                    return;
                Set(ref factorS20Roof, value);
                this.RaisePropertyChanged(nameof(FactorS20Roof));
            }
        }

        public double FactorS290Roof
        {
            get => factorS290Roof;
            set
            {
                if (factorS290Roof == value)
                    return;
                Set(ref factorS290Roof, value);
                this.RaisePropertyChanged(nameof(FactorS290Roof));
            }
        }

        /// <summary>
        /// Held in eaveOverhang. Setting FactorS3Roof to 1.2 leaves eaveOverhang at 1.2, and
        /// anything reading that field gets the roof factor.
        /// </summary>
        public double FactorS3Roof
        {
            get => eaveOverhang;
            set
            {
                if (eaveOverhang == value)
                    return;
                Set(ref eaveOverhang, value);
                this.RaisePropertyChanged(nameof(FactorS3Roof));
            }
        }

        /// <summary>
        /// The velocity at 0 and at 90 each have their own field, so setting one never notifies the
        /// other.
        /// </summary>
        public double CharakteristicVelocityVk0Roof
        {
            get => charakteristicVelocityVk0Roof;
            set
            {
                if (charakteristicVelocityVk0Roof == value)
                    return;
                Set(ref charakteristicVelocityVk0Roof, value);
                this.RaisePropertyChanged(nameof(CharakteristicVelocityVk0Roof));
            }
        }

        public double CharakteristicVelocityVk90Roof
        {
            get => charakteristicVelocityVk90Roof;
            set
            {
                if (charakteristicVelocityVk90Roof == value)
                    return;
                Set(ref charakteristicVelocityVk90Roof, value);
                this.RaisePropertyChanged(nameof(CharakteristicVelocityVk90Roof));
            }
        }

        /// <summary>
        /// The roof pressures at 0 and 90 are stored separately from the gable and wall pressures
        /// of the same name.
        /// </summary>
        public double DynamicWindPressureq0Roof
        {
            get => dynamicWindPressureq0Roof;
            set
            {
                if (dynamicWindPressureq0Roof == value)
                    return;
                Set(ref dynamicWindPressureq0Roof, value);
                this.RaisePropertyChanged(nameof(DynamicWindPressureq0Roof));
            }
        }

        public double DynamicWindPressureq90Roof
        {
            get => dynamicWindPressureq90Roof;
            set
            {
                if (dynamicWindPressureq90Roof == value)
                    return;
                Set(ref dynamicWindPressureq90Roof, value);
                this.RaisePropertyChanged(nameof(DynamicWindPressureq90Roof));
            }
        }
        #endregion Roof

        #region Gable Results

        /// <summary>
        /// Gable results, laid out property for property like the roof results.
        /// </summary>
        public double FactorS20Gable
        {
            get => factorS20Gable;
            set
            {
                if (factorS20Gable == value)
                    return;
                Set(ref factorS20Gable, value);
                this.RaisePropertyChanged(nameof(FactorS20Gable));
            }
        }

        public double FactorS290Gable
        {
            get => factorS290Gable;
            set
            {
                if (factorS290Gable == value)
                    return;
                Set(ref factorS290Gable, value);
                this.RaisePropertyChanged(nameof(FactorS290Gable));
            }
        }

        public double FactorS3Gable
        {
            get => factorS3Gable;
            set
            {
                if (factorS3Gable == value)
                    return;
                Set(ref factorS3Gable, value);
                this.RaisePropertyChanged(nameof(FactorS3Gable));
            }
        }

        public double CharakteristicVelocityVk0Gable
        {
            get => charakteristicVelocityVk0Gable;
            set
            {
                if (charakteristicVelocityVk0Gable == value)
                    return;
                Set(ref charakteristicVelocityVk0Gable, value);
                this.RaisePropertyChanged(nameof(CharakteristicVelocityVk0Gable));
            }
        }

        public double CharakteristicVelocityVk90Gable
        {
            get => charakteristicVelocityVk90Gable;
            set
            {
                if (charakteristicVelocityVk90Gable == value)
                    return;
                Set(ref charakteristicVelocityVk90Gable, value);
                this.RaisePropertyChanged(nameof(CharakteristicVelocityVk90Gable));
            }
        }

        public double DynamicWindPressureq0Gable
        {
            get => dynamicWindPressureq0Gable;
            set
            {
                if (dynamicWindPressureq0Gable == value)
                    return;
                Set(ref dynamicWindPressureq0Gable, value);
                this.RaisePropertyChanged(nameof(DynamicWindPressureq0Gable));
            }
        }

        /// <summary>
        /// Backed by dragCoefficient, so the gable pressure at 90 and that field share one value.
        /// Assigning 0.5 here makes dragCoefficient 0.5.
        /// </summary>
        public double DynamicWindPressureq90Gable
        {
            get => dragCoefficient;
            set
            {
                if (dragCoefficient == value)
                    return;
                Set(ref dragCoefficient, value);
                this.RaisePropertyChanged(nameof(DynamicWindPressureq90Gable));
            }
        }

        #endregion Gable Results

        #region Wall Results

        /// <summary>
        /// Wall results follow the same pattern, and each property has its own field.
        /// </summary>
        public double FactorS20Wall
        {
            get => factorS20Wall;
            set
            {
                if (factorS20Wall == value)
                    return;
                Set(ref factorS20Wall, value);
                this.RaisePropertyChanged(nameof(FactorS20Wall));
            }
        }

        public double FactorS290Wall
        {
            get => factorS290Wall;
            set
            {
                if (factorS290Wall == value)
                    return;
                Set(ref factorS290Wall, value);
                this.RaisePropertyChanged(nameof(FactorS290Wall));
            }
        }

        public double FactorS3Wall
        {
            get => factorS3Wall;
            set
            {
                if (factorS3Wall == value)
                    return;
                Set(ref factorS3Wall, value);
                this.RaisePropertyChanged(nameof(FactorS3Wall));
            }
        }

        public double CharakteristicVelocityVk0Wall
        {
            get => charakteristicVelocityVk0Wall;
            set
            {
                if (charakteristicVelocityVk0Wall == value)
                    return;
                Set(ref charakteristicVelocityVk0Wall, value);
                this.RaisePropertyChanged(nameof(CharakteristicVelocityVk0Wall));
            }
        }

        public double CharakteristicVelocityVk90Wall
        {
            get => charakteristicVelocityVk90Wall;
            set
            {
                if (charakteristicVelocityVk90Wall == value)
                    return;
                Set(ref charakteristicVelocityVk90Wall, value);
                this.RaisePropertyChanged(nameof(CharakteristicVelocityVk90Wall));
            }
        }

        /// <summary>
        /// The wall pressures close the three result groups, so each surface has seven values:
        /// three factors, two velocities and two pressures.
        /// </summary>
        public double DynamicWindPressureq0Wall
        {
            get => dynamicWindPressureq0Wall;
            set
            {
                if (dynamicWindPressureq0Wall == value)
                    return;
                Set(ref dynamicWindPressureq0Wall, value);
                this.RaisePropertyChanged(nameof(DynamicWindPressureq0Wall));
            }
        }

        public double DynamicWindPressureq90Wall
        {
            get => dynamicWindPressureq90Wall;
            set
            {
                if (dynamicWindPressureq90Wall == value)
                    return;
                Set(ref dynamicWindPressureq90Wall, value);
                this.RaisePropertyChanged(nameof(DynamicWindPressureq90Wall));
            }
        }

        #endregion Wall

        /// <summary>
        /// Stored in isDynamicAnalysis, so setting IsError to true sets that field to true as well.
        /// </summary>
        public bool IsError
        {
            get => isDynamicAnalysis;
            set
            {
                if (isDynamicAnalysis == value)
                    return;
                Set(ref isDynamicAnalysis, value);
                this.RaisePropertyChanged(nameof(IsError));
            }
        }

        public string ProjectNote
        {
            get => projectNote;
            set
            {
                // The ordinal comparison is case-sensitive and ignores culture. Changing "Note" to
                // "note" counts as a change and null to null does not. Replacing null with an
                // empty string also counts as a change and raises a notification.
                if (String.Equals(projectNote, value, StringComparison.Ordinal))
                    return;
                Set(ref projectNote, value);
                this.RaisePropertyChanged(nameof(ProjectNote));
            }
        }

        #region GB

        public WindModelBR WindModelBR
        {
            get => windModel;
            set
            {
                // If WindModelBR does not overload ==, this compares references, and a separate
                // instance with equal contents still goes to Set and raises a notification.
                if (windModel == value)
                    return;
                Set(ref windModel, value);
                this.RaisePropertyChanged(nameof(WindModelBR));
            }
        }
        #endregion
    }
}
