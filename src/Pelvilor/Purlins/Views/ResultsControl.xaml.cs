/*
 * Shows per-span results and keeps them aligned with a separate main table. When the results grid
 * gets a new data context, column widths are copied from the grid passed to SetSourceGrid, and two
 * rows are collapsed depending on the view model's flange-bending checks. SetSourceGrid has to be
 * called before the data context changes for the width copy to happen.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using Pelvilor.Purlins.ViewModels;

namespace Pelvilor.Purlins.Views
{
   public partial class ResultsControl
   {
      private Grid MainTable;
      public ResultsControl()
      {
         InitializeComponent();
         this.resultsGrid.DataContextChanged += new DependencyPropertyChangedEventHandler(this.ResultsControl_DataContextChanged);
      }

      internal void SetSourceGrid(Grid sourceGrid)
      {
         MainTable = sourceGrid;
      }

      private void ResultsControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         if (e.NewValue is IList<VariableSpanDataViewModel.SpanResultsViewModel>)
         {
            if (MainTable != null)
            {
               ColumnDefinitionCollection dst = this.resultsGrid.ColumnDefinitions;
               ColumnDefinitionCollection src = this.MainTable.ColumnDefinitions;
               for (int i = 0; i < src.Count; i++)
               {
                  var srcCd = src[i];
                  // Only columns with a shared size group are copied, matched by index, so
                  // resultsGrid needs at least as many columns as the source.
                  if (!string.IsNullOrEmpty(srcCd.SharedSizeGroup))
                  {
                     dst[i].Width = srcCd.Width;
                  }
               }
            }
         }

         VariableSpanDataViewModel model = this.DataContext as VariableSpanDataViewModel;
         if (model != null)
         {
            bool hidden = model.FlangeBendingPlus() || model.FlangeBendingMinus();
            this.SummaryRow.Height = this.DetailRow.Height = hidden ? new GridLength(0) : GridLength.Auto;
         }
      }
   }
}
