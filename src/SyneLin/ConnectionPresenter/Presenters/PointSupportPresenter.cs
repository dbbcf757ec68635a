using CI.Geometry3D;
using CI.PresentationStrategy;
using GALVENO.Presenter;
using System;
using GALVENO.Presenter.Point;
using CI.StructModel.Structure;

namespace SyneLin.ConnectionPresenter.Presenters
{
    /// <summary>
    /// Presenter for beamsupport
    /// </summary>
    public class PointSupportPresenter : GALVENO.Presenter.Point.PointSupportPresenter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointSupportPresenter"/> class. Initialization by model
        /// </summary>
        /// <param name="pointSupport">ISupportGeneral</param>
        /// <param name="connectionPresentSetup">IConnectionPresenterSetup</param>
        public PointSupportPresenter(ISupportGeneral pointSupport, IConnectionPresenterSetup connectionPresentSetup) 
            : base(pointSupport)
        {
            // Scale rises toward 0.5 as the main element grows and never falls below 0.1. For
            // example, a size of 10 gives (1 - 0.1) * 0.5 = 0.45, and a size of 1.5 gives a value
            // that is clamped to 0.1.
            ViewSetup.ScaleXYZ = Math.Max((1 - 1.0 / connectionPresentSetup.SizeOfMainElement)*0.5, 0.1);
        }
    }
}
