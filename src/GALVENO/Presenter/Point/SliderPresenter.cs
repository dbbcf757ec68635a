/*
 * Presents a Slider through the inherited node presenter and ISliderDrawStrategyData. Dimensions,
 * scale, colour and base point are read live from the slider, while the local axes are fixed to
 * global X and global Z. The constructor stores the slider and then calls Initialize. Initialize
 * sets the inherited view setup's strategy type to ModelSupport and the slice count to 6, so that
 * view setup must already exist while the constructor runs.
 */
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.Presenter;

namespace GALVENO.Presenter.Point
{
    public class SliderPresenter : NodePresenterBase, CI.GraphicModel.Strategy.PointStrategy.ISliderDrawStrategyData
    {
        /// <summary>
        /// The slider is assigned before Initialize, so that members reading Slider are usable once
        /// construction ends.
        /// </summary>
        public SliderPresenter(Slider slider)
        {
            this.Slider = slider;
            Initialize();
        }

        #region Properties

        public double Radius { get{ return Slider.Radius; } }
        public double Height1 { get{ return Slider.Height1; } }
        public double Height2 { get{ return Slider.Height2; } }
        public double Height3 { get{ return Slider.Height3; } }
        /// <summary>
        /// The slice count is set to 6 in Initialize and can be changed afterwards.
        /// </summary>
        public int Slices { get; set; }
        public override double ScaleXYZ { get { return Slider.Scale; } }
        public override System.Windows.Media.Color Color { get{ return Slider.SliderColor; } }
        public override Vector3D LocalX { get{ return new Vector3D(1, 0, 0); } }
        /// <summary>
        /// The second local axis is global Z (0, 0, 1) for every slider, whatever the slider's own
        /// orientation.
        /// </summary>
        public override Vector3D LocalY { get{ return new Vector3D(0, 0, 1); } }

        public override IPoint3D BasePoint { get{ return Slider.BasePointOnLine; } }
        /// <summary>
        /// The setter casts with "as", so an item that is not a Slider leaves Slider null.
        /// </summary>
        public override CI.DataModel.IModelItem ActualDataElement
        {
            get { return this.Slider; }
            set { this.Slider = value as Slider; }
        }
        private Slider Slider { get; set; }

        #endregion

        #region Methods

        private void Initialize()
        {
            this.ViewSetup.TypeStrategy = PointStrategyTypes.ModelSupport;
            this.Slices = 6;
        }



        #endregion
    }
}
