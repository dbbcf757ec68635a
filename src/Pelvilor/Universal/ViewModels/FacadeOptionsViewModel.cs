/*
 * Holds facade option values for a WPF view as plain auto-properties, along with a fixed list of
 * two stiffness choices for deflection. The constructor keeps the calculation settings object it
 * is given in a private field.
 */
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using System.Collections.Generic;
using System.Windows;

namespace Pelvilor.Universal.ViewModels
{
    internal class FacadeOptionsViewModel
    {
        private CalculationSettingsUniversalModel calculationSettings;

        /// <summary>
        /// Stores the reference as given; no null check is made here.
        /// </summary>
        public FacadeOptionsViewModel(CalculationSettingsUniversalModel calculationSettings)
        {
            this.calculationSettings = calculationSettings;
        }

        public double MedConnectionkReduction
        { get; set; }

        public bool Distorsion
        { get; set; }


        /// <summary>
        /// Typed as Visibility, so a view can bind it directly to an element's Visibility.
        /// </summary>
        public Visibility IsFasade
        { get; set; }

        public StiffnessesType StiffForDefl
        { get; set; }

        /// <summary>
        /// Builds a new two-item array on every read, Full first and then Effective, each with
        /// display text and a tooltip from the resource strings; Value holds a StiffnessesType, the
        /// same type as StiffForDefl.
        /// </summary>
        public IEnumerable<ListItemData> StiffnessesForDefl
        {
            get
            {
                return new[]
                {
                    new ListItemData
                    {
                        Value = StiffnessesType.Full,
                        DisplayValue = Resources.Properties.Resources.VS_StiffFull,
                        ToolTip = Resources.Properties.Resources.VS_StiffFullTT
                    },
                    new ListItemData
                    {
                        Value = StiffnessesType.Effective,
                        DisplayValue = Resources.Properties.Resources.VS_StiffEffective,
                        ToolTip = Resources.Properties.Resources.VS_StiffEffectiveTT
                    }
                };
            }
        }

        public CheckedCond CheckedConditions
        { get; set; }

        public bool CustomMcrCoef
        { get; set; }

        public double C1
        { get; set; }

        public double C2
        { get; set; }

        public double C3
        { get; set; }

        public double AlphaZg
        { get; set; }
    }
}
