using Pelvilor.Common.Scene;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    /// <summary>
    /// Sketch of a building beside a taller neighbour. Geometry is built once, in the constructor,
    /// and dimension edits only write back into SnowLoad; nothing shown here redraws the sketch.
    /// </summary>
    public class ConnectedBuldingScene2D : BaseSnowSource
    {
        private readonly SnowViewModel snowLoad;
        public ConnectedBuldingScene2D(SnowViewModel snowLoad) : base()
        {
            this.snowLoad = snowLoad;
            // snowLoad must be assigned before this call because every drawing step reads
            // SnowLoad. A null argument fails on the first value read.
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
            var hEaves = SnowLoad.HEaves.Value;
            // Fixed drawing height of the wall above the eaves. The sketch never reads
            // SnowLoad.ParapetHeight.
            var parapetHeight = 6.0;
            var hStart = parapetHeight + SnowLoad.HEaves.Value;
            var span = SnowLoad.Span.Value;
            var secondStart = SnowLoad.PitchedLength.Value;
            // Vertical offset used by the hip case and, unchanged, by the default case. The gable
            // case resets it and the mono case recomputes it. All shared dimensions and the drift
            // area add it.
            var sint = Math.Atan(SnowLoad.Alpha.Value) * SnowLoad.PitchedLength.Value;
            List<(double, double)> linePts = new List<(double, double)>();
            switch (SnowLoad.ConnectedBuldingRoofType.Value)
            {
                case Pelvilor.DataModel.Snow.RoofTypes.Hip: //hip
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
                    // Both gable buildings stand on y = 0, so the shared dimensions and the drift
                    // area below start from the ground.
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
                    // Math.Tan takes radians and uses half the pitched length. For example, Alpha
                    // 0.5 and PitchedLength 10 give 0.546 × 5 ≈ 2.73.
                    sint = Math.Tan(SnowLoad.Alpha.Value) * (SnowLoad.PitchedLength.Value / 2);

                    linePts.Add((0, hStart + sint));
                    linePts.Add((0, 0 + sint));
                    // Dips to y = 0 over the last BeamWidth before the shared wall. The beam-width
                    // dimension below measures this step.
                    linePts.Add((secondStart - SnowLoad.BeamWidth.Value, 0));
                    linePts.Add((secondStart, 0 + sint));
                    linePts.Add((secondStart, hStart + sint));
                    AddPolyline(linePts, MainColumnStrokeThickness: MainColumnStrokeThickness);

                    linePts = new List<(double, double)>();
                    linePts.Add((secondStart, hEaves + sint));
                    linePts.Add((secondStart + span, hEaves + sint));
                    linePts.Add((secondStart + span, hStart + sint));
                    AddPolyline(linePts, MainColumnStrokeThickness: MainColumnStrokeThickness);

                    AddLinearDimension(
                        new Point(SnowLoad.PitchedLength.Value - SnowLoad.BeamWidth.Value, sint - 2),
                        new Point(SnowLoad.PitchedLength.Value, sint - 2),
                        25,
                        DimTextPosition.Outside,
                        SnowLoad.BeamWidth.Value,
                        new Action<double>(Proposed_Beam_Width)
                        );
                    break;
                default:
                    break;
            }

            // Placed 2 units left of the shared wall so it stays clear of the wall line.
            AddLinearDimension(new Point(SnowLoad.PitchedLength.Value - 2, 0 + sint),
                                                        new Point(SnowLoad.PitchedLength.Value - 2, hEaves + sint),
                                                        25,
                                                        DimTextPosition.Outside,
                                                        SnowLoad.HEaves.Value,
                                                        new Action<double>(Proposed_H_Eaves));

            // Both top dimensions sit 2 units above the taller wall's top.
            AddLinearDimension(new Point(0, sint + parapetHeight + hEaves + 2),
                                            new Point(SnowLoad.PitchedLength.Value, sint + parapetHeight + hEaves + 2),
                                            25,
                                            DimTextPosition.Inside,
                                            SnowLoad.PitchedLength.Value,
                                            new Action<double>(Proposed_Parapet_Height));

            AddLinearDimension(new Point(SnowLoad.PitchedLength.Value, sint + parapetHeight + hEaves + 2),
                                                        new Point(SnowLoad.PitchedLength.Value + SnowLoad.Span.Value, sint + parapetHeight + hEaves + 2),
                                                        25,
                                                        DimTextPosition.Inside,
                                                        SnowLoad.Span.Value,
                                                        new Action<double>(Proposed_Span));


            //+------[SCOPE]--------
            var o = new Point()
            {
                X = -(SnowLoad.PitchedLength.Value + SnowLoad.Span.Value) / 10,
                Y = hStart + sint
            };
            // Extends a tenth of the total width past each end. With PitchedLength 10 and Span 20,
            // the line runs from x = -3 to x = 33.
            var p = new Point()
            {
                X = (SnowLoad.PitchedLength.Value + SnowLoad.Span.Value) / 10 + SnowLoad.PitchedLength.Value + SnowLoad.Span.Value,
                Y = hStart + sint
            };
            var pline = base.AddLine(o, p, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 3));

            //+----[HEXAGON]--------------
            var startX = SnowLoad.PitchedLength.Value;
            // Drift area on the lower roof. It is hEaves/3 deep from 0.7 × span to the far wall,
            // then slopes up to the shared wall. With span 20 and hEaves 9, it is 3 deep from x +
            // 14 to x + 20.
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
            // The edit callbacks do no range check, so zero or negative values reach SnowLoad as
            // entered.
            SnowLoad.BeamWidth.Value = ProposedValue;
        }

        private void Proposed_Parapet_Height(double ProposedValue)
        {
            SnowLoad.ParapetHeight.Value = ProposedValue;

        }

        private void Proposed_Span(double ProposedValue)
        {
            SnowLoad.Span.Value = ProposedValue;

        }
        private void Proposed_H_Eaves(double ProposedValue)
        {
            SnowLoad.HEaves.Value = ProposedValue;

        }
    }
}
