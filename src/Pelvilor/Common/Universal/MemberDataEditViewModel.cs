/*
 * Holds an editable copy of one MemberData record's values for a WPF edit form. The constructor
 * copies the record's fields into change-notifying properties, and bindings then read and write
 * those properties. DeflectionLimit drives the derived text form, PurlinStability drives
 * Distorsion, and the two option lists feed selectors whose chosen values land in PurlinStability
 * and TypeSimpleOrDouble. Nothing in this class writes the edited values back to Item.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using MyToolkit.Model;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources;
using Pelvilor.Common.Universal;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Universal
{
    public class MemberDataEditViewModel : ObservableObject
    {
        #region Fields
        private string _Name = string.Empty;
        private StabilityRestriction typeRestriction;
        private IList<ListItemData> typeRestrictionList;
        /// <summary>
        /// 0 means single and 1 means doubled profile, matching the Value entries built in
        /// InitMemberRoleList; the default 0 stays when the record is not doubled.
        /// </summary>
        private int typeSimpleOrDouble;
        private string deflectionLimitTxt;
        private IList<ListItemData> typeSimpleOrDoubleList;
        private double _deflectionLimit;
        private double _normalForce;
        private bool _distorsion;
        #endregion

        #region Ctor
        /// <summary>
        /// Order matters: PurlinStability is set before Distorsion because its setter overwrites
        /// Distorsion, and assigning Distorsion last keeps the record's own value. For example, a
        /// NonRestrained record stored with Distorsion false first gets true from the restriction,
        /// then false again.
        /// </summary>
        public MemberDataEditViewModel(int index, MemberData item)
        {
            Index = index;
            Item = item;
            if (item.DoubleProfile)
            {
                TypeSimpleOrDouble = 1;
            }
            Name = item.Name;
            DeflectionLimit = item.DeflectionLimit;
            PurlinStability = item.PurlinStability;
            NormalForce = item.NormalForce; 
            Distorsion = item.Distorsion;
        }

        public double DeflectionLimit
        {
            get { return _deflectionLimit; }
            set
            {
                if (_deflectionLimit == value)
                {
                    return;
                }
                _deflectionLimit = value;
                // The text form is computed from this value, so its binding is notified as well;
                // for example, 300 is shown as "1/300".
                RaisePropertyChanged(nameof(DeflectionLimitTxt));
                RaisePropertyChanged(nameof(DeflectionLimit));
            }
        }

        public string DeflectionLimitTxt
        {
            // Built on each read with the current culture's number formatting, so a fractional
            // limit such as 2.5 may appear with a comma in some cultures.
            get { return "1/" + DeflectionLimit.ToString(); }
            set
            {
                if (string.Equals(deflectionLimitTxt, value, StringComparison.Ordinal))
                {
                    return;
                }
                deflectionLimitTxt = value;
                RaisePropertyChanged(nameof(DeflectionLimitTxt));
            }
        }
        #endregion

        
        public int Index { get; }

        public MemberData Item { get; }


        public string Name
        {
            get { return _Name; }
            set
            {
                if (string.Equals(_Name, value, StringComparison.Ordinal))
                {
                    return;
                }
                // Names are limited to three characters. A value of four or more is stored and
                // announced, then cut with Remove(3) and announced again, so "ABCD" ends as "ABC".
                // Shorter values are kept whole.
                if (value.Length < 4)
                {
                    _Name = value;
                    RaisePropertyChanged(nameof(Name));
                }
                else
                {
                    _Name = value;
                    RaisePropertyChanged(nameof(Name));
                    _Name = _Name.Remove(3); 
                    RaisePropertyChanged(nameof(Name));
                }

            }
        }


        public double NormalForce
        {
            get { return _normalForce; }
            set
            {
                // The comparison is exact, so any change, however small, is stored and announced.
                if (_normalForce != value)
                {
                    _normalForce = value;
                    RaisePropertyChanged(nameof(NormalForce));
                }
            }
        }


        public bool Distorsion
        {
            get { return _distorsion; }
            set
            {
                if (_distorsion == value)
                {
                    return;
                }
                _distorsion = value;
                RaisePropertyChanged(nameof(Distorsion));
            }
        }


        public StabilityRestriction PurlinStability
        {
            get { return typeRestriction; }
            set
            {
                if (this.typeRestriction != value)
                {
                    this.typeRestriction = value;
                    this.RaisePropertyChanged("PurlinStability");

                    // NonRestrained turns Distorsion on and Restrained turns it off, overwriting
                    // whatever Distorsion held before.
                    if (typeRestriction == StabilityRestriction.NonRestrained)
                        Distorsion = true;
                    else
                        Distorsion = false;

                    this.RaisePropertyChanged("Distorsion");
                }
            }
        }

        public IEnumerable<ListItemData> TypeRestrictionList
        {
            get
            {
                // Built on first read and cached, so every later read returns the same list
                // instance.
                if (typeRestrictionList == null)
                {
                    this.InitRestrictionList();
                }
                return this.typeRestrictionList;
            }
        }

        public int TypeSimpleOrDouble
        {
            get { return this.typeSimpleOrDouble; }
            set
            {
                if (this.typeSimpleOrDouble != value)
                {
                    this.typeSimpleOrDouble = value;
                    this.RaisePropertyChanged("TypeSimpleOrDouble");
                }
            }
        }

        public IEnumerable<ListItemData> TypeSimpleOrDoubleList
        {
            get
            {
                // Built lazily on first read and cached, the same way as TypeRestrictionList.
                if (typeSimpleOrDoubleList == null)
                {
                    this.InitMemberRoleList();
                }
                return this.typeSimpleOrDoubleList;
            }
        }


        #region Other methods and code

        /// <summary>
        /// Values 0 and 1 are the numbers TypeSimpleOrDouble stores. The display texts come from
        /// localized resources, read when the list is built.
        /// </summary>
        private void InitMemberRoleList()
        {
            this.typeSimpleOrDoubleList = new List<ListItemData>();
            this.typeSimpleOrDoubleList.Add(new ListItemData() { DisplayValue = Resources.Properties.Resources.Simple, Value = 0 });
            this.typeSimpleOrDoubleList.Add(new ListItemData() { DisplayValue = Resources.Properties.Resources.Doubled, Value = 1 });
        }

        /// <summary>
        /// Each entry's Value is the StabilityRestriction that a selector writes into
        /// PurlinStability.
        /// </summary>
        private void InitRestrictionList()
        {
            this.typeRestrictionList = new List<ListItemData>();
            this.typeRestrictionList.Add(new ListItemData() { DisplayValue = Resources.Properties.Resources.Restrained, Value = StabilityRestriction.Restrained });
            this.typeRestrictionList.Add(new ListItemData() { DisplayValue = Resources.Properties.Resources.NonRestrained, Value = StabilityRestriction.NonRestrained });
        }
        #endregion
    }
}
