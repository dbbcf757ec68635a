/*
 * Draws a universal module template as one coloured line per member, with the colour set by how
 * far the member's calculation level is below the template's highest level. Point coordinates are
 * scaled by 1000 in X and by 500 in Y, with Y mirrored about 500, and member ends are 1-based
 * indices into Points.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel.Universal;

using Point = System.Windows.Point;

namespace Pelvilor.Common.Universal
{
    internal static class UM_SimpleScene2D
    {
        private static readonly SolidColorBrush BlueBrush =
            new SolidColorBrush(Color.FromRgb(0x00, 0x80, 0xB0));
        private static readonly SolidColorBrush BlueBrushDark =
            new SolidColorBrush(Color.FromRgb(0x00, 0x50, 0x91));
        internal static Scene2D CreateScene2D(UniversalModuleBaseTemplate template)
        {
            var scene = new Scene2D();

            // Max throws on an empty Members list, so the template must have at least one member.
            var maxLevel = template.Members.Max(c => c.LevelOfCalculation);
            const double thikness = 500;
            var xPoint = thikness;
            foreach (var member in template.Members)
            {
                // BeginPoint and EndPoint are 1-based. A point (1, 0.4) maps to (1000, 500 - 200 =
                // 300).
                DrawMainBeam(scene,
                    new Point { X = template.Points[member.BeginPoint - 1].X * 2 * thikness, Y = xPoint - template.Points[member.BeginPoint - 1].Y * thikness },
                    new Point { X = template.Points[member.EndPoint - 1].X * 2 * thikness, Y = xPoint - template.Points[member.EndPoint - 1].Y * thikness },
                    member.LevelOfCalculation,
                    maxLevel,
                    false,
                    false);
            }

            // A single-member template also gets a white vertical line at X = 0 from Y = -100 to
            // 500, drawn after the member.
            if (template.Members.Count == 1) //одиночная балка
            {
                var member = template.Members[0];
                DrawMainBeam(scene,
                    new Point { X = 0, Y = -0.2 * thikness },
                    new Point { X = 0, Y = 1 * thikness },
                    member.LevelOfCalculation,
                    maxLevel,
                    false,
                    false, Brushes.White);
            }

            return scene;
        }
        private static void DrawMainBeam(Scene2D scene, Point begPoint, Point endPoint, int levelOfCalculation, int maxLevel, bool BreakBegin, bool BreakEnd, SolidColorBrush brushW = null)
        {
            var brush = brushW ?? GetColorByLevelOfCalculation(levelOfCalculation, maxLevel);
            var pen = new Pen(brush, 2);
            scene.AddLine(begPoint, endPoint, pen);
        }
        /// <summary>
        /// diff 1 and 2 give BlueBrush and diff 3 gives the darker blue. Any other diff, including
        /// 0 for members at the highest level, gives black.
        /// </summary>
        private static Brush GetColorByLevelOfCalculation(int levelOfCalculation, int maxLevel)
        {
            var diff = maxLevel - levelOfCalculation;



            switch (diff)
            {
                case 1:
                    {
                        return BlueBrush;
                    }
                case 2:
                    {
                        return BlueBrush;
                    }
                case 3:
                    {
                        return BlueBrushDark;
                    }
                default:
                    {
                        return Brushes.Black;
                    }
            }
        }
    }
}
