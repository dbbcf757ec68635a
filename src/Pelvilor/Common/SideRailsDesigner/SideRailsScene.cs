/*
 * Draws a WPF 2D view of a side rails wall: blue main columns at the wall edges, one Row drawing
 * per geometry row stacked along Y, and dimension lines for the wall, rows, columns and load
 * segments. Everything is drawn once in the constructor from the geometry and from the validator's
 * stored results, so the same geometry should be validated first for the red highlighting to
 * match. Editable dimensions write new values straight back into the geometry through handlers,
 * and report mode binds none.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Prism.Commands;
using Pelvilor.Common.Behaviours;
using Pelvilor.Common.Scene;
using Pelvilor.Common.SideRailsDesigner.Scene;
using Pelvilor.DataModel;

namespace Pelvilor.Common.SideRailsDesigner
{
    /// <summary>
    /// Class for SideRailsScene
    /// </summary>
    public class SideRailsScene : Scene2D
    {
        /// <summary>
        /// Half the drawn column width, since the rectangle spans from x minus this to x plus this.
        /// </summary>
        private const double MainColumnWidth = 0.1;
        private const double MainColumnStrokeThickness = 0.016;
        private static readonly SolidColorBrush BlueBrush = new SolidColorBrush(Color.FromRgb(0, 128, 176));
        private static readonly SolidColorBrush DimensionsBrush = new SolidColorBrush(Color.FromRgb(0, 118, 156));
        /// <summary>
        /// The column extends 0.2 beyond the top edge (Y = 0) and 0.031 past the wall height at the
        /// bottom.
        /// </summary>
        private const double MainColumnHeightOffsetTop = -0.2;
        private const double MainColumnHeightOffsetBottom = 0.031;

        private const double HeightDimensionOffset = 0.25;
        /// <summary>
        /// Offset used by the height, row and column dimension lines.
        /// </summary>
        private const double DimensionsOffset = 30;
        private const int DimensionsFontSize = 14;

        /// <summary>
        /// Drawn width, which is double the geometry width for MS3000.
        /// </summary>
        private double _width;
        private double _height;
        private readonly bool _isReport;
        private readonly WallCladdingType _claddingType;
        private readonly SideRailsGeometry _geometry;
        private readonly SideRailsGeometryValidator _validator;
        private readonly SideRailsSceneContext _sideRailsSceneContext;

        /// <summary>
        /// Initializes a new instance of SideRailsScene class which is drawing SideRails scene.
        /// </summary>
        internal SideRailsScene(SideRailsGeometry geometry, SideRailsGeometryValidator validator, SideRailsSceneContext sideRailsSceneContext, WallCladdingType claddingType, bool isReport = false) : base(null)
        {
            _geometry = geometry;
            _validator = validator;
            _sideRailsSceneContext = sideRailsSceneContext;
            _claddingType = claddingType;
            _isReport = isReport;
            // All drawing happens here, so the fields above must be set before this call.
            Draw();
        }

        /// <summary>
        /// Adds line into scene
        /// </summary>
        /// <param name="start">Start of line</param>
        /// <param name="end">End of line</param>
        /// <param name="stroke">Stroke of line</param>
        /// <param name="thickness">Thickness</param>
        public void AddLine(Vector start, Vector end, Brush stroke, float thickness)
        {
            AddLine((Point)start, (Point)end, new Pen(stroke, thickness), null, SceneItemRenderSpecification.None, false);
        }

        /// <summary>
        /// Adds UIELement into scene 
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="element">UIElement</param>
        public void Add(Vector pos, UIElement element)
        {
            // Every element added this way is placed at its bottom-left corner.
            Add(element, (Point)pos, null, null, false, Alignment.BottomLeft, SceneItemRenderSpecification.None);
        }

        private void Draw()
        {
            _width = _geometry.Width;
            _height = _geometry.Height;

            // MS3000 is drawn as two bays, each as wide as the geometry, with a middle column
            // between them.
            if (_geometry.TalvedexSystem == TalvedexSystem.MS3000)
            {
                _width *= 2;
            }

            DrawMainColumns();

            var offset = new Vector();
            for (var i = 0; i < _geometry.RowCount; i++)
            {
                // Each Row adds its own items to this scene, so the instance is not kept. The
                // offset moves down by each row height.
                new Row(this, _geometry, _geometry.Rows[i], offset, _validator, _sideRailsSceneContext, _isReport);
                offset.Y += _geometry.Rows[i].Height;
            }

            DrawDimensions();
        }

        /// <summary>
        /// Draw Main Columns
        /// </summary>
        public void DrawMainColumns()
        {
            DrawMainColumn(0);
            if (_geometry.TalvedexSystem == TalvedexSystem.MS3000)
                DrawMainColumn(_width / 2);
            DrawMainColumn(_width);
        }

        private void DrawMainColumn(double x)
        {
            // The rectangle is centred on x.
            var sqare = new Rect(new Point(x - MainColumnWidth, MainColumnHeightOffsetTop), new Point(x + MainColumnWidth, _height + MainColumnHeightOffsetBottom));
            var path = new Path()
            {
                Fill = BlueBrush,
                Stroke = Brushes.Black,
                StrokeThickness = MainColumnStrokeThickness,
                Data = new RectangleGeometry(sqare)
            };
            // The negative Z index keeps the columns behind the rows drawn later.
            Panel.SetZIndex(path, -2);
            Add(new Vector(), path);
        }

        private void DrawDimensions()
        {
            DrawWallDimensions();
            DrawRowsDimension();
            DrawColumnsDimension();
            DrawXXXDimensions();
        }

        private void DrawWallDimensions()
        {
            // The overall width dimension sits at the bottom edge. The edit handler clamps to
            // double.Epsilon so the width stays positive.
            CreateDimension(new Point(0, _height), new Point(_geometry.Width, _height), 60, DimTextPosition.Below,
               _geometry.Width,
               (newValue) =>
               {
                   _geometry.Width = Math.Max(newValue, double.Epsilon);
               }, error: _validator.HasError(SideRailsGeometryValidatorErrors.WallWidthOutOfRange));

            // The second MS3000 bay shows the same width and edits the same geometry value.
            if (_geometry.TalvedexSystem == TalvedexSystem.MS3000)
                CreateDimension(new Point(_geometry.Width, _height), new Point(_width, _height), 60, DimTextPosition.Below,
                    _geometry.Width,
                    (newValue) =>
                    {
                        _geometry.Width = Math.Max(newValue, double.Epsilon);
                    }, error: _validator.HasError(SideRailsGeometryValidatorErrors.WallWidthOutOfRange));

            // The height dimension sits to the left of the left column. Its gap is widened to 15
            // after it is created.
            CreateDimension(new Point(-HeightDimensionOffset - MainColumnWidth, 0),
                new Point(-HeightDimensionOffset - MainColumnWidth, _height), DimensionsOffset, DimTextPosition.Above,
                _height,
                (newValue) =>
                {
                    _geometry.Height = Math.Max(newValue, double.Epsilon);
                }, error: _validator.HasError(SideRailsGeometryValidatorErrors.WallHeightOutOfRange)).Gap = 15;
        }

        private void DrawRowsDimension()
        {
            double y = 0;
            for (var i = 0; i < _geometry.RowCount; i++)
            {
                var row = _geometry.Rows[i];
                var dim = CreateDimension(new Point(_width + MainColumnWidth, y),
                    new Point(_width + MainColumnWidth, y + row.Height), DimensionsOffset, DimTextPosition.Below, row.Height,
                    (newValue) =>
                    {
                        // Writes through Index in the geometry's row list, so each dimension edits
                        // its own row.
                        _geometry.Rows[row.Index].Height = newValue;
                    }, error: !_validator.IsRowHeightValid(row));
                y += row.Height;
            }
        }

        private void DrawColumnsDimension()
        {
            double x = 0;
            // x keeps growing across sub-geometries, so their columns are laid out one after
            // another along the bottom.
            foreach (var subGeometry in _geometry.SubGeometries)
            {
                for (var i = 0; i < _geometry.ColumnCount; i++)
                {
                    var column = subGeometry.Columns[i];

                    CreateDimension(new Point(x, _height + MainColumnHeightOffsetBottom),
                        new Point(x + column.Width, _height + MainColumnHeightOffsetBottom),
                        DimensionsOffset, DimTextPosition.Below, column.Width, error: !_validator.IsColumnWidthValid(column));
                    x += column.Width;
                }
            }
        }

        private void DrawXXXDimensions()
        {
            // Load segments come only from the wall loading height sub-geometry and are stacked
            // from Y = 0.
            var loadings = _geometry.WallLoadingHeightSubGeometry.Loads;
            double yPos = 0;

            bool hasWarrning = false;
            foreach (var loading in loadings)
            {
                // Any stiffened load, or any load above a hole, enables the overall loading height
                // dimension below.
                if (loading.HasStiffener || loading.AboveHole)
                {
                    hasWarrning = true;
                }

                var yNext = yPos + loading.Height;
                DrawXXXDimension(yPos, yNext);
                yPos = yNext;
            }

            // That overall dimension appears only for suspended cladding with an eaves beam,
            // matching the validator's credited first-load rule. It uses a larger offset and gap
            // so it clears the per-load dimensions.
            if (hasWarrning && _geometry.HasEavesBeam && _claddingType == WallCladdingType.Suspended)
            {
                var dim = CreateDimension(new Point(_width + MainColumnWidth, 0), new Point(_width + MainColumnWidth, _geometry.WallLoadingHeight),
                90, DimTextPosition.Below, _geometry.WallLoadingHeight, null, ignoreBound: true);
                dim.Gap = 60;
            }
        }

        private void DrawXXXDimension(double yStart, double yEnd)
        {
            double dist = yEnd - yStart;
            CreateDimension(new Point(_width + MainColumnWidth, yStart), new Point(_width + MainColumnWidth, yEnd),
                60, DimTextPosition.Below, dist, ignoreBound: true);
        }

        private Dimension2D CreateDimension(Point start, Point end, double offset, DimTextPosition pos, double value, Action<double> handler = null, bool ignoreBound = false, bool error = false)
        {
            Binding modelBinding = null;
            var b = Brushes.Black;
            // A dimension can be edited only when it has a handler and the scene is not a report;
            // only editable ones get the blue text brush.
            if (handler != null && !_isReport)
            {
                var bind = new DimensionBindingClass() { Value = value };
                // Each change to the bound value calls the handler, which updates the geometry.
                bind.PropertyChanged += (sender, e) => handler(bind.Value);
                modelBinding = new Binding(nameof(bind.Value))
                {
                    Converter = UnitConverters.GLConverter,
                    Source = bind
                };
                b = DimensionsBrush;
            }

            // Error highlighting takes precedence over the blue text of an editable dimension.
            if (error)
            {
                b = Brushes.Red;
            }

            // The line pen stays black in every state; only the text brush changes.
            var pen = new Pen(Brushes.Black, .4);

            return (Dimension2D)AddDimension(start, end, offset, false, pos, text: modelBinding, font: null,
                fontSize: DimensionsFontSize, stroke: pen, brush: b, margin: null,
                ends: DimEndings.BothClosed, format: null, renderSpecification: SceneItemRenderSpecification.None,
                format2: "", unitDifferene: true, ignoreBound: ignoreBound);
        }
    }
}
