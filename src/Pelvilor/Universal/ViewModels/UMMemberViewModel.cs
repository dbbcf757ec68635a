/*
 * Binds one member's settings for editing, with segment-specific struts data. The constructor
 * copies values from the MemberData into backing fields. Each setter then stores the new value,
 * raises PropertyChanged, writes it back to the member and calls Vm.DeleteResultsRedrawScene. The
 * segment id picks which Struts entry the struts count reads and writes, and a zero id hides that
 * control. The Load and other actions are handed to the owning TrimmerViewModel with the member's
 * Id minus one.
 */
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Pelvilor.Universal.ViewModels
{
    class UMMemberViewModel : INotifyPropertyChanged
    {
        public UMMemberViewModel(TrimmerViewModel vm, MemberData currentMember, int segId)
        {
            Vm = vm;
            
            CurrentMember = currentMember;
            
            _Name = CurrentMember.Name;

            SegmentId = segId;

            _DoubleProfile = currentMember.DoubleProfile;

            _DeflectionLimit = currentMember.DeflectionLimit;

            _Restrained = CurrentMember.PurlinStability == StabilityRestriction.Restrained;

            // A segment id of zero has no struts entry, so _StrutsCount stays 0; ids from 1 up map
            // to index segId - 1, e.g. segment 2 reads Struts[1].
            if (segId > 0)
            {
                _StrutsCount = currentMember.Struts[segId - 1].StrutsCount;
            }

            ActionCommand = new Prism.Commands.DelegateCommand<string>(OnAction, CanAction);
        }

        /// <summary>
        /// "Load" runs edit mode 1 and any other parameter, null included, runs mode 2, both with
        /// CurrentMember.Id - 1 as the second argument.
        /// </summary>
        private void OnAction(string commandParameter)
        {
            if (commandParameter == "Load")
                Vm.OnRunMemberEdit(1, CurrentMember.Id - 1);
            else
                Vm.OnRunMemberEdit(2, CurrentMember.Id - 1);
        }


        private bool CanAction(string commandParameter)
        {
            return true;
        }

        public ICommand ActionCommand
        {
            get { return _ActionCommand; }

            private set
            {
                if (Equals(_ActionCommand, value)) return;
                _ActionCommand = value;
                OnPropertyChanged("ActionCommand");
            }
        }

        public TrimmerViewModel Vm { get; }

        public MemberData CurrentMember
        {
            get { return _CurrentMember; }

            // Only Name and CurrentMember are announced, because the Name getter reads straight
            // from the member; the other backing fields keep the values copied in the constructor.
            internal set
            {
                if (Equals(_CurrentMember, value)) return;
                _CurrentMember = value;

                OnPropertyChanged("Name");
                OnPropertyChanged("CurrentMember");
            }
        }

        public bool Restrained
        {
            get { return _Restrained; }

            set
            {
                if (_Restrained == value) return;
                _Restrained = value;
                OnPropertyChanged("Restrained");

                // Restraint and distortion are kept opposite: restrained clears Distorsion and
                // non-restrained sets it.
                if (_Restrained)
                {
                        CurrentMember.PurlinStability = StabilityRestriction.Restrained;
                        CurrentMember.Distorsion = false;

                }
                else
                {
                    CurrentMember.PurlinStability = StabilityRestriction.NonRestrained;
                    CurrentMember.Distorsion = true;
                }

                Vm.DeleteResultsRedrawScene();
                // The tooltip text depends on _Restrained, so it is announced after the field
                // changes.
                OnPropertyChanged(nameof(RestrainedToolTip));
            }
        }

        public string RestrainedToolTip
        {
            get
            {
                if (_Restrained)
                {
                    return Resources.Properties.Resources.UM_RestrainedTT;
                }

                return Resources.Properties.Resources.UM_NonRestrainedTT;
            }
        }

        public bool DoubleProfile
        {
            get { return _DoubleProfile; }

            set
            {
                if (_DoubleProfile == value) return;
                _DoubleProfile = value;
                OnPropertyChanged("DoubleProfile");

                CurrentMember.DoubleProfile = value;

                Vm.DeleteResultsRedrawScene();
                OnPropertyChanged(nameof(DoubleProfileToolTip));
            }
        }

        public string DoubleProfileToolTip
        {
            get
            {
                if (_DoubleProfile)
                {
                    return Resources.Properties.Resources.UM_DoubleProfileTT;
                }

                return Resources.Properties.Resources.UM_SimpleProfileTT;
            }
        }

        public double DeflectionLimit
        {
            get { return _DeflectionLimit; }

            set
            {
                // Exact equality means even a tiny difference counts as a change and clears
                // results.
                if (_DeflectionLimit == value) return;
                _DeflectionLimit = value;
                OnPropertyChanged("DeflectionLimit");

                CurrentMember.DeflectionLimit = value;

                Vm.DeleteResultsRedrawScene();
            }
        }

        public string Name
        {
            // The getter returns the member's name, not _Name, so bindings see whatever was last
            // stored on CurrentMember.
            get { return CurrentMember.Name; }

            set
            {
                // The comparison is against _Name, which tracks the last accepted value rather
                // than the member's current name.
                if (string.Equals(_Name, value, StringComparison.Ordinal)) return;

                // Names are capped at three characters: "ABCDE" is stored as "ABC", while "AB" is
                // stored unchanged.
                if (value.Length < 4)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                    CurrentMember.Name = value;
                    Vm.DeleteResultsRedrawScene();
                }
                else
                {
                    _Name = value;
                    // The first notification, raised before truncation, makes the bound control
                    // re-read the name; the second announces the shortened value that is then
                    // stored on the member.
                    OnPropertyChanged("Name");
                    _Name = _Name.Remove(3);
                    OnPropertyChanged("Name");
                    CurrentMember.Name = _Name;
                    Vm.DeleteResultsRedrawScene();
                }
            }
        }

        public DialogWindow ParentView
        {
            get { return _ParentView; }

            internal set
            {
                if (Equals(_ParentView, value)) return;
                _ParentView = value;
                OnPropertyChanged("ParentView");
            }
        }

        public int SegmentId
        {
            get
            {
                return _SegmentId;
            }

            internal set
            {
                if (_SegmentId == value) return;
                _SegmentId = value;
                // Visibility is derived from SegmentId, so it is announced along with the id.
                OnPropertyChanged(nameof(VisibilityStrutsCount));
                OnPropertyChanged("SegmentId");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public Visibility VisibilityStrutsCount
        {
            get
            {
                // Segment zero has no struts entry, so the struts count control is collapsed for
                // it.
                if (SegmentId != 0)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public int StrutsCount
        {
            get
            {
                return _StrutsCount;
            }

            set
            {
                // Setting the count needs SegmentId of 1 or more, since it writes Struts[SegmentId
                // - 1].
                if (_StrutsCount == value) return;

                // Counts from 4 up are clamped to 3, e.g. 7 becomes 3; values below 4, negatives
                // included, pass through unchanged.
                if (value < 4)
                {
                    _StrutsCount = value;
                    OnPropertyChanged("StrutsCount");
                    CurrentMember.Struts[SegmentId - 1].StrutsCount = value;
                    Vm.DeleteResultsRedrawScene();
                }
                else
                {
                    // Even when clamped, the change is announced so the bound control shows 3
                    // rather than the typed value.
                    _StrutsCount = 3;
                    OnPropertyChanged("StrutsCount");
                    CurrentMember.Struts[SegmentId - 1].StrutsCount = 3;
                    Vm.DeleteResultsRedrawScene();
                }
            }
        }

        private string _Name = string.Empty;
        private bool _Restrained;
        private bool _DoubleProfile;
        private double _DeflectionLimit;
        private ICommand _ActionCommand;
        private MemberData _CurrentMember;
        private DialogWindow _ParentView;
        private int _SegmentId;
        private int _StrutsCount;
    }
}
