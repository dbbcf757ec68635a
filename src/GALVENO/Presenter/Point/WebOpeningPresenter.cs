/*
 * Adapts one web opening to the web opening point draw strategy. PrepareDrawEntity fetches the
 * strategy for PointStrategyTypes.WebOpening and hands it this presenter, which answers each
 * property by reading the opening. The symbol is anchored at the opening's point on its member
 * polyline and oriented by the segment at that position. It is shifted only along Z, by the
 * opening's eccentricity. Scale comes from an optional draw setup, the colour is fixed and no
 * label is supplied.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.GraphicModel.Strategy.SegmentStrategy;
using CI.PresentationStrategy;
using CI.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using GALVENO.Presenter;

namespace GALVENO.Presenter.Point
{
    /// <summary>
    /// Supplies a beam web opening's shape, size and position along its member line to the web
    /// opening draw strategy.
    /// </summary>
    public class WebOpeningPresenter : IPresenter, CI.GraphicModel.Strategy.PointStrategy.IWebOpeningDrawStrategyData
    {
        /// <summary>
        /// With no draw setup, ScaleXYZ is 1.
        /// </summary>
        public WebOpeningPresenter(IWebOpening opening)
        {
            // drawSetup stays null here.
            this.BaseOpening = opening;
        }

        public WebOpeningPresenter(IWebOpening opening, IDrawSetup drawSetup)
        {
            this.BaseOpening = opening;
           
            this.drawSetup = drawSetup;

        }
        #region Properties
        /// <summary>
        /// This is replaced whenever DataElement is set, so every property reflects the current
        /// opening.
        /// </summary>
        private IWebOpening BaseOpening { get; set; }
        #endregion

        #region IPointSupportDrawStrategyData Members
        private IDrawSetup drawSetup;
        public System.Windows.Media.Color Color
        {
            // The colour is opaque black whatever the opening or setup; FromRgb sets alpha to 255.
            get { return Color.FromRgb(0, 0, 0); }
        }
        public System.Enum TypeStrategy
        {
            get { return PointStrategyTypes.WebOpening; }
        }
        public string FontFamilyName
        {
            get { return string.Empty; }
        }
        public float FontSize
        {
            get { return 0; }
        }
        public string Label
        {
            get { return string.Empty; }
        }
      
        public bool FillLabelBackGround
        {
            get { return false; }
        }

        public System.Windows.Media.Color LabelColor
        {
            get { return Color.FromArgb(255, 0, 0, 0); }
        }

        public System.Windows.Media.Color LabelBackgroundColor
        {
            get { return Color.FromArgb(255, 125, 125, 125); }
        }

        public int UniqueID
        {
            // The hash code of this presenter, not of the opening, serves as the ID.
            get { return GetHashCode(); }
        }


        public bool IsSelected
        {
            get { return false; }
        }
        public IPoint3D Point
        {
            get
            {
                // XPosition is an IPointOnLine, so the same object gives both the anchor point and
                // the polyline and position used for the axes.
                return this.BaseOpening.XPosition;
            }
        }
        /// <summary>
        /// Direction of the line segment at the opening's position; a near-zero vector (under
        /// 0.0001) falls back to global X so the symbol still has an axis.
        /// </summary>
        public Vector3D LocalX
        {
            get
            {   
                // The segment that holds the opening is found from the polyline and the distance
                // along it. On a bent polyline the symbol therefore follows the direction of its
                // own segment, not the first one.
                IPointOnLine xposition = this.BaseOpening.XPosition;
                double dParameter=0;
                int index;
                // Position is searched on the polyline each time the property is read; the
                // parameter and index results are not used.
                ISegment3D  segment=CI.Geometry3D.GeomOperation.GetSegmentAtPosition(xposition.PolyLine, 
                    xposition.Position,out dParameter, out index);
                
                Vector3D vectorX= CI.Geometry3D.GeomOperation.GetVectorX(segment);
                if (CI.Geometry3D.GeomOperation.IsZeroVector(vectorX, 0.0001))
                    return new Vector3D(1, 0, 0);
                else
                    return vectorX;
            }
        }

        /// <summary>
        /// Same segment lookup as LocalX, with global Y as fallback for a near-zero vector.
        /// </summary>
        public Vector3D LocalY
        {
            get
            {
                IPointOnLine xposition = this.BaseOpening.XPosition;
                double dParameter = 0;
                int index;
                ISegment3D segment = CI.Geometry3D.GeomOperation.GetSegmentAtPosition(xposition.PolyLine,
                    xposition.Position, out dParameter, out index);

                // The Y vector of the same segment uses the same 0.0001 tolerance as LocalX before
                // falling back.
                Vector3D vectorX = CI.Geometry3D.GeomOperation.GetVectorY(segment);
                if (CI.Geometry3D.GeomOperation.IsZeroVector(vectorX, 0.0001))
                    return new Vector3D(0, 1, 0);
                else
                    return vectorX;
            }
        }

        public double OffsetX
        {
            // No X or Y shift is applied; the opening sits on the line position itself.
            get { return 0; }
        }

        public double OffsetY
        {
            get { return 0; }
        }

        /// <summary>
        /// The only offset applied is the opening's eccentricity along Z; X and Y offsets and all
        /// rotations are zero.
        /// </summary>
        public double OffsetZ
        {
            get { return this.BaseOpening.ExcentricityZ;  }
        }

        public double RotationX
        {
            get { return 0; }
        }

        public double RotationY
        {
            get { return 0; }
        }

        public double RotationZ
        {
            get { return 0; }
        }

        public double ScaleXYZ
        {
            get {
                // The value 1 is returned only without a draw setup. Otherwise drawSetup.Scale is
                // returned unchanged, even when it is zero.
                double scale = 1;
                if (drawSetup != null)
                    return drawSetup.Scale;
                return scale;
            }
        }
        #endregion

        #region IWebOpeningDrawStrategyData Members

        public CI.StructModel.Structure.WebOpeningShape WebOpeningShape 
        {
            // The shape selects which of width, height and radius the strategy uses. All three are
            // exposed whatever the shape.
            get { return BaseOpening.Shape; }
        }
        public IPointOnLine WebOpeningXPosition { get { return BaseOpening.XPosition; } }
        public double WebOpeningExcentricityZ { get { return BaseOpening.ExcentricityZ; } }
        public double WebOpeningWidth { get { return BaseOpening.Width; } }
        public double WebOpeningHeight { get { return BaseOpening.Height; } }
        public double WebOpeningRadius { get { return BaseOpening.Radius; } }

        #endregion

        #region IPresenter Members

        public IModelItem DataElement
        {
            // The as cast gives null when the opening is not an IModelItem. The setter likewise
            // nulls BaseOpening for any item that is not an IWebOpening, after which every
            // opening-based getter throws.
            get { return this.BaseOpening as IModelItem; }
            set { this.BaseOpening = value as IWebOpening; }
        }

        public CI.GraphicModel.IDrawEntity PrepareDrawEntity()
        {

            IDrawStrategy strategy = StrategyFactory.GetPointStrategy(TypeStrategy, true);
            // With no strategy registered for WebOpening, null is returned and no entity is drawn.
            if (strategy != null)
            {
                return strategy.BuildDrawElement(this);
            }
            return null;
        }

        public IList<CI.GraphicModel.IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // An opening produces no associated entities, but the list is still non-null.
            return new List<IDrawEntity>();
        }
        #endregion
        
    }
}
