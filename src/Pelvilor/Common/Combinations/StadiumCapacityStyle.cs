/*
 * Chooses the row style for a load case from its effective Psi. When Psi matches NaN by the CI
 * IsEqual check, the row gets the big style, and otherwise the small one. Items that are not load
 * cases get no style.
 */
using System.Windows;
using System.Windows.Controls;
using CI;

namespace Pelvilor.Common.Combinations
{
    public class StadiumCapacityStyle :StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is LoadCaseVM)
            {
                // Psi reflects the UsePsi0SkSLS switch, so toggling it can change which style a
                // row should use.
                if ((item as LoadCaseVM).Psi.IsEqual(float.NaN, 1e-10f))
                {
                    return BigStadiumStyle;
                }
                else
                {
                    return SmallStadiumStyle;
                }
            }

            return null;
        }

        public Style BigStadiumStyle { get; set; }
        public Style SmallStadiumStyle { get; set; }
    }

}
