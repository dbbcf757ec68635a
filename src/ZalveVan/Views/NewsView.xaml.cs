/*
 * When the items control initializes, the Content storyboard from resources is aimed at it and
 * started, so the list animates as it appears.
 */
using Pelvilor.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ZalveVan.Views
{
    public partial class NewsView : UserControl
    {
        public NewsView()
        {
            InitializeComponent();
        }

        private void ItemsControl_Initialized(object sender, EventArgs e)
        {
            var storyboard = (Storyboard)this.FindResource("Content");
            Storyboard.SetTarget(storyboard, sender as ItemsControl);
            storyboard.Begin();
        }
    }
}
