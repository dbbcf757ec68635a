/*
 * User control that shows a library item's 2D scene and help image beside a property grid column.
 * Scene work goes through myActualSceneCtrl, which starts as the control's own myScene2DCtrl and
 * can be swapped for an external scene control. The Picture callback draws into whichever control
 * is current, and the size and load handlers keep PictureSize and zoom in step with it. The help
 * image and inner scene are shown or collapsed from PictureHelp, ExternalSceneCtrl and the data
 * context's WsLibItemVM flags.
 */
namespace SyneLin.WsLib
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
    using CI.SceneDrw2D;
    using PrideZa.Common;
    using SyneLin.Common;
	
	/// <summary>
    /// Element of Lib item dialog (Shapes List, Scene, Parameters, Description, etc.)
    /// </summary>
	public partial class WsLibItemControl : UserControl
    {
        /// <summary>
        /// Scene control that receives Picture and zoom calls. It is never null after the
        /// constructor, since ExternalSceneCtrl falls back to myScene2DCtrl when given null.
        /// </summary>
        CI.ControlLibraryWpf.SceneControl2D myActualSceneCtrl;

        public static readonly DependencyProperty ImageAndSceneMinHeightProperty =
            DependencyProperty.Register("ImageAndSceneMinHeight", typeof(double), typeof(WsLibItemControl),
                                        new PropertyMetadata((double)200, OnImageAndSceneMinHeightChanged));

        public double ImageAndSceneMinHeight
        {
            get { return (double)this.GetValue(ImageAndSceneMinHeightProperty); }
            set
            {
                this.SetValue(ImageAndSceneMinHeightProperty, value);
            }
        }

        /// <summary>
        /// Runs only when the value changes, so this callback does not copy the 200 default. It
        /// sets the inner scene control's height even when an external one is in use.
        /// </summary>
        private static void OnImageAndSceneMinHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as WsLibItemControl;
            self.myHelpImage.MinHeight = self.ImageAndSceneMinHeight;
            self.myScene2DCtrl.MinHeight = self.ImageAndSceneMinHeight;
        }

        public static readonly DependencyProperty pictureProperty =
            DependencyProperty.Register("Picture", typeof(Scene2D), typeof(WsLibItemControl),
                                        new PropertyMetadata(null, OnPictureChanged));

        private static void OnPictureChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as WsLibItemControl;
            var newPicture = e.NewValue as Scene2D;

            // Updates the current scene control, external or inner, then fits the view with
            // ZoomAll.
            self.myActualSceneCtrl.UpdateScene(newPicture, true);
            self.myActualSceneCtrl.PresenterScene.ZoomAll(3);
        }

        public Scene2D Picture
        {
            get { return (Scene2D)this.GetValue(pictureProperty); }
            set
            {
                this.SetValue(pictureProperty, value);
            }
        }

        public static readonly DependencyProperty pictureSizeProperty =
            DependencyProperty.Register("PictureSize", typeof(Size), typeof(WsLibItemControl),
                                        new PropertyMetadata(new Size(), OnPictureSizeChanged));

        private static void OnPictureSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// A zero width or height falls back to the current scene control's rendered size, e.g. a
        /// stored (0, 150) with a control 320 pixels wide reads as (320, 150).
        /// </summary>
        public Size PictureSize
        {
            get
            {
                var sz = (Size)this.GetValue(pictureSizeProperty);
                if (sz.Width == 0)
                {
                    sz.Width = this.myActualSceneCtrl.ActualWidth;
                }
                if (sz.Height == 0)
                {
                    sz.Height = this.myActualSceneCtrl.ActualHeight;
                }
                return sz;
            }
            set
            {
                this.SetValue(pictureSizeProperty, value);
            }
        }
               

        public CI.ControlLibraryWpf.SceneControl2D ActualSceneCtrl
        {
            get { return myActualSceneCtrl;}
        }

        public double WidthPropGrid
		{
			// The getter returns the first column's rendered width, while the setter fixes it as
			// an absolute pixel width. Reading right after setting can therefore return the old
			// layout value until the next layout pass.
			get { return this.mainLayout.ColumnDefinitions[0].ActualWidth; }
			set { this.mainLayout.ColumnDefinitions[0].Width = new GridLength(value); }
		}

        public static readonly DependencyProperty pictureHelpProperty =
            DependencyProperty.Register("PictureHelp", typeof(System.Windows.Media.ImageSource), typeof(WsLibItemControl),
                                        new PropertyMetadata(null, OnPictureHelpChanged));

        private static void OnPictureHelpChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as WsLibItemControl;
            var newPictureHelp = e.NewValue as System.Windows.Media.ImageSource;
            // A null image also collapses the help image so it takes no layout space.
            if (newPictureHelp != null)
            {
                self.myHelpImage.Source = newPictureHelp;
                self.myHelpImage.Visibility = Visibility.Visible;
            }
            else
            {
                self.myHelpImage.Source = null;
                self.myHelpImage.Visibility = Visibility.Collapsed;
            }
        }

        public System.Windows.Media.ImageSource PictureHelp
        {
            get { return (System.Windows.Media.ImageSource)this.GetValue(pictureHelpProperty); }
            set
            {
                this.SetValue(pictureHelpProperty, value);
			}
        }

        /// <summary>
        /// The getter returns the current control whenever the inner one is collapsed. That is the
        /// inner control itself if it was hidden through SceneControlVisibility or the view model
        /// rather than replaced.
        /// </summary>
        public CI.ControlLibraryWpf.SceneControl2D ExternalSceneCtrl
        {
            get
            {
                if (this.myScene2DCtrl.Visibility == Visibility.Collapsed)
                {
                    return myActualSceneCtrl;
                }
                return null;
            }
            set
            {
                if (value != null)
                {
                    myActualSceneCtrl = value;
                    this.myScene2DCtrl.Visibility = Visibility.Collapsed;
                }
                else
                {
                    myActualSceneCtrl = this.myScene2DCtrl;
                    this.myScene2DCtrl.Visibility = Visibility.Visible;
                }
                // A zero size makes the PictureSize getter report the newly chosen control's
                // actual size.
                this.PictureSize = new Size(0, 0);
			}
        }

        public System.Windows.Visibility SceneControlVisibility 
        { 
            get { return this.myScene2DCtrl.Visibility; }
            set { this.myScene2DCtrl.Visibility = value; }
        }

		public WsLibItemControl()
		{
			this.InitializeComponent();
            // Set after InitializeComponent because myScene2DCtrl exists only once the XAML has
            // loaded.
            myActualSceneCtrl = this.myScene2DCtrl;
        }

        private void ContentControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.PictureSize = e.NewSize;
		}

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.PictureSize = new Size(myActualSceneCtrl.ActualWidth, myActualSceneCtrl.ActualHeight);
            myActualSceneCtrl.PresenterScene.ZoomAll(3);
        }

        private void myScene2DCtrl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            myActualSceneCtrl.PresenterScene.ZoomAll(1);
        }

        /// <summary>
        /// Only a WsLibItemVM changes visibility; any other or null data context leaves both
        /// elements as they are.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vm = e.NewValue as WsLibItemVM;
            if (vm != null)
            {
                myScene2DCtrl.Visibility = vm.IsDrawing ? Visibility.Visible : Visibility.Collapsed;
                myHelpImage.Visibility = vm.IsHelpPicture ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
