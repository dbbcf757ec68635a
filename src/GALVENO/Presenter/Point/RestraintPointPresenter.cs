/*
 * Adapts one restraint point to the restraint point draw strategy. PrepareDrawEntity asks
 * StrategyFactory for the strategy matching PointStrategyTypes.Restraint and passes this presenter
 * in as the data source, so the strategy reads each value back through the properties here.
 * Geometry and repetition values are read live from the restraint on every access. Colour,
 * offsets, rotations and scale come from a PointObjectViewSetup, and the local axes come from the
 * restrained member's coordinate system when a member is given. Setting DataElement swaps the
 * restraint in place, so later reads reflect the new item without building a new presenter.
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
    /// Supplies a lateral restraint's position, orientation, length and repetition data to the
    /// restraint draw strategy.
    /// </summary>
    public class RestraintPointPresenter : IPresenter, CI.GraphicModel.Strategy.PointStrategy.IRestraintPointDrawStrategyData
    {
        /// <summary>
        /// Without a restrained member, LocalX and LocalY stay at their global defaults.
        /// </summary>
        public RestraintPointPresenter(ILTBRestraintPoint restraint, IList<IPolyLine3D> member1DCrossSection)
        {
            // A fresh default setup gives a partly transparent colour, zero offsets and rotations
            // and a scale of 1.
            viewSetup = new PointObjectViewSetup();
            this.pointRestraint = restraint;
          
            this.member1DCrossSection=member1DCrossSection;
        }

        public RestraintPointPresenter(ILTBRestraintPoint restraint, PointObjectViewSetup pointViewSetup, IList<IPolyLine3D> member1DCrossSection,IMember1D restrainedMember)
        {
            // The setup is a class instance held by reference, so later changes the caller makes
            // to it show up in the colour, offset, rotation and scale values read here; a null
            // setup makes those getters throw.
            this.viewSetup = pointViewSetup;
            this.pointRestraint = restraint;
            this.member1DCrossSection = member1DCrossSection;
            this.restrainedMember = restrainedMember;
        }

        #region IPointSupportDrawStrategyData Members
        public System.Windows.Media.Color Color
        {
            get { return this.viewSetup.Color; }
        }
        public System.Enum TypeStrategy
        {
            get { return PointStrategyTypes.Restraint; }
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

        /// <summary>
        /// The ID is this presenter's hash code, not the restraint's, so a second presenter for the
        /// same restraint need not get the same ID.
        /// </summary>
        public int UniqueID
        {
            get { return GetHashCode(); }
        }


        public bool IsSelected
        {
            get { return false; }
        }
        /// <summary>
        /// The restraint point's RelativePositionFromStart is also the position the axis getters
        /// pass to the member.
        /// </summary>
        public IPoint3D Point
        {
            get { return this.pointRestraint.Point; }
        }
        /// <summary>
        /// Taken from the member's local system at the restraint's relative position; without a
        /// member or transform the global X axis is used.
        /// </summary>
        public virtual Vector3D LocalX
        {
            get {
                Vector3D localX=new Vector3D(1,0,0);
               
                // Both objects are needed, because the member supplies the transform and the
                // restraint supplies the position along it.
                if(this.pointRestraint!=null && this.restrainedMember != null)
                {
                    // Throws if the returned transform is not a Matrix44, since the cast then
                    // gives null.
                    IMatrix44 transformation = this.restrainedMember.GetLcsOnPosition( this.pointRestraint.Point.RelativePositionFromStart);
                    if (transformation != null)
                        localX = (transformation as Matrix44).AxisX;
                }
                
                return localX;
            
            }
        }

        /// <summary>
        /// Local Y of the symbol is the member's Z axis, so the symbol lies in the member's
        /// vertical plane; the fallback is global Z, not global Y.
        /// </summary>
        public virtual Vector3D LocalY
        {
            get {
                Vector3D localY = new Vector3D(0, 0, 1);

                if (this.pointRestraint != null && this.restrainedMember != null)
                {
                    // The transform is requested again rather than shared with LocalX, so each
                    // axis read makes its own GetLcsOnPosition call.
                    IMatrix44 transformation = this.restrainedMember.GetLcsOnPosition(this.pointRestraint.Point.RelativePositionFromStart);
                    if (transformation != null)
                        localY = (transformation as Matrix44).AxisZ;
                }
                return localY;

            }
        }

        public double OffsetX
        {
            get { return viewSetup.OffsetX; }
        }

        public double OffsetY
        {
            get { return viewSetup.OffsetY; }
        }

        public double OffsetZ
        {
            get { return viewSetup.OffsetZ; }
        }

        public double RotationX
        {
            // The view setup stores degrees and the strategy receives radians; for example 90
            // gives 90 × π / 180 ≈ 1.5708.
            get { return viewSetup.RotationX * Math.PI / 180; }
        }

        public double RotationY
        {
            get { return viewSetup.RotationY * Math.PI / 180; }
        }

        public double RotationZ
        {
            get { return viewSetup.RotationZ * Math.PI / 180; }
        }

        public double ScaleXYZ
        {
            // Scale is passed through unchanged and is not combined with Radius or Length.
            get { return viewSetup.ScaleXYZ; }
        }
        #endregion


        #region IRestraintPointDrawStrategyData Members
        public CI.StructModel.Structure.LTBRestraintOrientation Orientation
        {
            get { return this.pointRestraint.RestraintOrientation; }
        }

        /// <summary>
        /// Radius scales with the restraint length, e.g. a length of 2 gives 0.3.
        /// </summary>
        public double Radius
        {
            get { return 0.15 * this.pointRestraint.RestraintLength; }
        }

        /// <summary>
        /// Length is the same restraint value that Radius is scaled from, so changing
        /// RestraintLength resizes both.
        /// </summary>
        public double Length
        {
            get { return this.pointRestraint.RestraintLength; }
        }


        public bool IsRepeated {
            get { return this.pointRestraint.IsRepeated; }
        }

        public int RepeatN {
            get { return this.pointRestraint.RepeatN;}
        }


        public bool IsDistributed
        {
            get { return this.pointRestraint.IsDistributed; }
        }

        public double Distance
        {
            get { return this.pointRestraint.Distance; }
        }

        /// <summary>
        /// The cross-section list is handed over exactly as given at construction, including null.
        /// </summary>
        public IList<IPolyLine3D> Member1DCrossSection { get { return this.member1DCrossSection; } }

        public CI.StructModel.Structure.LTBRestraintType RestraintType { get {return this.pointRestraint.RestraintType; } }

        public IMember1D RestrainedMember { get { return this.restrainedMember; } }
        #endregion



        #region IPresenter Members
        /// <summary>
        /// The as cast leaves pointRestraint null for any item that is not an ILTBRestraintPoint.
        /// After that, Point, Orientation and the other restraint getters throw, while LocalX and
        /// LocalY fall back to their defaults.
        /// </summary>
        public IModelItem DataElement
        {
            get { return this.pointRestraint; }
            set { this.pointRestraint = value as ILTBRestraintPoint; }
        }


        public CI.GraphicModel.IDrawEntity PrepareDrawEntity()
        {
            // Restraint labels are always auto-hidden.
            IDrawStrategy strategy = StrategyFactory.GetPointStrategy(this.TypeStrategy, true);
            // The result is null when the factory returns no strategy, so callers must handle a
            // missing entity.
            if (strategy != null)
                return strategy.BuildDrawElement(this);
            return null;
        }

        public IList<CI.GraphicModel.IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // The restraint is drawn only by the entity from PrepareDrawEntity, and an empty list
            // rather than null is returned.
            return new List<IDrawEntity>();
        }
        #endregion

        #region Member Variables
        private ILTBRestraintPoint pointRestraint;
       
        private PointObjectViewSetup viewSetup;
        
        #endregion

        /// <summary>
        /// Cross-section outlines for the member are not read by this class and are only exposed
        /// through Member1DCrossSection.
        /// </summary>
        private IList<IPolyLine3D> member1DCrossSection;

        /// <summary>
        /// This stays null with the first constructor, which is what sends both axis getters to
        /// their fallbacks.
        /// </summary>
        private IMember1D restrainedMember;
    }
}
