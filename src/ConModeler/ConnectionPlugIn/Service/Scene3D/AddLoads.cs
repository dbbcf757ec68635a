/*
 * Draws the end forces and moments of every segment in the active load case as point loads in the
 * 3D data model, replacing the loads drawn by the previous run. Each segment's forces are copied
 * into a LoadInPoint, which is placed just beyond the beam end along the local x axis, or near the
 * connection point when only loads are shown. It is then wrapped in a LoadInPointVM, whose
 * presentation flags depend on the segment position, the end connection, the view type and the
 * support code.
 */
namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
  using System.Collections.Generic;
  using CI.DataModel;
  using CI.Geometry3D;
  using CI.StructModel.Loading;
  using SyneLin.Connections;
  using SyneLin.Connections.Commands;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Model;
  using SyneLin.ConnectionPresenter;
  using SyneLin.Presentation.Scene3D;

  /// <summary>
  /// Add forces task.
  /// </summary>
  internal class AddLoads : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AddLoads"/> class.
    /// </summary>
    public AddLoads()
    {
    }

    /// <summary>
    /// Executes task.
    /// </summary>
    /// <param name="source">Source connection repository.</param>
    /// <param name="setup">ConSceneBuilderSetup.</param>
    /// <param name="target">Target data model.</param>
    /// <param name="cache">List of existing items.</param>
    public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
    {
      if (cache.Count > 0)
      {
        target.RemoveDataElements(cache);
        cache.Clear();
      }

      // Epsilon is the distance, along the local x axis, by which a load point is moved off the
      // beam end.
      const double Epsilon = 0.03;
      IConnectionModel connection = source.ConnectionOperations.ConnectionModel;

      if (connection == null)
      {
        return;
      }

      ConnectionCalcCase loadCase = source.GetLoadCase(setup.DrawSetup.ActualIdLoadCase);
      if (loadCase != null)
      {
        // In Connection and OrphanBeam analysis, segments of beams marked as not bearing in DataWs
        // are skipped.
        bool connectionAnalysis = source.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Connection;
        bool columnAnalysis = source.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.ColumnSpliceAnalysis;
        bool orphanAnalysis = source.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.OrphanBeam;
        foreach (InternalForceOnSegmentData segment in loadCase.ForcesOnSegments)
        {
          if (segment == null)
          {
            continue;
          }

          if (!connection.Beams.TryGetValue(segment.BeamSegmentId, out IConnectedBeam beam))
          {
            continue;
          }

          if (beam == null)
          {
            continue;
          }

          //// in case of connections, no loads for non bearing members
          if (connectionAnalysis || orphanAnalysis)
          {
            if (source.DataWs.Beams[beam.OperationId].IsBearing == false)
            {
              continue;
            }
          }

          // synchronize generetion of id: id created in ConnectionResultsTools.CreateSegmentIdToIPIdDictionary
          ILoadInPoint la = new LoadInPoint();
          // N, Qy and Qz map to Fx, Fy and Fz, and the moments map one to one. The Id packs
          // operation id and position. For example, OperationId 3 at Position 1 gives 3*1024+1 =
          // 3073, which stays unique while Position is below 1024.
          la.ImpulsDataGroup = 0;
          la.Fx = segment.N;
          la.Fy = segment.Qy;
          la.Fz = segment.Qz;

          la.Mx = segment.Mx;
          la.My = segment.My;
          la.Mz = segment.Mz;

          (la as CI.DataModel.IModelItem).Id = (beam.OperationId * 1024) + segment.Position;

          // Nejde vykreslit obraz zateze na prutu, ktery je pripojen svym pocatkem nebo koncem
          // je nutne jej v takovem pripade vykreslit na zapornou souradnici
          bool connected = beam.IsConnectedByEndPoint();

          // The offset vector is the local point (±Epsilon, 0, 0) transformed to global
          // coordinates, minus the LCS origin. This turns a local x offset into a global
          // direction.
          Matrix44 lcs = beam.LCS as Matrix44;

          IPoint3D changedOrigin = null;
          IList<IPoint3D> pointsOnLine = beam.ReferenceLine.GetPolylinePoints();

          CoordSystemByVector gLcs = new CoordSystemByVector(lcs.AxisX, lcs.AxisY, lcs.AxisZ);

          // compound prooved pozices are in (0-1) unit, but compound load positions are ijn (-Eps - Length + Eps) unit!
          if (connected)
          {
            // A beam connected by an end point always gets its load placed Epsilon backwards from
            // the last polyline point, whatever the segment position.
            IPoint3D tmp = new Point3D(-Epsilon, 0, 0);

            tmp = lcs.TransformToGCS(tmp);

            Vector3D vec = tmp.Subtract(lcs.Origin);
            changedOrigin = pointsOnLine[pointsOnLine.Count - 1].Add(vec);
          }
          else
          {
            // Otherwise position 0 lies Epsilon before the first point and the other position lies
            // Epsilon past the last point.
            if (segment.Position == 0)
            {
              IPoint3D tmp = new Point3D(-Epsilon, 0, 0);

              tmp = lcs.TransformToGCS(tmp);

              Vector3D vec = tmp.Subtract(lcs.Origin);
              changedOrigin = pointsOnLine[0].Add(vec);
            }
            else
            {
              IPoint3D tmp = new Point3D(Epsilon, 0, 0);

              tmp = lcs.TransformToGCS(tmp);

              Vector3D vec = tmp.Subtract(lcs.Origin);
              changedOrigin = pointsOnLine[pointsOnLine.Count - 1].Add(vec);
            }
          }

          if (setup.DrawSetup.Transparency == eConnectionTransparency.OnlyLoads)
          {
            // In OnlyLoads mode the point is 0.05 along local x from the beam's connection point,
            // negative for position 0. It uses a copy of the LCS with its origin moved there.
            IPoint3D vec = new Point3D(0.05, 0, 0);
            if (segment.Position == 0)
            {
              vec = new Point3D(-0.05, 0, 0);
            }

            Matrix44 mat = new Matrix44(lcs);
            mat.SetOrigin(new System.Windows.Media.Media3D.Point3D((beam).ConnectionPoint.X, (beam).ConnectionPoint.Y, (beam).ConnectionPoint.Z));

            vec = mat.TransformToGCS(vec);
            Point3D point = new Point3D(vec);
            la.Geometry = point;
          }
          else
          {
            Point3D point = new Point3D(changedOrigin);
            la.Geometry = point;
          }

          LoadInPointVM loadvm = new LoadInPointVM(la, gLcs, string.Empty);
          // Presentation is inverted for position 0 in both cases. The direction is reversed only
          // for connected beams at position 0.
          loadvm.InvertedPresentation = connected ? segment.Position == 0 : segment.Position == 0;
          loadvm.OppositeDirection = connected ? segment.Position == 0 : false;
          loadvm.Is3DArrows = false;
          loadvm.SupportedEdge = false;
          loadvm.DisplayLoadLabel = true;

          if (setup.DrawSetup.ActualViewType != ConModeler.ConnectionPlugIn.TaskIdent.SchemaAndLoads)
          {
            loadvm.IsDisabled = true;
          }

          if (beam is ConnectedBeam cbeam)
          {
            IBeamProperties pr = cbeam.GetBeamProperties();

            // For bearing ConnectedBeams, SupportedEdge is set except at position 1 with support
            // code 1. In column splice analysis, position 1 with support code 3 is also excluded.
            // The label follows DisplayLoad except for the code-1 case, and other beams keep the
            // label on.
            if (beam.IsBearingMember)
            {
              if (pr.SupportCode == 1 && segment.Position == 1)
              {
              }
              else
              {
                if (columnAnalysis && pr.SupportCode == 3 && segment.Position == 1)
                {
                }
                else
                {
                  loadvm.SupportedEdge = true;
                }

                loadvm.DisplayLoadLabel = setup.DrawSetup.DisplayLoad;
              }
            }

            loadvm.StaticBehavior = cbeam.StaticBehavior;
          }

          target.AddDataElement(loadvm);
          // Caching each view model lets the next run remove it from the target.
          cache.Add(loadvm);
        }
      }
    }
  }
}
