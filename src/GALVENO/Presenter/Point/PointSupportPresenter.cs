/*
 * Adapts an ISupportGeneral for drawing as a support symbol. Its position and axes come from the
 * support, and its colour, offsets, rotations and scale come from a PointObjectViewSetup.
 * PrepareDrawEntity asks StrategyFactory for the Support point strategy, passing the
 * auto-hide-labels flag. That strategy reads this object back through
 * IPointSupportDrawStrategyData, and the method then sets the line weight of the result. A support
 * gets no associated draw entities.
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
    public class PointSupportPresenter : IPresenter,
                    CI.GraphicModel.Strategy.PointStrategy.IPointSupportDrawStrategyData
    {
        /// <summary>
        /// A fresh default view setup is created, and autoHideLabels is later passed to the
        /// strategy factory.
        /// </summary>
        public PointSupportPresenter(ISupportGeneral pointSupport, bool autoHideLabels = true)
        {
            ViewSetup = new PointObjectViewSetup();
            PointSupport = pointSupport;
            _autoHideLabels = autoHideLabels;
        }

        /// <summary>
        /// This overload never assigns _autoHideLabels, so the readonly field keeps its default of
        /// false. The view setup is held by reference, so later changes to it show up in the next
        /// draw.
        /// </summary>
        public PointSupportPresenter(ISupportGeneral pointSupport, PointObjectViewSetup pointObjectViewSetup)
        {
            ViewSetup = pointObjectViewSetup;
            PointSupport = pointSupport;
        }

        #region Properties
        protected ISupportGeneral PointSupport { get; set; }
        protected PointObjectViewSetup ViewSetup { get; set; }
        #endregion

        #region IPointSupportDrawStrategyData Members
        public virtual System.Windows.Media.Color Color
        {
            get { return ViewSetup.Color; }
        }
        public System.Enum TypeStrategy
        {
            get { return PointStrategyTypes.Support; }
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
        /// The value is the object hash, so it identifies this presenter instance rather than the
        /// support.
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
        /// The result is a new Point3D built from the support geometry. For a node support the
        /// eccentricities are added to it, so geometry (1, 2, 3) with EccentricityX 0.5 gives (1.5,
        /// 2, 3). Supports that are not IGeometryElementBase yield null.
        /// </summary>
        public IPoint3D Point
        {
            get 
            {
                IGeometryElementBase gel = this.PointSupport as IGeometryElementBase;
                if(gel!=null)
                   {
                       Point3D supportPoint = new Point3D(gel.Geometry as IPoint3D);

                       if (this.PointSupport is IPointSupportNode)
                       {
                           IPointSupportNode supportNode=this.PointSupport as IPointSupportNode;
                           supportPoint.X += supportNode.EccentricityX;
                           supportPoint.Y += supportNode.EccentricityY;
                           supportPoint.Z += supportNode.EccentricityZ;
                       }
                       return supportPoint;
                   }
                return null;
            }
        }
        /// <summary>
        /// A node support uses the X axis of its own coordinate system; any other support falls
        /// back to global X (1, 0, 0).
        /// </summary>
        public virtual Vector3D LocalX
        {
            get {
                if (this.PointSupport is IPointSupportNode)
                    return (this.PointSupport as IPointSupportNode).GetCoordinateSystemMatrix().AxisX;
                else 
                    return new Vector3D(1,0,0);
            }
        }

        /// <summary>
        /// Like LocalX, a node support gives its coordinate-system Y axis and any other support
        /// gives global Y.
        /// </summary>
        public virtual Vector3D LocalY
        {
            get {

                if (this.PointSupport is IPointSupportNode)
                    return (this.PointSupport as IPointSupportNode).GetCoordinateSystemMatrix().AxisY; 
                else
                    return new Vector3D(0, 1, 0);

            }
        }

        public double OffsetX
        {
            get { return ViewSetup.OffsetX; }
        }

        public double OffsetY
        {
            get { return ViewSetup.OffsetY; }
        }

        public double OffsetZ
        {
            get { return ViewSetup.OffsetZ; }
        }

        /// <summary>
        /// The view setup holds degrees and the strategy receives radians, so 90 becomes π/2 ≈
        /// 1.5708. RotationY and RotationZ convert the same way.
        /// </summary>
        public double RotationX
        {
            get { return ViewSetup.RotationX * Math.PI / 180; }
        }

        public double RotationY
        {
            get { return ViewSetup.RotationY * Math.PI / 180; }
        }

        public double RotationZ
        {
            get { return ViewSetup.RotationZ * Math.PI / 180; }
        }

        public virtual double ScaleXYZ
        {
            get { return ViewSetup.ScaleXYZ; }
        }

        /// <summary>
        /// The six properties pass through the support type for each translation and rotation
        /// direction.
        /// </summary>
        public CI.StructModel.Structure.SupportTypeInDirrection X
        {
            get { return PointSupport.SupportTypeX; }
        }

        public CI.StructModel.Structure.SupportTypeInDirrection Y
        {
            get { return PointSupport.SupportTypeY; }
        }

        public CI.StructModel.Structure.SupportTypeInDirrection Z
        {
            get { return PointSupport.SupportTypeZ; }
        }

        public CI.StructModel.Structure.SupportTypeInDirrection Rx
        {
            get { return PointSupport.SupportTypeRX; }
        }

        public CI.StructModel.Structure.SupportTypeInDirrection Ry
        {
            get { return PointSupport.SupportTypeRY; }
        }

        public CI.StructModel.Structure.SupportTypeInDirrection Rz
        {
            get { return PointSupport.SupportTypeRZ; }
        }
        #endregion


        #region IPointSupportDrawStrategyData Members

        /// <summary>
        /// The size is fixed at 0.15 and does not read ViewSetup.Size, whose default is 0.05.
        /// </summary>
        double IPointSupportDrawStrategyData.Size
        {
            get { return 0.15; }
        }

        #endregion
        #region IPresenter Members

        /// <summary>
        /// The getter yields null if the support is not an IModelItem, and the setter stores null
        /// for any item that is not an ISupportGeneral.
        /// </summary>
        public IModelItem DataElement
        {
            get { return this.PointSupport as IModelItem; }
            set { this.PointSupport = value as ISupportGeneral; }
        }

        public CI.GraphicModel.IDrawEntity PrepareDrawEntity()
        {

            IDrawStrategy strategy = StrategyFactory.GetPointStrategy(TypeStrategy, _autoHideLabels);
            if (strategy != null)
            {
                IDrawEntity drawEntity = strategy.BuildDrawElement(this);
                // Every sub-entity of the built symbol is drawn with line weight 2, whatever the
                // strategy set.
                drawEntity.Entities.ForEach(e => e.LineWeight = 2);
                return drawEntity;
            }
            return null;
        }

        public IList<CI.GraphicModel.IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // A new empty list is returned on each call.
            return new List<IDrawEntity>();
        }
        #endregion
        private readonly bool _autoHideLabels;

    }
}
