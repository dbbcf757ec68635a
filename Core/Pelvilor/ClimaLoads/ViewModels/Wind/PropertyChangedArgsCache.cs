using System.ComponentModel;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// The change arguments the wind view model's setters publish, one per property.
    /// </summary>
    internal static class PropertyChangedArgsCache
    {
        internal static readonly PropertyChangedEventArgs ChangedArgs034 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.BuildingClass));
        internal static readonly PropertyChangedEventArgs ChangedArgs035 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.BuildingGroup));
        internal static readonly PropertyChangedEventArgs ChangedArgs036 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.BuildingGroupUserValue));
        internal static readonly PropertyChangedEventArgs ChangedArgs070 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk0Gable));
        internal static readonly PropertyChangedEventArgs ChangedArgs071 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk0Roof));
        internal static readonly PropertyChangedEventArgs ChangedArgs072 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk0Wall));
        internal static readonly PropertyChangedEventArgs ChangedArgs073 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk90Gable));
        internal static readonly PropertyChangedEventArgs ChangedArgs074 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk90Roof));
        internal static readonly PropertyChangedEventArgs ChangedArgs075 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.CharakteristicVelocityVk90Wall));
        internal static readonly PropertyChangedEventArgs ChangedArgs103 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq0Gable));
        internal static readonly PropertyChangedEventArgs ChangedArgs104 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq0Roof));
        internal static readonly PropertyChangedEventArgs ChangedArgs105 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq0Wall));
        internal static readonly PropertyChangedEventArgs ChangedArgs106 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq90Gable));
        internal static readonly PropertyChangedEventArgs ChangedArgs107 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq90Roof));
        internal static readonly PropertyChangedEventArgs ChangedArgs108 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.DynamicWindPressureq90Wall));
        internal static readonly PropertyChangedEventArgs ChangedArgs110 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS20Gable));
        internal static readonly PropertyChangedEventArgs ChangedArgs111 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS20Roof));
        internal static readonly PropertyChangedEventArgs ChangedArgs112 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS20Wall));
        internal static readonly PropertyChangedEventArgs ChangedArgs113 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS290Gable));
        internal static readonly PropertyChangedEventArgs ChangedArgs114 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS290Roof));
        internal static readonly PropertyChangedEventArgs ChangedArgs115 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS290Wall));
        internal static readonly PropertyChangedEventArgs ChangedArgs116 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS3Gable));
        internal static readonly PropertyChangedEventArgs ChangedArgs117 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS3Roof));
        internal static readonly PropertyChangedEventArgs ChangedArgs118 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.FactorS3Wall));
        internal static readonly PropertyChangedEventArgs ChangedArgs135 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.IsError));
        internal static readonly PropertyChangedEventArgs ChangedArgs154 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.MeteorologicalParameter));
        internal static readonly PropertyChangedEventArgs ChangedArgs170 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.PrintAtic));
        internal static readonly PropertyChangedEventArgs ChangedArgs171 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.PrintOverhang));
        internal static readonly PropertyChangedEventArgs ChangedArgs175 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.PrintWallCpe));
        internal static readonly PropertyChangedEventArgs ChangedArgs176 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.PrintWallCpi));
        internal static readonly PropertyChangedEventArgs ChangedArgs177 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.PrintWallW10));
        internal static readonly PropertyChangedEventArgs ChangedArgs179 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.ProjectNote));
        internal static readonly PropertyChangedEventArgs ChangedArgs243 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.UseReduction));
        internal static readonly PropertyChangedEventArgs ChangedArgs252 = new PropertyChangedEventArgs(nameof(WindLoadViewModel.WindModelBR));
    }
}
