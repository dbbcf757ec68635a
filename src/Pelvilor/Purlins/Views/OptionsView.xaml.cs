/*
 * Builds the purlin options panel. After the XAML content loads, the constructor checks the
 * command line for the "solid_fitters" flag. Without it, four controls declared in XAML are
 * collapsed. With it, two of those controls are enabled and extra labelled rows are appended to
 * MainGrid. Each added editor binds through a relative path starting at OptionsTable, so its value
 * comes from whatever DataContext the view receives.
 */
using System.CodeDom.Compiler;
using System.Windows.Controls;

using Pelvilor.Common;

using RowDefinition = Pelvilor.Common.RowDefinition;

namespace Pelvilor.Purlins.Views
{
   public partial class OptionsView
   {
      public OptionsView()
      {
         InitializeComponent();
         // Must follow InitializeComponent, since the named controls and MainGrid it touches exist
         // only after the XAML is loaded.
         RemoveForNormalUser();
      }

      private void RemoveForNormalUser()
      {
         if (!CommandLineArgs.Contains("solid_fitters"))
         {
            // Collapsed rather than Hidden, so these controls take no layout space when the flag
            // is absent.
            EnableCheckBox.Visibility = System.Windows.Visibility.Collapsed;
            NoteText.Visibility = System.Windows.Visibility.Collapsed;
            ModeComboBox.Visibility = System.Windows.Visibility.Collapsed;
            DetailText.Visibility = System.Windows.Visibility.Collapsed;
         }
         else
         {
            EnableCheckBox.IsEnabled = true;
            ModeComboBox.IsEnabled = true;
            GridEx grid = MainGrid;
            CheckBox yLineCheck = new CheckBox();
            yLineCheck.SetBinding(CheckBox.IsCheckedProperty, new System.Windows.Data.Binding("OptionsTable.YLineByBottomFlange"));
            grid.RowDefinitions.Add(new RowDefinition {Children = { new TextBlock { Text = MsgPF.OPTIONS_Y_LINE_BY_BOTTOM_FLANGE }, yLineCheck } });
            CheckBox betaYCheck = new CheckBox();
            betaYCheck.SetBinding(CheckBox.IsCheckedProperty, new System.Windows.Data.Binding("OptionsTable.BetaYRelative"));
            grid.RowDefinitions.Add(new RowDefinition { Children = { new TextBlock { Text = MsgPF.OPTIONS_BETA_Y_RELATIVE, ToolTip=MsgPF.OPTIONS_BETA_Y_RELATIVE_TT },
                                                                     betaYCheck
            } });
            // Read-only, so this section description is shown but cannot be edited here, unlike
            // the plus box below.
            TextBox minusBox = new TextBox { IsReadOnly = true };
            minusBox.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("OptionsTable.SectionDescForMinusL1"));
            grid.RowDefinitions.Add(new RowDefinition { Children = { new TextBlock { Text = MsgPF.OPTIONS_SECTION_DESC_FOR_MINUS_L1 }, minusBox } });
            // Three rows of five boxes cover LoadFractionsMinus indices 0 to 14 in row-major
            // order; for example, i = 2 and j = 3 bind index 13.
            for (int i = 0; i < 3; i++)
            {
               TextBlock key = new TextBlock { Text = MsgPF.OPTIONS_SPAN_LIMIT_LOAD_ARR, ToolTip = MsgPF.OPTIONS_SPAN_LIMIT_LOAD_ARR_TT };
               Grid value = new Grid();
               for (int j = 0; j < 5; j++)
               {
                  // One column is added per box before Grid.SetColumn, so column index j exists
                  // when the box is placed.
                  value.ColumnDefinitions.Add(new ColumnDefinition());
                  TextBox box = new TextBox();
                  Grid.SetColumn(box, j);
                  box.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding(string.Format("OptionsTable.LoadFractionsMinus[{0}]", i * 5 + j)));
                  int r = value.Children.Add(box);
               }
               grid.RowDefinitions.Add(new RowDefinition { Children = { key, value } });
            }

            TextBox plusBox = new TextBox();
            plusBox.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("OptionsTable.SectionDescForPlusM1"));
            grid.RowDefinitions.Add(new RowDefinition { Children = { new TextBlock { Text = MsgPF.OPTIONS_SECTION_DESC_FOR_PLUS_M1 }, plusBox } });

            CheckBox momentsCheck = new CheckBox();
            momentsCheck.SetBinding(CheckBox.IsCheckedProperty, new System.Windows.Data.Binding("OptionsTable.MomentsEndSupWithTwoSpans"));
            grid.RowDefinitions.Add(new RowDefinition { Children = { new TextBlock { Text = MsgPF.OPTIONS_MOMENTS_END_SUP_WITH_TWO_SPANS, ToolTip = MsgPF.OPTIONS_MOMENTS_END_SUP_WITH_TWO_SPANS_TT },
                                                                     momentsCheck
            } });
         }
      }
   }
}
