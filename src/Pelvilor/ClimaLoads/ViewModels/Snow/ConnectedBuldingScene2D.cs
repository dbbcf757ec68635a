/*
 * Draws a 2D side view of two adjoining buildings from a SnowViewModel: outline polylines whose
 * shape depends on the selected roof type, editable dimensions, a thick horizontal line and a blue
 * polygon over the second building. All drawing happens once, from the constructor. Each dimension
 * carries a callback that writes an edited value back into one model property, so the model is
 * both the source of the geometry and the target of edits. X runs from 0 at the first building's
 * left wall, through Width_b1, to Width_b1 + Width_b2. Y is measured from the base and shifted by
 * a roof-dependent offset.
 */
using Pelvilor.Common.Scene;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class ConnectedBuldingScene2D : BaseSnowSource
    {
        private readonly SnowViewModel snowLoad;
        public ConnectedBuldingScene2D(SnowViewModel snowLoad) : base()
        {
            this.snowLoad = snowLoad;
            // The model must be assigned before this call, because every coordinate is read from
            // SnowLoad.
            InitialisePresentation();
        }
        private SnowViewModel SnowLoad
        {
            get
            {
                return snowLoad;
            }
        }

        private void InitialisePresentation()
        {
            var hEaves = SnowLoad.HeightOfStructure;
            // The parapet height is fixed at 6.0 in scene units rather than read from the model.
            // hStart, eaves plus parapet, is the top of the walls.
            var parapetHeight = 6.0;
            var hStart = parapetHeight + SnowLoad.HeightOfStructure;
            var span = SnowLoad.Width_b2;
            var secondStart = SnowLoad.Width_b1;
            // sint is the vertical offset added to the drawing. Duopich replaces it with 0 and
            // Monopich recomputes it. Any other roof type keeps this value.
            var sint = Math.Atan(SnowLoad.RoofAngle) * SnowLoad.Width_b1;
            List<(double, double)> linePts = new List<(double, double)>();
            switch (SnowLoad.SelectedRoofType)
            {
                // The first building is drawn as an open outline: left wall top, origin, the foot
                // of the shared wall at (b1, sint), then up that wall. The second outline is its
                // eaves line plus a right wall one parapet high.
                case Pelvilor.DataModel.Snow.RoofTypes.FlatRoof: //hip
                    linePts.Add((0, hStart + sint));
                    linePts.Add((0, 0));
                    linePts.Add((secondStart, sint));
                    linePts.Add((secondStart, sint + hEaves + parapetHeight));
                    AddPolyline(linePts, MainColumnStrokeThickness: MainColumnStrokeThickness);

                    linePts = new List<(double, double)>();
                    linePts.Add((secondStart, hEaves + sint));
                    linePts.Add((secondStart + span, hEaves + sint));
                    linePts.Add((secondStart + span, hEaves + sint + parapetHeight));
                    AddPolyline(linePts, MainColumnStrokeThickness: MainColumnStrokeThickness);
                    break;
                case Pelvilor.DataModel.Snow.RoofTypes.Duopich:
                    // Resetting sint to 0 puts both buildings, and every dimension drawn after the
                    // switch, on y = 0.
                    sint = 0;
                    linePts.Add((0, hEaves + parapetHeight));
                    linePts.Add((0, 0));
                    linePts.Add((secondStart, 0));
                    linePts.Add((secondStart, hEaves + parapetHeight));
                    AddPolyline(linePts, MainColumnStrokeThickness: MainColumnStrokeThickness);

                    linePts = new List<(double, double)>();
                    linePts.Add((secondStart, hEaves + parapetHeight));
                    linePts.Add((secondStart, hEaves));
                    linePts.Add((secondStart + span, hEaves));
                    linePts.Add((secondStart + span, hEaves + parapetHeight));
                    AddPolyline(linePts, MainColumnStrokeThickness: MainColumnStrokeThickness);

                    break;
                case Pelvilor.DataModel.Snow.RoofTypes.Monopich:  //mono
                    // For example, RoofAngle 0.5 (used as radians by Math.Tan) with Width_b1 10
                    // gives tan(0.5) × 5 ≈ 2.73.
                    sint = Math.Tan(SnowLoad.RoofAngle) * (SnowLoad.Width_b1 / 2);

                    linePts.Add((0, hStart + sint));
                    linePts.Add((0, 0 + sint));
                    // This point drops to y = 0 at b1 − WidthOfStructure_b1_s, while the wall feet
                    // stay at sint.
                    linePts.Add((secondStart - SnowLoad.WidthOfStructure_b1_s, 0));
                    linePts.Add((secondStart, 0 + sint));
                    linePts.Add((secondStart, hStart + sint));
                    AddPolyline(linePts, MainColumnStrokeThickness: MainColumnStrokeThickness);

                    linePts = new List<(double, double)>();
                    linePts.Add((secondStart, hEaves + sint));
                    linePts.Add((secondStart + span, hEaves + sint));
                    linePts.Add((secondStart + span, hStart + sint));
                    AddPolyline(linePts, MainColumnStrokeThickness: MainColumnStrokeThickness);

                    // Sits 2 units below sint, spanning the width just drawn. Edits go to
                    // WidthOfStructure_b1_s.
                    CreateDimension(
                        new Point(SnowLoad.Width_b1 - SnowLoad.WidthOfStructure_b1_s, sint - 2),
                        new Point(SnowLoad.Width_b1, sint - 2),
                        25,
                        DimTextPosition.Outside,
                        SnowLoad.WidthOfStructure_b1_s,
                        new Action<double>(Proposed_Beam_Width)
                        );
                    break;
                default:
                    break;
            }

            // A vertical dimension 2 units left of the shared wall, from sint to the eaves. Edits
            // set HeightOfStructure.
            CreateDimension(new Point(SnowLoad.Width_b1 - 2, 0 + sint),
                                                        new Point(SnowLoad.Width_b1 - 2, hEaves + sint),
                                                        25,
                                                        DimTextPosition.Outside,
                                                        SnowLoad.HeightOfStructure,
                                                        new Action<double>(Proposed_H_Eaves));

            // The two width dimensions sit 2 units above the wall tops. This one spans 0..b1 and
            // its callback stores Width_b1.
            CreateDimension(new Point(0, sint + parapetHeight + hEaves + 2),
                                            new Point(SnowLoad.Width_b1, sint + parapetHeight + hEaves + 2),
                                            25,
                                            DimTextPosition.Inside,
                                            SnowLoad.Width_b1,
                                            new Action<double>(Proposed_Parapet_Height));

            // Spans b1..b1+b2. Edits set Width_b2.
            CreateDimension(new Point(SnowLoad.Width_b1, sint + parapetHeight + hEaves + 2),
                                                        new Point(SnowLoad.Width_b1 + SnowLoad.Width_b2, sint + parapetHeight + hEaves + 2),
                                                        25,
                                                        DimTextPosition.Inside,
                                                        SnowLoad.Width_b2,
                                                        new Action<double>(Proposed_Span));


            //+------[SCOPE]--------
            var o = new Point()
            {
                X = -(SnowLoad.Width_b1 + SnowLoad.Width_b2) / 10,
                Y = hStart + sint
            };
            // The line at the wall-top height overhangs each end by a tenth of the total width.
            // With b1 = 10 and b2 = 20 it runs from x = −3 to 33.
            var p = new Point()
            {
                X = (SnowLoad.Width_b1 + SnowLoad.Width_b2) / 10 + SnowLoad.Width_b1 + SnowLoad.Width_b2,
                Y = hStart + sint
            };
            var pline = base.AddLine(o, p, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 3));

            //+----[HEXAGON]--------------
            var startX = SnowLoad.Width_b1;
            // The polygon starts at the second building's left edge, at eaves height. It runs
            // across the span, drops by hEaves/3 at the far end, and returns at 0.7 × span. It
            // ends at the foot of the shared wall.
            var startY = hEaves + sint;
            var pts = new List<(double, double)>();
            pts.Add((startX + 0, startY));
            pts.Add((startX + span, startY));
            pts.Add((startX + span, startY - hEaves / 3));
            pts.Add((startX + span * 0.7, startY - hEaves / 3));
            pts.Add((startX + 0, sint));
            AddPolyline(pts, BlueBrush, 0.1, true);
        }

        //+-------------------------------------------------------------------------
        private void Proposed_Beam_Width(double ProposedValue)
        {
            // Only the Monopich dimension calls this.
            SnowLoad.WidthOfStructure_b1_s = ProposedValue;
        }

        private void Proposed_Parapet_Height(double ProposedValue)
        {
            // Called by the 0..b1 dimension; the edited value becomes Width_b1.
            SnowLoad.Width_b1 = ProposedValue;

        }

        private void Proposed_Span(double ProposedValue)
        {
            // Called by the b1..b1+b2 dimension.
            SnowLoad.Width_b2 = ProposedValue;

        }
        private void Proposed_H_Eaves(double ProposedValue)
        {
            // Called by the vertical dimension beside the shared wall.
            SnowLoad.HeightOfStructure = ProposedValue;

        }
    }
}
