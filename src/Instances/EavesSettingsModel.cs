/*
 * Holds the options for an eaves calculation as plain properties: two flags, the stiffness type
 * used for deflection, three coefficients, an alpha value and the checked conditions. The
 * calculation settings object is kept from construction. Each property reads and writes its own
 * backing field, and StiffnessesForDefl supplies the fixed pair of choices from which StiffForDefl
 * is picked.
 */
using System.Collections.Generic;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Instances
{
    internal class EavesSettingsModel
    {
        /// <summary>
        /// Reference taken from the constructor and stored exactly as given, null included.
        /// </summary>
        EavesCalculationSettings settings;
        private bool distorsion;
        private bool simpleButtBeam;
        private StiffnessesType stiffForDefl;
        private double c1;
        private double c2;
        private double c3;
        private double alphaZg;
        private CheckedCond checkedConditions;

        public EavesSettingsModel(EavesCalculationSettings settings)
        {
            this.settings = settings;
        }


        public bool Distorsion
        {
            get { return distorsion; }
            set
            {
                distorsion = value;
            }
        }

        public bool SimpleButtBeam
        {
            get { return simpleButtBeam; }
            set
            {
                simpleButtBeam = value;
            }
        }

        /// <summary>
        /// Builds a new two-item list on every read. Each item pairs FullyEffective or Effective
        /// with its localized display text and tooltip, so a selector bound here can set
        /// StiffForDefl from the chosen item's Value.
        /// </summary>
        public IEnumerable<ListItemData> StiffnessesForDefl
        {
            get
            {
                return new List<ListItemData>()
            {
                new ListItemData() { Value = StiffnessesType.FullyEffective, DisplayValue = Pelvilor.Resources.Properties.Resources.VS_StiffFull, ToolTip = Pelvilor.Resources.Properties.Resources.VS_StiffFullTT},
                new ListItemData() { Value = StiffnessesType.Effective, DisplayValue = Pelvilor.Resources.Properties.Resources.VS_StiffEffective, ToolTip = Pelvilor.Resources.Properties.Resources.VS_StiffEffectiveTT}
            };
            }
        }

        public StiffnessesType StiffForDefl
        {
            get { return stiffForDefl; }
            set
            {
                stiffForDefl = value;
            }
        }

        /// <summary>
        /// C1, C2 and C3 are stored as given with no range check, so any double is kept, including
        /// zero or a negative value.
        /// </summary>
        public double C1
        {
            get { return c1; }
            set
            {
                c1 = value;
            }
        }
        public double C2
        {
            get { return c2; }
            set
            {
                c2 = value;
            }
        }

        public double C3
        {
            get { return c3; }
            set
            {
                c3 = value;
            }
        }

        public double AlphaZg
        {
            get { return alphaZg; }
            set
            {
                alphaZg = value;
            }
        }

        public CheckedCond CheckedConditions
        {
            get { return checkedConditions; }
            set
            {
                checkedConditions = value;
            }
        }
        
    }
    
}
