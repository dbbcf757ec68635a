/*
 * Keeps an editable copy of the universal calculation settings for a bound view. SetModel loads
 * each option from a CalculationSettingsUniversalModel into private fields. The public properties
 * let the view change those fields and raise a change notification only when the value actually
 * differs. GetModel writes every field back onto the same model object. Until GetModel is called,
 * edits stay in this view model and the model object is left as it was.
 */
using System;
using System.Collections.Generic;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using Pelvilor.DataModel.Purlins;
#nullable enable
namespace Pelvilor.Universal.ViewModels;
using Resources = Pelvilor.Resources.Properties.Resources;

internal sealed class UniversalOptionsViewModel : ViewModelBase
{
    /// <summary>
    /// This is the instance given to SetModel. GetModel writes onto it and returns it, so callers
    /// holding that reference see the written values.
    /// </summary>
    private CalculationSettingsUniversalModel model;
    private double percentageIterationLimit;
    private bool distorsion;
    private StiffnessesType stiffForDefl;
    private CheckedCond checkedConditions;
    private bool customMcrCoef;
    private double c1;
    private double c2;
    private double c3;
    private double alphaZg;
    private double comparingLcrL;

    public double PercentageIterationLimit
    {
        get => this.percentageIterationLimit;
        set
        {
            // The comparison is exact. For double, NaN never equals itself, so assigning NaN
            // always passes this guard and notifies again.
            if (this.percentageIterationLimit == value)
                return;
            this.Set<double>(nameof (PercentageIterationLimit), ref this.percentageIterationLimit, value);
            this.RaisePropertyChanged(dc.PercentageIterationLimit);
        }
    }

    /// <summary>
    /// Throws on null, so the constructor can never leave the model unset. Every option is read
    /// from the model here.
    /// </summary>
    public void SetModel(CalculationSettingsUniversalModel model)
    {
        if (model == null)
            throw new ArgumentNullException(nameof (model));
        this.model = model;
        // Fields are assigned directly rather than through the setters, so loading a model raises
        // no property-changed notifications for these options.
        this.percentageIterationLimit = model.PercentageIterationLimit;
        this.distorsion = model.Distorsion;
        this.stiffForDefl = model.StiffForDefl;
        this.c1 = model.C1;
        this.c2 = model.C2;
        this.c3 = model.C3;
        this.alphaZg = model.AlphaZg;
        this.checkedConditions = model.CheckedConditions;
        this.customMcrCoef = model.CustomMcrCoef;
        this.comparingLcrL = model.Comparing_Lcr_L;
    }

    /// <summary>
    /// Copies every option onto the held model instance and returns that same instance, so the
    /// caller's object is changed in place. If no model is held, a new one is created first. All
    /// options are written, so each stored value is
    /// replaced by whatever this view model currently holds.
    /// </summary>
    public CalculationSettingsUniversalModel GetModel()
    {
        if (this.model == null)
            this.model = new CalculationSettingsUniversalModel();
        // This reads the field, while the lines below read the properties; the result is the same
        // because each getter returns its field unchanged.
        this.model.PercentageIterationLimit = this.percentageIterationLimit;
        this.model.Distorsion = this.Distorsion;
        this.model.StiffForDefl = this.StiffForDefl;
        this.model.C1 = this.C1;
        this.model.C2 = this.C2;
        this.model.C3 = this.C3;
        this.model.AlphaZg = this.AlphaZg;
        this.model.CheckedConditions = this.CheckedConditions;
        this.model.CustomMcrCoef = this.CustomMcrCoef;
        this.model.Comparing_Lcr_L = this.Comparing_Lcr_L;
        return this.model;
    }

    /// <summary>
    /// The constructor goes through SetModel, so passing null throws ArgumentNullException before
    /// any field is set.
    /// </summary>
    public UniversalOptionsViewModel(CalculationSettingsUniversalModel model) => this.SetModel(model);

    /// <summary>
    /// Returns null for every property, so no value is ever rejected. For example, a negative C1 is
    /// kept and later copied to the model as is.
    /// </summary>
    protected override PropertyError? ValidateProperty(string propertyName, int index = -1) => null;

    public bool Distorsion
    {
        get => this.distorsion;
        set
        {
            // Skips the notification when a binding writes back the value already held.
            if (this.distorsion == value)
                return;
            this.distorsion = value;
            this.RaisePropertyChanged(dc.Distorsion);
        }
    }

    public StiffnessesType StiffForDefl
    {
        get => this.stiffForDefl;
        set
        {
            if (this.stiffForDefl == value)
                return;
            this.stiffForDefl = value;
            this.RaisePropertyChanged(dc.StiffForDefl);
        }
    }

    /// <summary>
    /// Each read builds a fresh two-entry array. Each entry's Value is a StiffnessesType, the same
    /// type as StiffForDefl, so a selector can match the current setting by value.
    /// </summary>
    public IEnumerable<ListItemData> StiffnessesForDefl
    {
        get
        {
            return new ListItemData[2]
            {
                new ListItemData()
                {
                    Value =  StiffnessesType.Full,
                    DisplayValue =  Resources.VS_StiffFull,
                    ToolTip =  Resources.VS_StiffFullTT
                },
                new ListItemData()
                {
                    Value =  StiffnessesType.Effective,
                    DisplayValue =  Resources.VS_StiffEffective,
                    ToolTip =  Resources.VS_StiffEffectiveTT
                }
            };
        }
    }

    public CheckedCond CheckedConditions
    {
        get => this.checkedConditions;
        set
        {
            if (this.checkedConditions == value)
                return;
            this.checkedConditions = value;
            this.RaisePropertyChanged(dc.CheckedConditions);
        }
    }

    public bool CustomMcrCoef
    {
        get => this.customMcrCoef;
        set
        {
            if (this.customMcrCoef == value)
                return;
            this.customMcrCoef = value;
            this.RaisePropertyChanged(dc.CustomMcrCoef);
        }
    }

    public double C1
    {
        get => this.c1;
        set
        {
            // Setting C1 to 1.0 twice in a row raises only one notification, because the second
            // assignment returns here.
            if (this.c1 == value)
                return;
            this.c1 = value;
            this.RaisePropertyChanged(dc.C1);
        }
    }

    public double C2
    {
        get => this.c2;
        set
        {
            if (this.c2 == value)
                return;
            this.c2 = value;
            this.RaisePropertyChanged(dc.C2);
        }
    }

    public double C3
    {
        get => this.c3;
        set
        {
            if (this.c3 == value)
                return;
            this.c3 = value;
            this.RaisePropertyChanged(dc.C3);
        }
    }

    public double AlphaZg
    {
        get => this.alphaZg;
        set
        {
            if (this.alphaZg == value)
                return;
            this.alphaZg = value;
            this.RaisePropertyChanged(dc.AlphaZg);
        }
    }

    /// <summary>
    /// Like the other options, a change here reaches the model only when GetModel copies it into
    /// Comparing_Lcr_L.
    /// </summary>
    public double Comparing_Lcr_L
    {
        get => this.comparingLcrL;
        set
        {
            if (this.comparingLcrL == value)
                return;
            this.comparingLcrL = value;
            this.RaisePropertyChanged(dc.Comparing_Lcr_L);
        }
    }
}
