/*
 * Holds one navigator entry's header, page, id and combination group or structure, and maps a
 * boolean flag to a WPF Visibility.
 */
using Pelvilor.DataModel;
using System;
using System.Windows;

namespace Pelvilor.Common.Combinations
{
    public class NavigatorItemViewModel
    {
        public CombinationGroup CombinationGroup { get; set; }
        public CombinationStructure CombinationStructure { get; set; }
        public Object Header { get; set; }
        public int Id { get; set; }
        public bool IsEnabled { get; set; } = true;
        /// <summary>
        /// Computed from Visible on each read: true gives Visible, false gives Collapsed, so a
        /// hidden item takes no layout space.
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
                if (Visible)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }
        public Object Page { get; set; }
        /// <summary>
        /// Defaults to true, so new items show unless cleared.
        /// </summary>
        public bool Visible { get; set; } = true;
    }
}
