/*
 * Adapts a GridBlock for drawing. Grid-wide settings and per-line data are read live from the
 * block through IGridDrawStrategyData, so each call reflects the block's current state.
 * PrepareDrawEntity asks StrategyFactory for the grid strategy that matches TypeStrategy and
 * passes it this presenter to read back from. PrepareAssociatedDrawEntities turns every segment of
 * every grid line into its own Edge draw entity. The gridBlock field is the only state and both
 * paths share it, so replacing it through DataElement changes what both produce.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.GraphicModel.Strategy.SegmentStrategy;
using CI.PresentationStrategy;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using CI.StructModel.Structure;
using CI.GADrawingEntities;
using GALVENO.Presenter.Segment;

namespace GALVENO.Presenter.Grid
{
    public class GridPresenter : IPresenter,IGridDrawStrategyData
    {
        /// <summary>
        /// The block is stored as given, and nearly every member dereferences it, so it must be set
        /// before any drawing call.
        /// </summary>
        public GridPresenter(CI.GADrawingEntities.GridBlock gridBlock)
        {
            this.gridBlock = gridBlock;
        }

        #region IGridDrawStrategyData Members

        /// <summary>
        /// CreateGridEdge reads gridBlock.GridColor directly, so overriding this property does not
        /// change the colour of the edges.
        /// </summary>
        public virtual Color Color
        {
            get { return gridBlock.GridColor; }
        }

        /// <summary>
        /// The same Basic value picks the grid strategy in PrepareDrawEntity and is copied onto
        /// every edge.
        /// </summary>
        public virtual Enum TypeStrategy
        {
            get { return CI.GraphicModel.GridStrategy.Basic; }
        }

        /// <summary>
        /// The label and font members return fixed defaults; the labels of individual lines come
        /// from GetGridLabelAlongX and GetGridLabelAlongY.
        /// </summary>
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
        /// The value comes from the object hash, so it identifies this presenter instance rather
        /// than the grid block.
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
        /// CreateGridEdge reads this property rather than the field, so an override also changes
        /// the edges' line style.
        /// </summary>
        public virtual LinePattern LinePattern
        {
            get { return this.gridBlock.LineStyle; }
        }

        /// <summary>
        /// The counts bound the index for the per-line getters below: valid indexes run from 0 to
        /// Count - 1.
        /// </summary>
        public int GridLineCountX { get { return gridBlock.GridLinesAlongX.Count; } }

        public int GridLineCountY { get { return gridBlock.GridLinesAlongY.Count; } }

        public double LabelSize { get { return this.gridBlock.LabelSize; } }

        public double LabelShift { get { return this.gridBlock.LabelShift; } }

        public bool IsShowDimension { get { return this.gridBlock.IsShowDimension; } }

        /// <summary>
        /// The geometry goes out through the ref argument and the line type is the return value. An
        /// index outside the list makes the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public GridLineType GetGridPolylineAlongX(int index, ref IPolyLine3D polyline)
        {
            polyline = gridBlock.GridLinesAlongX[index].GridGeometry;
            return gridBlock.GridLinesAlongX[index].TypeOfGridLine;
        }

        public GridLineType GetGridPolylineAlongY(int index, ref IPolyLine3D polyline)
        {
            polyline = gridBlock.GridLinesAlongY[index].GridGeometry;
            return gridBlock.GridLinesAlongY[index].TypeOfGridLine;
        }

        /// <summary>
        /// The label is written into the ref argument, and the label's position is returned.
        /// </summary>
        public LabelPosition GetGridLabelAlongX(int index, ref string label)
        {
            label = gridBlock.GridLinesAlongX[index].Label;
            return gridBlock.GridLinesAlongX[index].Position;
        }

        public LabelPosition GetGridLabelAlongY(int index, ref string label)
        {
            label = gridBlock.GridLinesAlongY[index].Label;
            return gridBlock.GridLinesAlongY[index].Position;
        }

        public float GetGridLineThicknessX(int index)
        {
            return gridBlock.GridLinesAlongX[index].LineThickness;
        }

        public float GetGridLineThicknessY(int index)
        {
            return gridBlock.GridLinesAlongY[index].LineThickness;
        }

        public Color GetGridLineColorX(int index)
        {
            return gridBlock.GridLinesAlongX[index].GridLineColor;
        }

        public Color GetGridLineColorY(int index)
        {
            return gridBlock.GridLinesAlongY[index].GridLineColor;
        }
        #endregion

        #region IPresenter Members
        /// <summary>
        /// The setter casts with "as", so any item that is not a GridBlock leaves gridBlock null.
        /// </summary>
        public IModelItem DataElement
        {
            get { return this.gridBlock; }
            set { this.gridBlock = value as GridBlock; }
        }

        public CI.GraphicModel.IDrawEntity PrepareDrawEntity()
        {

            // The strategy builds the element by calling back into the IGridDrawStrategyData
            // members above. When the factory has no strategy for the type, the method returns
            // null.
            CI.GraphicModel.IDrawStrategy pointStrategy = CI.PresentationStrategy.StrategyFactory.GetGridStrategy(this.TypeStrategy);
            if (pointStrategy != null)
            {
                return pointStrategy.BuildDrawElement(this);
            }
            return null;
        }

        public IList<CI.GraphicModel.IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // Lines along X are added before lines along Y, and that order carries into the
            // returned list.
            IList<IDrawEntity> drawEntityList = new List<IDrawEntity>();
            CreateGridEdge(drawEntityList, gridBlock.GridLinesAlongX);
            CreateGridEdge(drawEntityList, gridBlock.GridLinesAlongY);
            return drawEntityList;
        }

        /// <summary>
        /// Each segment becomes one Edge, so a grid line with three segments adds three draw
        /// entities.
        /// </summary>
        private void CreateGridEdge(IList<IDrawEntity> drawEntityList, List<GridLine> gridLines)
        {
            foreach (var item in gridLines)
            {
                foreach (ISegment3D segment in item.GridGeometry.Segments)
                {
                    Edge edge = new Edge(segment, this.gridBlock);
                    edge.Color = gridBlock.GridColor;
                    edge.LineStyle = this.LinePattern;
                    edge.TypeStrategy = TypeStrategy;
                    // Only lines of type Circular are flagged as circles on their edges.
                    if (item.TypeOfGridLine==GridLineType.Circular)
                        edge.IsCircle = true;
                    IDrawStrategy segStrat = StrategyFactory.GetSegmentStrategy(SegmentStrategy.Edge);
                    IDrawEntity drawEnt = segStrat.BuildDrawElement(edge);
                    // Segments for which the strategy builds nothing are skipped rather than added
                    // as null.
                    if (drawEnt != null)
                    {
                        drawEnt.EntitySelectable = this.gridBlock.EntitySelectable;
                        // The entity's data element is the edge, not the grid block, even though
                        // the edge was built from the block.
                        drawEnt.DataElement = edge;
                        drawEntityList.Add(drawEnt);
                    }
                }
            }
        }
        #endregion

        private GridBlock gridBlock;
    }
}
