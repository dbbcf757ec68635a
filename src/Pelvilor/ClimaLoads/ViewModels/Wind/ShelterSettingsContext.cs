/*
 * Holds the shelter inputs for a wind view: two heights, a WindLoad and two Canvas objects, each
 * raising change notification when its value changes. The two heights share one rule: Height1 /
 * Height2 must lie between 0 and 1. Each height setter therefore also notifies the other height.
 * ValidateProperty checks the ratio for the height being validated and clears the partner's stale
 * error once the ratio is valid again.
 */
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources.Properties;
using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public class ShelterSettingsContext : ViewModelBase
    {
        private double height1;

        public double Height1
        {
            get { return height1; }
            set
            {
                // Returning early on an equal value skips both notifications, so assigning the
                // same height again does not refresh Height2.
                if (height1 == value)
                {
                    return;
                }

                bool changed = Set(ref height1, value, "Height1");
                // Height2's validity depends on Height1 through the ratio, so its binding is
                // notified too.
                RaisePropertyChanged(() => Height2);
            }
        }

        private double height2;

        public double Height2
        {
            get { return height2; }
            set
            {
                if (height2 == value)
                {
                    return;
                }

                Set(ref height2, value, "Height2");
                RaisePropertyChanged(() => Height1);
            }
        }

        private WindLoad data;

        public WindLoad Data
        {
            get { return data; }
            set
            {
                if (Equals(data, value))
                {
                    return;
                }
                data = value;
                RaisePropertyChanged(() => Data);
            }
        }

        private Canvas modelVar1;

        public Canvas ModelVar1
        {
            get { return modelVar1; }
            set
            {
                if (Equals(modelVar1, value))
                {
                    return;
                }
                modelVar1 = value;
                RaisePropertyChanged(() => ModelVar1);
            }
        }

        private Canvas modelVar2;

        public Canvas ModelVar2
        {
            get { return modelVar2; }
            set
            {
                if (Equals(modelVar2, value))
                {
                    return;
                }
                modelVar2 = value;
                RaisePropertyChanged(() => ModelVar2);
            }
        }

        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            double value;
            var errorList = string.Empty;
            bool presentErrorinList = false;
            Validator.GetEmpty()
                .AddAction(() => Height1, () =>
                {
                    // Example: Height1 3 and Height2 5 give 0.6, which is valid; Height1 6 gives
                    // 1.2 and the bigger-than message formatted with Height2. With Height2 at 0, a
                    // positive Height1 gives infinity and fails, while 0/0 gives NaN, which fails
                    // neither comparison.
                    value = Height1 / Height2;
                    if (value < 0 || value > 1)
                    {
                        errorList = string.Format(Resources.Properties.Resources.ErrMsgValueIsBiggerThan, Height2, string.Empty);
                        return;
                    }
                    // Errors.Clear removes every entry, not just Height2, and the Height2
                    // notification lets that field drop its stale message.
                    if (Errors.ContainsKey("Height2") && HasError)
                    {
                        Errors.Clear();
                        RaisePropertyChanged("Height2");
                    }

                })
                .AddAction(() => Height2, () =>
                {
                    value = Height1 / Height2;
                    if (value < 0 || value > 1)
                    {
                        errorList = string.Format(Resources.Properties.Resources.ErrMsgValueIsLessThan, Height1, string.Empty);
                        return;
                    }
                    // Mirrors the Height1 branch: once the ratio passes, a leftover Height1 error
                    // is cleared and Height1 is re-notified.
                    if (Errors.ContainsKey("Height1"))
                    {
                        if (HasError)
                        {
                            Errors.Clear();
                            RaisePropertyChanged("Height1");
                        }

                    }
                })
                .TriggerActionOnProperty(propertyName);
            // errorList stays empty when the ratio check passes, so null is returned.
            if (!string.IsNullOrEmpty(errorList))
            {
                return new PropertyError()
                {
                    PropertyName = propertyName,
                    Error = errorList,
                    PresentInList = presentErrorinList
                };
            }

            return null;
        }
    }
}
