/*
 * Draws one row of a side-rails layout into a SideRailsScene and wires its mouse interaction; the
 * constructor renders immediately. For each sub-geometry it draws struts between columns, diagonal
 * stiffeners and a transparent interact rectangle. It then draws side-rail bars at the row's
 * bottom, and also at its top for row 0. Hover and click on strut hit lines or the interact
 * rectangle toggle the sub-row's IsHole through the validator. Stiffener hit lines toggle
 * IsStiffened. Drawn shapes are kept in lists tagged with their sub-row so later recolouring and
 * visibility changes can find them. Stiffener hover state is shared across rows through the scene
 * context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;
using Prism.Events;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace Pelvilor.Common.SideRailsDesigner.Scene
{
    internal class Row
    {
        /// <summary>
        /// GrayBrush fills shapes when created. GrayColor has the same RGB and is used to build
        /// fresh brushes when struts are recoloured.
        /// </summary>
        private static readonly SolidColorBrush GrayBrush = new SolidColorBrush(Color.FromRgb(198, 202, 202));
        private static readonly Color GrayColor = Color.FromRgb(198, 202, 202);
        private static readonly Color StrutHighlightColor = Color.FromRgb(247, 79, 25);
        private static readonly Color StiffenerColor = Color.FromRgb(120, 120, 120);
        private static readonly Color StiffenerHighlightColor = Color.FromRgb(247, 79, 25);
        /// <summary>
        /// Thicknesses and widths are in the scene's coordinates, the same units as the geometry
        /// Width and row Height.
        /// </summary>
        private const float StiffenerThickness = 0.016f;
        private const float StiffenerActiveThickness = 0.032f;
        private const float SideRailsStrokeThickness = 0.0160f;
        private const float SideRailsWidth = 0.032f;
        private static readonly Vector SideRailsTextOffset = new Vector(-.2, 0);

        private const float StrutStrokeThickness = 0.0160f;
        private const float StrutWidth = 0.020f;

        private const float SleeveThickness = 0.016f;
        private const float SleeveLength = 1f;
        private const float SleeveOffset = 0.05f;

        private static readonly DashStyle StiffenerDashes = new DashStyle(new[] { 5.0, 5.0 }, 0);

        private readonly SideRailsScene _scene;
        private readonly SideRailsGeometry _geometry;
        private readonly SideRailsRow _row;

        /// <summary>
        /// One entry per sub-row of this row. UpdateVisibilities indexes it directly, so every
        /// sub-row must have been rendered first.
        /// </summary>
        private Dictionary<SideRailsSubRow, Shape> _interactRectangle;
        private readonly Vector _pos;
        /// <summary>
        /// Visible strut shapes with their owning sub-row, filtered by UpdateStruts. Stiffeners
        /// likewise keep their column so validity can be checked per column.
        /// </summary>
        private List<(Shape Shape, SideRailsSubRow SubRow)> _struts = new List<(Shape Shape, SideRailsSubRow SubRow)>();
        private List<(SideRailsColumn SideRailsColumn, Shape Shape, SideRailsSubRow SubRow)> _stiffeners = new List<(SideRailsColumn SideRailsColumn, Shape Shape, SideRailsSubRow SubRow)>();
        /// <summary>
        /// Set by a stiffener toggle. While true, mouse leave no longer clears the shared
        /// StiffenerMouseOver flag.
        /// </summary>
        private bool _refreshing;
        private readonly SideRailsGeometryValidator _validator;
        private readonly SideRailsSceneContext _sideRailsSceneContext;
        private readonly bool _isReport;

        public Row(
            SideRailsScene scene,
            SideRailsGeometry geometry,
            SideRailsRow row,
            Vector pos,
            SideRailsGeometryValidator validator,
            SideRailsSceneContext sideRailsSceneContext,
            bool isReport)
        {
            _scene = scene;
            _geometry = geometry;
            _row = row;
            _pos = pos;
            _validator = validator;
            _sideRailsSceneContext = sideRailsSceneContext;
            _interactRectangle = new Dictionary<SideRailsSubRow, Shape>();
            _isReport = isReport;
            Render();
        }

        private void Render()
        {
            RenderCells();
            RenderSideRails();
        }

        private void RenderSideRails()
        {
            var sideRailsStart = _pos;
            var sideRailsEnd = sideRailsStart;
            // A double system spans two geometry widths, one per sub-geometry side by side.
            if(_geometry.TalvedexSystem == TalvedexSystem.Double)
                sideRailsEnd +=new Vector(_geometry.Width*2,0);
            else
                sideRailsEnd +=new Vector(_geometry.Width,0);

            // Only row 0 draws a bar at its top edge, using loading group 0, which is marked as
            // the eaves beam when the geometry has one. Every row draws a bar at its bottom edge.
            if (_row.Index == 0)
            {
                RenderSideRailsInternal(_geometry.SideRailsLoadingGroups[0], sideRailsStart, sideRailsEnd, _geometry.HasEavesBeam);
            }

            sideRailsStart.Y += _row.Height;
            sideRailsEnd.Y += _row.Height;
            // Shifts by one when there is no eaves beam, because group 0 is then taken by the top
            // bar. Example: Index 2 gives group 2 with an eaves beam and group 3 without.
            var loadingGroup = _row.Index + (_geometry.HasEavesBeam ? 0 : 1);
            RenderSideRailsInternal(_geometry.SideRailsLoadingGroups[loadingGroup], sideRailsStart, sideRailsEnd);
        }

        private void RenderSideRailsInternal(int loadingGroup, Vector start, Vector end, bool isEavesBeam = false)
        {
            var pen = new Pen(Brushes.Black, 1);
           // The bar extends SideRailsWidth above and below the rail line, 0.064 thick in total.
           var rect = new Rect((Point)(start-new Vector(0,SideRailsWidth)), (Point)(end+new Vector(0,SideRailsWidth)));
            _scene.AddRectangle(rect, pen, isEavesBeam ? Brushes.Red :GrayBrush, false ); ;
            string name;
            if (isEavesBeam)
            {
                name = Pelvilor.Resources.Properties.Resources.SR_EavesBeamShort;
            }
            else 
                name = $"{Pelvilor.Resources.Properties.Resources.SR_SideRailsGroupNameShort}{(loadingGroup+1)}";
            var nameLabel = _scene.AddText(name,(Point)(start+SideRailsTextOffset),13,Brushes.Black, Brushes.Transparent, null,Alignment.MiddleRight);
            nameLabel.FontWeight = FontWeights.Bold;
            if (_geometry.TalvedexSystem == TalvedexSystem.Double)
            {
                // The sleeve sits at the midpoint of the rail. Subtracting 0.5, half of
                // SleeveLength, centres the 1-unit line there, and it is moved SleeveOffset in
                // negative Y.
                var sleeveStart = start+(end-start)/2-new Vector(.5,SleeveOffset);
                var sleeveEnd = sleeveStart;
                sleeveEnd.X += SleeveLength;
                _scene.AddLine(sleeveStart, sleeveEnd, Brushes.Black, SleeveThickness);
            }
        }

        public void RenderCells()
        {
            var posX = _pos;
            foreach (var subGeometry in _geometry.SubGeometries)
            {
                var subRow = subGeometry.GetSubRow(_row);
                RenderCellsInternal(posX, subGeometry);
                RenderInteractRectangle(posX, subRow);
                // Each sub-geometry after the first starts one geometry Width to the right of
                // _pos.
                posX = _pos+new Vector(_geometry.Width,0);
            }

            // Run after all shapes exist, because it needs both the interact rectangles and the
            // stiffener lines.
            UpdateVisibilitiesAll();
        }

        private void RenderInteractRectangle(Vector pos, SideRailsSubRow subRow)
        {
            // Covers the sub-row's full width and the row height. A transparent, non-null fill
            // still takes hit testing in WPF, so clicks register.
            var rect = new Rectangle
            {
                Height = _row.Height,
                Fill = Brushes.Transparent,
                Stroke = Brushes.Transparent,
                Cursor = Cursors.Hand,
                Width = _geometry.Width
            };
            rect.MouseLeftButtonUp += (sender, e) => InvertHoleState(subRow);
            rect.MouseEnter += (sender, e) => UpdateStruts(true, subRow);
            rect.MouseLeave += (sender, e) => UpdateStruts(false, subRow);
            _scene.Add(pos, rect);
            _interactRectangle[subRow] = rect;
        }

        private void RenderCellsInternal(Vector start, SideRailsSubGeometry subGeometry)
        {
            var pos = start;
            var subRow = subGeometry.GetSubRow(_row);
            for (var columnIndex = 0; columnIndex < _geometry.ColumnCount; columnIndex++)
            {
                // Loops up to the geometry's ColumnCount, so each sub-geometry must have at least
                // that many columns.
                var column = subGeometry.Columns[columnIndex];

                // Draw strut (no strut on first column)
                if (columnIndex > 0)
                {
                    DrawStrut(pos, subRow);
                }

                // Draw stiffener
                var cellStart = pos;
                var cellEnd = cellStart;
                cellEnd.Y += _row.Height;
                cellEnd.X += subGeometry.Columns[columnIndex].Width;

                // Columns left of the centre get one diagonal and columns right of it the mirrored
                // one; a column exactly on the centre gets none. ColumnCount 5 gives 2.0: columns
                // 0–1 left, 3–4 right, 2 skipped. ColumnCount 4 gives 1.5: nothing is skipped.
                var centerAxis = (_geometry.ColumnCount - 1) / 2.0;
                if (columnIndex < centerAxis)
                {
                    DrawStiffener(cellStart, cellEnd, column, subRow);
                }
                else if (columnIndex > centerAxis)
                {
                    DrawStiffener(cellStart, cellEnd, column, subRow,false);
                }

                // The next cell starts where this one ended in X; Y stays at the row's top.
                pos.X = cellEnd.X;
            }
        }

        private void DrawStrut(Vector start, SideRailsSubRow subRow)
        {
            var end = start;
            end.Y += _row.Height;
            {
                // The strut is twice StrutWidth wide and placed StrutWidth left of the column
                // boundary, so it is centred on it.
                var rec = new Rect(new Size(StrutWidth * 2, _row.Height));
                var strut = new System.Windows.Shapes.Path
                {
                    Fill = GrayBrush,
                    Stroke = Brushes.Black,
                    StrokeThickness = StrutStrokeThickness,
                    Data = new RectangleGeometry(rec)
                };

                // A Z-index of -1 puts the drawn strut behind default-level shapes, so the
                // transparent hit line on top receives the mouse.
                Panel.SetZIndex(strut, -1);
                _scene.Add(new Vector(start.X - StrutWidth, start.Y), strut);
                _struts.Add((strut, subRow));
            }
            {
                // This invisible line along the boundary is what reacts to the mouse. Its 0.2
                // thickness gives a wider target than the strut itself.
                var interactiveLine = CreateLine(start, end);
                interactiveLine.Stroke = Brushes.Transparent;
                interactiveLine.StrokeThickness = 0.2f;
                interactiveLine.MouseEnter += (sender, e) => UpdateStruts(true, subRow);
                interactiveLine.MouseLeave += (sender, e) => UpdateStruts(false, subRow);
                interactiveLine.MouseLeftButtonUp += (sender, e) => InvertHoleState(subRow);
                // Applies the non-highlighted look at creation. Outside the hole case this also
                // sets Mouse.OverrideCursor to null.
                UpdateStruts(false, subRow);
            }
        }

        private void DrawStiffener(Vector cellStart, Vector cellEnd, SideRailsColumn column, SideRailsSubRow subRow,bool leftToRight=true)
        {
            // leftToRight runs from cellStart to cellEnd; otherwise the line runs along the cell's
            // other diagonal.
            Vector pos1, pos2;
            if (leftToRight)
            {
                pos1 = cellStart;
                pos2 = cellEnd;
            }
            else
            {
                pos1 = new Vector(cellStart.X,cellEnd.Y);
                pos2 = new Vector(cellEnd.X,cellStart.Y);
            }

            // Two lines share the same path. The visible one sits behind, and the transparent
            // 0.08-thick one on top takes the mouse.
            var visibleLine = CreateLine(pos1,pos2);
            Panel.SetZIndex(visibleLine, -1);
            var interactiveLine = CreateLine(pos1,pos2);
            // Only the visible line is registered, so only it is recoloured and hidden.
            _stiffeners.Add((column,visibleLine,subRow));
            
            UpdateStiffener(subRow,column, visibleLine, false);
            interactiveLine.StrokeThickness = 0.08f;
            interactiveLine.Stroke = Brushes.Transparent;
            interactiveLine.Cursor = Cursors.Hand;
            interactiveLine.MouseEnter += (sender, e) => OnStiffenerMouseEvent(true, subRow);
            interactiveLine.MouseLeave += (sender, e) => OnStiffenerMouseEvent(false, subRow);
            interactiveLine.MouseLeftButtonUp += (sender, e) => InvertStiffenerState(subRow);
        }

        private void OnStiffenerMouseEvent(bool highlight, SideRailsSubRow subRow)
        {
            if (highlight)
            {
                // If another stiffener already holds the shared hover flag, this enter is ignored.
                // Only one sub-row is highlighted at a time.
                if (_sideRailsSceneContext.StiffenerMouseOver)
                    return;
                _sideRailsSceneContext.StiffenerMouseOver = true;
            }
            else if(!_refreshing)
            {
                _sideRailsSceneContext.StiffenerMouseOver = false;
            }
            // A leave always redraws the sub-row unhighlighted, even while _refreshing keeps the
            // shared flag set.
            UpdateStiffeners(highlight,subRow);
        }

        private void InvertHoleState(SideRailsSubRow subRow)
        {
            var invertedState = !subRow.IsHole;
            // Only turning a cell into a hole is validated; filling a hole back is always allowed.
            if (invertedState && !_validator.CanMakeAHole(subRow))
            {
                return;
            }

            subRow.IsHole = invertedState;
            UpdateVisibilities(subRow);
        }

        private void InvertStiffenerState(SideRailsSubRow subRow)
        {
            var invertedState = !subRow.IsStiffened;
            // Only enabling stiffeners is checked. On failure a message is shown and IsStiffened
            // is left unchanged.
            if (invertedState && !_validator.AreAllStiffenersValid(subRow))
            {
                MessageBox.Show(Pelvilor.Resources.Properties.Resources.SR_StiffenerAngleError);
                return;
            }

            subRow.IsStiffened = invertedState;
            // Nothing is redrawn here. The new state appears when UpdateStiffener next runs
            // unhighlighted, as on mouse leave.
            _refreshing = true;
        }

        private void UpdateStruts(bool highlight, SideRailsSubRow subRow)
        {
            var struts = _struts.Where(x => x.SubRow == subRow)
                .Select(x => x.Shape);
            // Existing hole: struts are faded to 0.1, or 0.2 when hovered. Hole allowed: struts
            // are fully opaque with a hand cursor on hover. Otherwise: a No cursor on hover and
            // the struts are left as they are.
            if (subRow.IsHole)
            {
                foreach (var shape in struts)
                {
                    shape.Fill = new SolidColorBrush(highlight ? StrutHighlightColor : GrayColor);
                    shape.Opacity = highlight ? 0.2 : 0.1;
                }
            }
            else if (_validator.CanMakeAHole(subRow))
            {
                // OverrideCursor applies application-wide, so leaving resets it to null.
                Mouse.OverrideCursor = highlight? Cursors.Hand:null;
                foreach (var shape in struts)
                {
                    shape.Fill = new SolidColorBrush(highlight ? StrutHighlightColor : GrayColor);
                    shape.Opacity = 1;
                }
            }
            else
            {
                Mouse.OverrideCursor = highlight ? Cursors.No : null;
            }
        }

        private void UpdateVisibilitiesAll()
        {
            foreach (var subGeometry in _geometry.SubGeometries)
            {
                UpdateVisibilities(subGeometry.GetSubRow(_row));
            }
        }

        /// <summary>
        /// Update visibility for interact rectangle, stiffeners, stiffener sleeves.
        /// </summary>
        private void UpdateVisibilities(SideRailsSubRow subRow)
        {
            var shapes = _stiffeners.Where(x => x.SubRow == subRow)
                .Select(x => x.Shape);
            // For a hole, the interact rectangle is shown to take clicks and hover over the empty
            // cell, and the sub-row's drawn stiffeners are hidden. Otherwise it is the reverse.
            if (subRow.IsHole)
            {
                _interactRectangle[subRow].Visibility = Visibility.Visible;

                foreach (var rect in shapes)
                {
                    rect.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                _interactRectangle[subRow].Visibility = Visibility.Hidden;

                foreach (var rect in shapes)
                {
                    rect.Visibility = Visibility.Visible;
                }
            }
        }

        private void UpdateStiffeners(bool highlight, SideRailsSubRow subRow )
        {
            var stiffeners = _stiffeners.Where(x => x.SubRow == subRow);
            foreach (var stiffener in stiffeners)
            {
                var column = stiffener.SideRailsColumn;
                var shape = stiffener.Shape;
                UpdateStiffener(subRow,column, shape, highlight);
            }
        }

        private void UpdateStiffener(SideRailsSubRow subRow,SideRailsColumn column, Shape shape, bool highlight)
        {
            if (highlight)
            {
                shape.Stroke = shape.Stroke = new SolidColorBrush(highlight ? StiffenerHighlightColor : StiffenerColor);
                shape.StrokeThickness = 0.048f;
                shape.StrokeDashArray = null;
            }
            else
            {
                if (subRow.IsStiffened)
                {
                    // Stiffeners are rendered as black, if they are valid. 
                    // They are displayed as red, if they intersect strut or each other (i.e. are invalid).
                    shape.Stroke = _validator.IsStiffenerValid(subRow, column) ? Brushes.Black : Brushes.Red;
                    shape.StrokeDashArray = null;
                    shape.StrokeThickness = StiffenerActiveThickness;
                }
                else
                {
                    // Unstiffened placeholders are dashed grey, and transparent in report output
                    // so they do not appear.
                    shape.Stroke = _isReport ? Brushes.Transparent : new SolidColorBrush(StiffenerColor);
                    // WPF reads StrokeDashArray in multiples of the stroke thickness, so 5,5 means
                    // dashes and gaps five thicknesses long.
                    shape.StrokeDashArray = StiffenerDashes.Dashes;
                    shape.StrokeThickness = StiffenerThickness;
                }
            }
        }

        private Line CreateLine(Vector start, Vector end)
        {
            // X1 and Y1 stay 0 and the scene places the line at start, so the end is given
            // relative to it. Example: start (1,2) and end (3,5) give X2 2 and Y2 3.
            var visibleLine = new Line()
            {
                X2 = end.X - start.X,
                Y2 = end.Y - start.Y,
            };
            _scene.Add(start, visibleLine);
            return visibleLine;
        }
    }
}
