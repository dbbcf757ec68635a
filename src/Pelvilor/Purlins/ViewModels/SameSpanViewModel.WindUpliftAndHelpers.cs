/*
 * View-model members for a same-span purlin module: three indexed wind uplift properties write
 * into ExtendedData entries, while ErrorAngle and IsEnabledRoofType report angle state to
 * bindings. Private helpers serve the surrounding class: they cancel a running operation, accept
 * new wind uplift values, forward progress reports to the Progress object, strip the S0 strut
 * flag, and supply string predicates for filtering and range checks. The uplift setters and
 * notifiers share the WindUplift and calculateWindLoad state with the rest of the class.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Instances;
using MyToolkit.Messaging;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        #region Public

        #region Props

        #region ExtendedData

        /// <summary>
        /// Writes go straight into the first ExtendedData entry; an equal value returns early, and
        /// any real change clears calculateWindLoad before notifying.
        /// </summary>
        public double WindUplift0
        {
            get => this.ExtendedData[0].WindUplift;
            set
            {
                if (ExtendedData[0].WindUplift == value)
                {
                    return;
                }

                this.ExtendedData[0].WindUplift = value;
                calculateWindLoad = false;
                // The notification names the indexed entry, so bindings to ExtendedData[0] refresh
                // along with this property.
                RaisePropertyChanged(nameof(ExtendedData) + "[0]");
            }
        }

        public double WindUplift1
        {
            get => this.ExtendedData[1].WindUplift;
            set
            {
                if (ExtendedData[1].WindUplift == value)
                {
                    return;
                }

                this.ExtendedData[1].WindUplift = value;
                calculateWindLoad = false;
                RaisePropertyChanged(nameof(ExtendedData) + "[1]");
            }
        }

        public double WindUplift2
        {
            get => this.ExtendedData[2].WindUplift;
            set
            {
                if (ExtendedData[2].WindUplift == value)
                {
                    return;
                }

                this.ExtendedData[2].WindUplift = value;
                calculateWindLoad = false;
                RaisePropertyChanged(nameof(ExtendedData) + "[2]");
            }
        }

        #endregion

        /// <summary>
        /// Compares ordinally, so a change in case alone still raises the notification.
        /// </summary>
        public string ErrorAngle
        {
            get => this.errorAngle;
            set
            {
                if (string.Equals(this.errorAngle, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.errorAngle = value;
                this.OnSourcePropertyChanged2(this, new PropertyChangedEventArgs(nameof (ErrorAngle)));
            }
        }

        /// <summary>
        /// The getter recomputes the flag on every read: it is true only when RoofAngle lies within
        /// the inclusive range from RoofAngleMin to RoofAngleMax. Both sides are scaled by the same
        /// factor, so the degree conversion leaves the result unchanged, and an angle exactly equal
        /// to either bound stays enabled. Because reads overwrite isEnabledFlag, the private
        /// setter's equality check compares against the last computed value.
        /// </summary>
        public bool IsEnabledRoofType
        {
            get
            {
                this.isEnabledFlag = true;
                if (this.RoofAngle * 180 / Math.PI > CalculationSettings.RoofAngleMax * 180 / Math.PI)
                {
                    this.isEnabledFlag = false;
                }

                if (this.RoofAngle * 180 / Math.PI < CalculationSettings.RoofAngleMin * 180 / Math.PI)
                {
                    this.isEnabledFlag = false;
                }

                return this.isEnabledFlag;
            }
            private set
            {
                if (this.isEnabledFlag == value)
                {
                    return;
                }

                this.isEnabledFlag = value;
                this.OnSourcePropertyChanged2(this, new PropertyChangedEventArgs(nameof (IsEnabledRoofType)));
            }
        }
        #endregion

        /// <summary>
        /// Groups three settings that describe a system input choice; only this assembly can set
        /// them.
        /// </summary>
        public class SystemInputType
        {
            public bool IsExtendedInput { get; internal set; }

            public TalvedexSystem System { get; internal set; }

            public bool KnifeEdgeJoints { get; internal set; }
        }

        #endregion

        /// <summary>
        /// The null-conditional call does nothing when no cancellation source exists; the parameter
        /// is ignored.
        /// </summary>
        private void CancelOperation(string parameter)
        {
            this.cancellationSource?.Cancel();
        }

        /// <summary>
        /// Values of 0.05 or less are not stored, but the notification is still raised, so bindings
        /// refresh either way.
        /// </summary>
        private void NotifyWindUpliftChanged(double value)
        {
            if (value > 0.05)
            {
                this.WindUplift = value;
            }

            this.RaisePropertiesChanged(new[] { StringTable.DecodeString(15585) });
        }

        private void NotifyWindUpliftReset(double value)
        {
            if (value > 0.05)
            {
                this.WindUplift = value;
            }

            this.RaisePropertiesChanged(new[] { StringTable.DecodeString(15585) });
        }

        /// <summary>
        /// Unlike the two other notifiers, this one runs ValidateBayLength before applying the
        /// value.
        /// </summary>
        private void NotifyWindUpliftRefresh(double value)
        {
            this.ValidateBayLength();
            if (value > 0.05)
            {
                this.WindUplift = value;
            }

            this.RaisePropertiesChanged(new[] { StringTable.DecodeString(15585) });
        }

        /// <summary>
        /// A UserState that is not a string sets the message to null, because of the as cast. A
        /// negative percentage leaves the bar's value and indeterminate state untouched.
        /// </summary>
        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                this.Progress.Message = e.UserState as string;
            }

            if (e.ProgressPercentage >= 0)
            {
                this.Progress.IsIndeterminate = false;
                this.Progress.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Returns a modified copy and leaves the Struts property as it is; for example, S0
        /// combined with another flag yields only the other flag.
        /// </summary>
        private Struts ClearStrutsFlag()
        {
            Struts struts = this.Struts;
            if (struts.HasFlag(Struts.S0))
            {
                struts &= ~Struts.S0;
            }

            return struts;
        }

        /// <summary>
        /// StartsWith without a comparison argument compares using the current culture.
        /// </summary>
        private bool IsPrefixMatch(object item)
        {
            return (item as string).StartsWith(this.FilterText);
        }

        /// <summary>
        /// True when value sorts at or before UpperBound under culture-sensitive comparison; a null
        /// value sorts before any string and so returns true.
        /// </summary>
        private bool IsBeforeOrEqual(string value)
        {
            return string.Compare(value, this.UpperBound) <= 0;
        }
    }
}
