/*
 * Builds two bending-moment diagrams for the beam selected by the current load effect and adds
 * them to the 3D data model. The diagrams come from the internal forces of the active load case,
 * and the items drawn by the previous run are removed first. For each matching force-on-segment
 * record, the first diagram plots My against shear Qz in rotation 0. The second plots Mz against
 * shear Qy, turned by π/2. Each diagram is a straight line of two or three points, with a middle
 * point where the moment crosses zero. After all diagrams exist, they share one scale derived from
 * the largest absolute value, then go into both the target and the cache.
 */
namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
  using System;
  using System.Collections.Generic;
  using CI.Common.UnitConverters;
  using CI.DataModel;
  using CI.Geometry3D;
  using SyneLin.Connections;
  using SyneLin.Connections.Commands;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Model;
  using SyneLin.ConnectionPresenter;
  using SyneLin.Presentation.Scene3D;

  /// <summary>
  /// Add load diagram task.
  /// </summary>
  internal class AddLoadDiagram : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AddLoadDiagram"/> class.
    /// </summary>
    public AddLoadDiagram()
    {
    }

    /// <summary>
    /// Executes task.
    /// </summary>
    /// <param name="source">Soource Connection repository.</param>
    /// <param name="setup">Scene builder setup.</param>
    /// <param name="target">Target datamodel.</param>
    /// <param name="cache">Reference data cache.</param>
    public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
    {
      // Items added by the previous run are taken out of the model before anything else, so a
      // re-run replaces diagrams rather than stacking them. This also happens when the method
      // later returns with no load case.
      if (cache.Count > 0)
      {
        target.RemoveDataElements(cache);
        cache.Clear();
      }

      // The selected load effect decides which beam is drawn. Its BeamId is an operation id, which
      // is mapped to the model beam's Id. If the effect is not in Forces, beamSegmentId stays 0
      // and forces stays null, so only segments with id 0 can match below.
      IConnectionModel connectionModel = source.ConnectionOperations.ConnectionModel;
      ConnectionCalcCase loadCase = source.GetLoadCase(setup.DrawSetup.ActualIdLoadCase);
      int beamSegmentId = 0;
      InternalForcesData forces;
      if (source.DataWs.Forces.TryGetValue(setup.DrawSetup.ActualIdOfLoadEffect, out forces))
      {
        beamSegmentId = connectionModel.BeamByOperationId(forces.BeamId).Id;
      }

      if (loadCase == null)
      {
        return;
      }

      bool column = source.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.ColumnSpliceAnalysis;

      List<Diagram3DDataVM> addedDatams = new List<Diagram3DDataVM>();
      // dbDefMax starts at 1.0 and only grows, up to the largest absolute diagram value over all
      // diagrams. It fixes the shared scale at the end.
      double dbDefMax = 1.0;

      foreach (InternalForceOnSegmentData segment in loadCase.ForcesOnSegments)
      {
        // Only segments of the selected beam count, and only when that beam exists in the
        // connection model as a non-null ConnectedBeam.
        if (segment != null && segment.BeamSegmentId == beamSegmentId && segment != null && connectionModel.Beams.TryGetValue(segment.BeamSegmentId, out IConnectedBeam beamSegment) && beamSegment != null)
        {
          if (!(beamSegment is ConnectedBeam beam))
          {
            continue;
          }

          // pos, taken from this value, shifts every moment value along the line. By default it is
          // the absolute force position. For BeamSegment it is the computed position, but only
          // when an effect was found. For IntersectionPoint it is 0.
          double beamCPToForcePos = beam.ForcesAbsPosition;
          if (beam.ForcesIn == ForcesIn.BeamSegment && forces != null)
          {
            // It is centric force effect - isn't absolute position
            beamCPToForcePos = ConnectionEditorTools.CalcForcesPosition(forces.BeamId, connectionModel).Value;
          }
          else if (beam.ForcesIn == ForcesIn.IntersectionPoint)
          {
            // It is IP force effect. In this case always relative to BeamSegment MemberAxis.CP
            beamCPToForcePos = 0;
          }

          // The support code drives the filter below. Outside column splice analysis, code 3 drops
          // both positions, while codes 1 and 2 drop only position 0 and position 1 respectively.
          IBeamProperties props = beam.GetBeamProperties();

          // no diagrams for edge supports
          // in case of column splice, it is possible to see all diagrams at all places
          if (column
          || !((props.SupportCode == 1 && segment.Position == 0) // load at the first beam - start location
             || (props.SupportCode == 2 && segment.Position == 1) // load at the last beam - end location
             || (props.SupportCode == 3))) // load at the double beam - both locations
          {
            // The first diagram uses My and Qz and lies in the local plane at rotation 0. Its
            // points are in reference-line length units, measured from the line start.
            Diagram3DDataVM datam = new Diagram3DDataVM();
            datam.BaseLineGeometry = beam.ReferenceLine;
            datam.Offset = 0.0;
            datam.PrintLabelForMaxExtreme = true;
            datam.PrintLabelForMinExtreme = true;
            datam.Scale = 1.0;
            datam.UnitConverter = new BendMomentConverter();
            datam.Values = new List<Diagram3DDataVM.ValueOnXPosition>();
            datam.Rotation = 0.0;
            datam.SingleLCS = beam.LCS;
            double beamPos = beam.PositionOnRefLine;
            // fromPos is the far end of the line as a fraction: 1, or 0 when the beam sits at the
            // line end (above 0.999).
            double fromPos = 1.0;
            if (beam.PositionOnRefLine > 0.999)
            {
              fromPos = 0;
            }

            double beamWidth = GeomOperation.GetLength(datam.BaseLineGeometry);
            double width = beamWidth;
            double parzero = 0;
            double pos = beamCPToForcePos; // position on curve [m]

            // True when the beam lies strictly inside its reference line. The diagram then covers
            // only the part on the segment's side, and width shrinks to that part's length.
            bool orientOnBeamPart = beamPos > 0.01 && beamPos < 0.999;

            // parzero is the fraction of width, from the beam position, at which the linear moment
            // reaches zero. When |Qz| is at most 1e-6 it stays 0, so the middle point is dropped
            // and the line joins just the two end values.
            if (Math.Abs(segment.Qz) > 0.000001)
            {
              // My = Qz * x + Mo => x = (My - Mo) / Qz
              parzero = segment.Position == 0 ? ((-segment.My / -segment.Qz) + pos) / beamWidth : ((-segment.My / segment.Qz) + pos) / beamWidth;

              if (orientOnBeamPart)
              {
                if (segment.Position == 0)
                {
                  width *= beamPos;
                  parzero = ((-segment.My / -segment.Qz) + pos) / width;
                  fromPos = 0;
                }
                else
                {
                  width *= 1 - beamPos;
                  parzero = ((-segment.My / segment.Qz) + pos) / width;
                }
              }

              // A zero crossing outside the drawn part is clamped to 0 or 1. The (1e-6, 0.99999)
              // checks below then leave out the middle point.
              if (parzero > 1.0)
              {
                parzero = 1.0;
              }

              if (parzero < 0.0)
              {
                parzero = 0.0;
              }
            }

            // Worked example with L=4, beamPos=0.5, pos=0, My=2, Qz=4. Here width=2 and
            // parzero=(2/4)/2=0.25. This gives points at x=2 with value 2, at x=1.5 with value 0,
            // and at x=0 with value -6, and each value is then negated.
            if (orientOnBeamPart && segment.Position == 0)
            {
              double opak = -1.0;

              fromPos = 0;

              Diagram3DDataVM.ValueOnXPosition hodnota3 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = beamPos * beamWidth,
                Value = segment.My + (segment.Qz * pos)
              };
              Diagram3DDataVM.ValueOnXPosition hodnota1 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = (beamPos * beamWidth) - (parzero * width),
                Value = segment.My - (segment.Qz * ((parzero * width) - pos))
              };
              Diagram3DDataVM.ValueOnXPosition hodnota2 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = fromPos * beamWidth,
                Value = segment.My - (segment.Qz * (((beamPos - fromPos) * beamWidth) - pos))
              };

              hodnota1.Value = hodnota1.Value * opak;
              hodnota2.Value = hodnota2.Value * opak;
              hodnota3.Value = hodnota3.Value * opak;

              datam.Values.Add(hodnota3);
              // The zero point is added only when it falls strictly inside the part. This keeps
              // the points in order along x without a duplicate at an end.
              if (parzero > 1e-6 && parzero < 0.99999)
              {
                datam.Values.Add(hodnota1);
              }

              datam.Values.Add(hodnota2);
            }

            // For a beam at either end of the line, x is mirrored as L minus the offset, and My
            // enters negated. Substituting parzero*width = My/Qz + pos into the middle value gives
            // exactly 0.
            if (segment.Position == 0 && !orientOnBeamPart)
            {
              Diagram3DDataVM.ValueOnXPosition hodnota1 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = beamWidth - (beamPos * beamWidth),
                Value = -segment.My - (segment.Qz * pos)
              };
              Diagram3DDataVM.ValueOnXPosition hodnota2 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = beamWidth - (beamPos * beamWidth) + (parzero * width),
                Value = -segment.My + (segment.Qz * ((parzero * width) - pos))
              };
              Diagram3DDataVM.ValueOnXPosition hodnota3 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = beamWidth - (fromPos * beamWidth),
                Value = -segment.My + (segment.Qz * (((beamPos - fromPos) * beamWidth) - pos))
              };

              datam.Values.Add(hodnota1);
              if (parzero > 1e-6 && parzero < 0.99999)
              {
                datam.Values.Add(hodnota2);
              }

              datam.Values.Add(hodnota3);
            }

            // For the other position, the line runs from beamPos*L toward fromPos*L. The middle
            // point lies parzero*width past the beam position, and its value is zero by
            // construction.
            if (segment.Position != 0)
            {
              Diagram3DDataVM.ValueOnXPosition hodnota1 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = beamPos * beamWidth,
                Value = segment.My - (segment.Qz * pos)
              };
              Diagram3DDataVM.ValueOnXPosition hodnota2 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = (parzero * width) + (beamPos * beamWidth),
                Value = segment.My + (segment.Qz * ((parzero * width) - pos))
              };
              Diagram3DDataVM.ValueOnXPosition hodnota3 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = fromPos * beamWidth,
                Value = segment.My + (segment.Qz * (((fromPos - beamPos) * beamWidth) - pos))
              };

              datam.Values.Add(hodnota1);
              if (parzero > 1e-6 && parzero < 0.99999)
              {
                datam.Values.Add(hodnota2);
              }

              datam.Values.Add(hodnota3);
            }

            addedDatams.Add(datam);

            // The second diagram repeats the steps for Mz and Qy, rotated by π/2 into the other
            // local plane. beamPos, fromPos, width, parzero and pos are all reset, because the
            // first diagram changed them.
            Diagram3DDataVM datam2 = new Diagram3DDataVM();
            datam2.BaseLineGeometry = beam.ReferenceLine;
            datam2.Offset = 0.0;
            datam2.PrintLabelForMaxExtreme = true;
            datam2.PrintLabelForMinExtreme = true;
            datam2.Scale = 1.0;
            datam2.UnitConverter = new BendMomentConverter();
            datam2.Values = new List<Diagram3DDataVM.ValueOnXPosition>();
            datam2.Rotation = Math.PI / 2.0;
            datam2.SingleLCS = beam.LCS;
            beamPos = beam.PositionOnRefLine;
            fromPos = 1.0;
            if (beam.PositionOnRefLine > 0.999)
            {
              fromPos = 0;
            }

            beamWidth = GeomOperation.GetLength(datam2.BaseLineGeometry);
            width = beamWidth;
            parzero = 0;
            pos = beamCPToForcePos; // position on curve [m]
            // opak2 is 1 when the beam starts the reference line and -1 otherwise. It is applied
            // only in the position-0, not-inside branch below.
            double opak2 = CI.Extension.IsEqual(beam.PositionOnRefLine, 0, 1e-10) ? 1 : -1;

            orientOnBeamPart = beamPos > 0.01 && beamPos < 0.999;

            // The signs are the reverse of the My/Qz case: position 0 uses -Mz/Qy, and the other
            // position uses Mz/Qy.
            if (Math.Abs(segment.Qy) > 0.000001)
            {
              parzero = segment.Position == 0 ? ((-segment.Mz / segment.Qy) + pos) / beamWidth :
              ((-segment.Mz / -segment.Qy) + pos) / beamWidth;

              if (orientOnBeamPart)
              {
                if (segment.Position == 0)
                {
                  width *= beamPos;
                  parzero = ((-segment.Mz / segment.Qy) + pos) / width;
                  fromPos = 0;
                }
                else
                {
                  width *= 1 - beamPos;
                  parzero = ((-segment.Mz / -segment.Qy) + pos) / width;
                }
              }

              if (parzero > 1.0)
              {
                parzero = 1.0;
              }

              if (parzero < 0.0)
              {
                parzero = 0.0;
              }
            }

            if (orientOnBeamPart && segment.Position == 0)
            {
              double opak = -1.0;
              fromPos = 0;

              Diagram3DDataVM.ValueOnXPosition hodnota3 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = beamPos * beamWidth,
                Value = segment.Mz - (segment.Qy * pos)
              };
              Diagram3DDataVM.ValueOnXPosition hodnota1 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = (beamPos * beamWidth) - (parzero * width),
                Value = segment.Mz + (segment.Qy * ((parzero * width) - pos))
              };
              Diagram3DDataVM.ValueOnXPosition hodnota2 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = fromPos * beamWidth,
                Value = segment.Mz + (segment.Qy * (((beamPos - fromPos) * beamWidth) - pos))
              };

              hodnota1.Value = hodnota1.Value * opak;
              hodnota2.Value = hodnota2.Value * opak;
              hodnota3.Value = hodnota3.Value * opak;

              datam2.Values.Add(hodnota3);
              if (parzero > 1e-6 && parzero < 0.99999)
              {
                datam2.Values.Add(hodnota1);
              }

              datam2.Values.Add(hodnota2);
            }

            if (segment.Position == 0 && !orientOnBeamPart)
            {
              Diagram3DDataVM.ValueOnXPosition hodnota1 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = beamWidth - (beamPos * beamWidth),
                Value = segment.Mz - (segment.Qy * pos)
              };
              Diagram3DDataVM.ValueOnXPosition hodnota2 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = parzero * beamWidth,
                Value = segment.Mz + (segment.Qy * (((parzero * beamWidth) - pos)))
              };
              Diagram3DDataVM.ValueOnXPosition hodnota3 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = beamWidth - (fromPos * beamWidth),
                Value = segment.Mz + (segment.Qy * (((beamPos - fromPos) * beamWidth) - pos))
              };

              hodnota1.Value = hodnota1.Value * opak2;
              hodnota2.Value = hodnota2.Value * opak2;
              hodnota3.Value = hodnota3.Value * opak2;

              datam2.Values.Add(hodnota1);
              if (parzero > 1e-6 && parzero < 0.99999)
              {
                datam2.Values.Add(hodnota2);
              }

              datam2.Values.Add(hodnota3);
            }

            if (segment.Position != 0)
            {
              Diagram3DDataVM.ValueOnXPosition hodnota1 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = beamPos * beamWidth,
                Value = segment.Mz + (segment.Qy * pos)
              };
              Diagram3DDataVM.ValueOnXPosition hodnota2 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = ((parzero * width) + (beamPos * beamWidth)),
                Value = segment.Mz - (segment.Qy * ((parzero * width) - pos))
              };
              Diagram3DDataVM.ValueOnXPosition hodnota3 = new Diagram3DDataVM.ValueOnXPosition
              {
                XPos = fromPos * beamWidth,
                Value = segment.Mz - (segment.Qy * (((fromPos - beamPos) * beamWidth) - pos))
              };

              datam2.Values.Add(hodnota1);
              if (parzero > 1e-6 && parzero < 0.99999)
              {
                datam2.Values.Add(hodnota2);
              }

              datam2.Values.Add(hodnota3);
            }

            addedDatams.Add(datam2);

            // Both extremes of both diagrams feed the common maximum, so the larger of the two
            // planes sets the size of all diagrams.
            dbDefMax = Math.Max(Math.Abs(datam.GetMaxValue()), dbDefMax);
            dbDefMax = Math.Max(Math.Abs(datam.GetMinValue()), dbDefMax);

            dbDefMax = Math.Max(Math.Abs(datam2.GetMaxValue()), dbDefMax);
            dbDefMax = Math.Max(Math.Abs(datam2.GetMinValue()), dbDefMax);
          }
        }
      }

      foreach (Diagram3DDataVM item in addedDatams)
      {
        // With a shared scale of 0.2/dbDefMax, the largest |value| draws at 0.2. For example, a
        // maximum of 50 gives scale 0.004, and because dbDefMax is at least 1 the scale never
        // exceeds 0.2. Caching the items lets the next run remove them.
        item.Scale = 0.2 / dbDefMax;
        target.AddDataElement(item);
        cache.Add(item);
      }
    }
  }
}
