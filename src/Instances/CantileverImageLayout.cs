/*
 * Places a UI element in its Grid columns according to a view model's reinforcement flag, and
 * repeats this whenever the model reports a change to CalcModel. ApplyColumnLayout stores the
 * element, moves the PropertyChanged subscription from the old data context to the new one, and
 * runs the handler once so the first layout matches.
 */
using Pelvilor.Purlins.ViewModels;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Instances
{
    internal class CantileverImageLayout
    {
        /// <summary>
        /// Shared with the handler, so it must be set before the handler first runs.
        /// </summary>
        private UIElement element;

        public void ApplyColumnLayout(DependencyPropertyChangedEventArgs e, UIElement element)
        {
            this.element = element;

            CantileverImageViewModel oldModel = e.OldValue as CantileverImageViewModel;
            if (oldModel != null)
            {
                // Detaching stops the previous model from moving the element after the context
                // changes.
                oldModel.PropertyChanged -= Model_PropertyChanged;
            }

            CantileverImageViewModel newModel = e.NewValue as CantileverImageViewModel;
            if (newModel != null)
            {
                newModel.PropertyChanged += Model_PropertyChanged;
                // Without this call the layout would stay stale until CalcModel next changed.
                Model_PropertyChanged(newModel, new PropertyChangedEventArgs(nameof(CantileverImageViewModel.CalcModel)));
            }
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CantileverImageViewModel senderAsModel = sender as CantileverImageViewModel;
            if (senderAsModel != null)
            {
                if (element != null)
                {
                    if (e?.PropertyName == nameof(CantileverImageViewModel.CalcModel))
                    {
                        // A null CalcModel counts as false, so the element spans columns 0 and 1;
                        // when true it occupies only column 1.
                        if (senderAsModel.CalcModel?.IsReinforcement == true)
                        {
                            Grid.SetColumn(element, 1);
                            Grid.SetColumnSpan(element, 1);
                        }
                        else
                        {
                            Grid.SetColumn(element, 0);
                            Grid.SetColumnSpan(element, 2);
                        }
                    }
                }
            }
        }
    }
}
