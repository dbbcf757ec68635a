using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// The wind view model's side of the calculators: the wind load they are pointed at, the zone
    /// picking on the floor plans, and the peak velocity pressure of EN 1991-1-4 (4.2 - 4.5).
    /// </summary>
    public abstract partial class WindCalcBase
    {
        public WindLoad Model { get; set; }

        /// <summary>
        /// Unmarks every zone drawn on the floor plan (none while no plan is drawn).
        /// </summary>
        public void UnPickZones(Canvas canvas)
        {
            foreach (var shape in canvas?.Children.OfType<Shape>() ?? Enumerable.Empty<Shape>())
            {
                shape.Stroke = Brushes.Black;
                shape.StrokeThickness = 1;
            }
        }

        public void MarkRectangle(Shape shape) => DrawSelectedBorder(shape);

        /// <summary>
        /// Marks the zone of the floor plan whose Tag is the given zone.
        /// </summary>
        public void MarkRectangle(Canvas canvas, ZoneTypes zone)
        {
            foreach (var shape in canvas?.Children.OfType<Shape>().Where(s => s.Tag is ZoneTypes z && z == zone) ?? Enumerable.Empty<Shape>())
                DrawSelectedBorder(shape);
        }

        /// <summary>
        /// Floor plan of the gutter overhang: the zone plan of the wind load, with the overhang zone
        /// marked when the overhang is calculated.
        /// </summary>
        public virtual Canvas ZoneFloorPlanGutterOverhang(MouseButtonEventHandler eventZ1, ZoneTypes selectedZone, bool withOverhang)
        {
            var canvas = GetZoneModel(eventZ1, Model, selectedZone, ViewState.WindModule);
            if (withOverhang)
                MarkRectangle(canvas, selectedZone);
            return canvas;
        }

        /// <summary>
        /// Roughness length z0 and minimum height zmin [m] of the terrain category (EN 1991-1-4,
        /// table 4.1).
        /// </summary>
        public static Terrain SetTerain(TypeTerrain terrain) => terrain switch
        {
            TypeTerrain.T0 => new Terrain { Type = terrain.ToString(), Z0 = 0.003, Zmin = 1 },
            TypeTerrain.T1 => new Terrain { Type = terrain.ToString(), Z0 = 0.01, Zmin = 1 },
            TypeTerrain.T2 => new Terrain { Type = terrain.ToString(), Z0 = 0.05, Zmin = 2 },
            TypeTerrain.T3 => new Terrain { Type = terrain.ToString(), Z0 = 0.3, Zmin = 5 },
            _ => new Terrain { Type = terrain.ToString(), Z0 = 1.0, Zmin = 10 }
        };

        /// <summary>
        /// Terrain factor kr = 0.19 (z0 / z0,II)^0.07 (4.5).
        /// </summary>
        public static double FieldCoefficient(double z0) => 0.19 * Math.Pow(z0 / 0.05, 0.07);

        /// <summary>
        /// Basic wind velocity vb = cdir cseason vb,0 (4.1).
        /// </summary>
        public static double BaseWindSpeed(double fundamentalSpeed, double directionFactor, double seasonFactor) => directionFactor * seasonFactor * fundamentalSpeed;

        /// <summary>
        /// Roughness factor cr(z) = kr ln(z / z0) (4.4); below zmin the factor at zmin, cr(zmin).
        /// </summary>
        public static double TerrainRoughnessCoefficient(double height, Terrain terrain, double kr) => kr * Math.Log(Math.Max(height, terrain.Zmin) / terrain.Z0);

        /// <summary>
        /// Mean wind velocity vm(z) = cr(z) co(z) vb (4.3).
        /// </summary>
        public static double AverageWindSpeed(double baseWindSpeed, double roughnessFactor, double orographyFactor) => roughnessFactor * orographyFactor * baseWindSpeed;

        /// <summary>
        /// Turbulence intensity Iv(z) = kI / (co ln(z / z0)), with kI = co = 1: kr / cr(z) (4.7); z0 is
        /// the roughness length cr(z) was taken with (below zmin, Iv(zmin) as cr(zmin) gives it).
        /// </summary>
        public static double TurbulenceIntensity(double roughnessFactor, double z0, double kr) => kr / roughnessFactor;

        /// <summary>
        /// Peak velocity pressure qp(z) = (1 + 7 Iv(z)) 1/2 rho vm(z)^2 [kN/m2], rho = 1.25 kg/m3 (4.8).
        /// </summary>
        public static double MaximumDynamicPressure(double meanWindSpeed, double turbulenceIntensity) =>
            (1 + 7 * turbulenceIntensity) * 0.5 * 1.25 * meanWindSpeed * meanWindSpeed / 1000;
    }
}
