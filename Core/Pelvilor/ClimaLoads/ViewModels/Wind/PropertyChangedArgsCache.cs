using System.ComponentModel;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// The change arguments the wind view model's setters publish, one per property.
    /// </summary>
    internal static class PropertyChangedArgsCache
    {
        internal static readonly PropertyChangedEventArgs BuildingClass = new PropertyChangedEventArgs(nameof(WindLoadViewModel.BuildingClass));
        internal static readonly PropertyChangedEventArgs BuildingGroup = new PropertyChangedEventArgs(nameof(WindLoadViewModel.BuildingGroup));
        internal static readonly PropertyChangedEventArgs BuildingGroupUserValue = new PropertyChangedEventArgs(nameof(WindLoadViewModel.BuildingGroupUserValue));
        internal static readonly PropertyChangedEventArgs CharakteristicVelocityVk0Gable = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk0Gable));
        internal static readonly PropertyChangedEventArgs CharakteristicVelocityVk0Roof = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk0Roof));
        internal static readonly PropertyChangedEventArgs CharakteristicVelocityVk0Wall = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk0Wall));
        internal static readonly PropertyChangedEventArgs CharakteristicVelocityVk90Gable = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk90Gable));
        internal static readonly PropertyChangedEventArgs CharakteristicVelocityVk90Roof = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk90Roof));
        internal static readonly PropertyChangedEventArgs CharakteristicVelocityVk90Wall = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk90Wall));
        internal static readonly PropertyChangedEventArgs DynamicWindPressureq0Gable = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq0Gable));
        internal static readonly PropertyChangedEventArgs DynamicWindPressureq0Roof = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq0Roof));
        internal static readonly PropertyChangedEventArgs DynamicWindPressureq0Wall = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq0Wall));
        internal static readonly PropertyChangedEventArgs DynamicWindPressureq90Gable = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq90Gable));
        internal static readonly PropertyChangedEventArgs DynamicWindPressureq90Roof = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq90Roof));
        internal static readonly PropertyChangedEventArgs DynamicWindPressureq90Wall = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq90Wall));
        internal static readonly PropertyChangedEventArgs FactorS20Gable = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS20Gable));
        internal static readonly PropertyChangedEventArgs FactorS20Roof = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS20Roof));
        internal static readonly PropertyChangedEventArgs FactorS20Wall = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS20Wall));
        internal static readonly PropertyChangedEventArgs FactorS290Gable = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS290Gable));
        internal static readonly PropertyChangedEventArgs FactorS290Roof = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS290Roof));
        internal static readonly PropertyChangedEventArgs FactorS290Wall = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS290Wall));
        internal static readonly PropertyChangedEventArgs FactorS3Gable = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS3Gable));
        internal static readonly PropertyChangedEventArgs FactorS3Roof = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS3Roof));
        internal static readonly PropertyChangedEventArgs FactorS3Wall = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS3Wall));
        internal static readonly PropertyChangedEventArgs IsError = new PropertyChangedEventArgs(nameof(WindLoadViewModel.IsError));
        internal static readonly PropertyChangedEventArgs MeteorologicalParameter = new PropertyChangedEventArgs(nameof(WindLoadViewModel.MeteorologicalParameter));
        internal static readonly PropertyChangedEventArgs PrintAtic = new PropertyChangedEventArgs(nameof(WindLoadViewModel.PrintAtic));
        internal static readonly PropertyChangedEventArgs PrintOverhang = new PropertyChangedEventArgs(nameof(WindLoadViewModel.PrintOverhang));
        internal static readonly PropertyChangedEventArgs PrintWallCpe = new PropertyChangedEventArgs(nameof(WindLoadViewModel.PrintWallCpe));
        internal static readonly PropertyChangedEventArgs PrintWallCpi = new PropertyChangedEventArgs(nameof(WindLoadViewModel.PrintWallCpi));
        internal static readonly PropertyChangedEventArgs PrintWallW10 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.PrintWallW10));
        internal static readonly PropertyChangedEventArgs ProjectNote = new PropertyChangedEventArgs(nameof(WindLoadViewModel.ProjectNote));
        internal static readonly PropertyChangedEventArgs UseReduction = new PropertyChangedEventArgs(nameof(WindLoadViewModel.UseReduction));
        internal static readonly PropertyChangedEventArgs WindModelBR = new PropertyChangedEventArgs(nameof(WindLoadViewModel.WindModelBR));
    }
}
