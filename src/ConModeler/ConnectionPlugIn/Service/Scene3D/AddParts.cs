/*
 * Rebuilds the scene items for connection parts. It first removes whatever it added on the last
 * run, using cache as the record of what it owns. It then adds each part valid for analysis, plus
 * a size label for each plate while a clipping box is active. A second pass handles plates of gap
 * beams, joint beams and negative plates, adding each one only when the current task, view and
 * selected operation command allow it. Every item added to target is also added to cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	class AddParts : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
		{
			// Removing and clearing the previous items first keeps repeated runs from stacking
			// duplicates in target.
			if (cache.Any()) //BIMsupport
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			var model = source.ConnectionOperations.ConnectionModel;
			if (model == null)
			{
				return;
			}
			foreach (var p in model.Parts)
			{
				if (p.Value.IsValidForAnalysis)
				{
					CI.DataModel.IModelItem add = p.Value as CI.DataModel.IModelItem;
					
					if (p.Value is IPlate plate)
					{
						// Negative plates are skipped here and are handled by the second pass
						// instead.
						if(plate.IsNegative()) continue;
						var bg =  source.ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(p.Value as IPlate);
						if (bg != null)
						{
							// A plate is wrapped in a BoltedPlateVM only when a fastener on one of
							// its grids has a SizeFactor above 1; otherwise the plate itself is
							// added.
							if (bg.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1)))
							{
								add = new BoltedPlateVM(plate, bg.ToList());
							}
						}

						// The label is built only when clipping is on and the workspace holds the
						// active clipping box id.
						if (setup.DrawSetup.IsClippingBox && source.DataWs.ClippingBox.ContainsKey(setup.DrawSetup.ActualClippingBoxId))
						{
							ThicknessUnitConverter pl_thick = new ThicknessUnitConverter();
							PLConverter pl_dim = new PLConverter();
							string pl_thickness = pl_thick.Convert(plate.Thickness, typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString();
							IPoint3D p1 = new Point3D();
							IPoint3D p2 = new Point3D();

							// Construct a polygon from plate region
							PolyLine3D polygon = new PolyLine3D(plate.Geometry.Outline);
							// The outline is brought into the plate's local system so that the
							// bounding box below measures in-plane extents: height is the X span
							// and width is the Y span.
							GeomOperation.TransformToLCS(plate.LCS, polygon);
							CI.Geometry2D.Region2D sketch = new CI.Geometry2D.Region2D(GeomOperation.ConvertTo2D(polygon));

							GeomOperation.GetBoundingPoints(polygon, ref p1, ref p2);

							string height = pl_dim.Convert(Math.Abs(p2.X - p1.X), typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString();
							string width = pl_dim.Convert(Math.Abs(p2.Y - p1.Y), typeof(string), null, Thread.CurrentThread.CurrentUICulture).ToString();

							// First guess
							IPoint3D txtOrigin = new Point3D((p2.X*2 + p1.X)/3, (p1.Y*2 + p2.Y)/3, plate.Thickness/4);

							// The first guess lies two thirds across in X and one third across in
							// Y, raised by a quarter of the thickness; for bounds (0,0) and
							// (300,150) it is (200,50), and if that point falls outside the
							// outline the second guess is (100,100).
							System.Windows.Point point = new System.Windows.Point(txtOrigin.X, txtOrigin.Y);
							if (!CI.Geometry2D.PointInsideRegion2D.IsInside(sketch, ref point, true, 1e-12))
							{
								// Second guess
								txtOrigin = new Point3D((p2.X + p1.X*2)/3, (p1.Y + p2.Y*2)/3, plate.Thickness/4);
							}

							// The origin was computed in local coordinates, so it is moved to
							// global coordinates before the quadrant is taken from it.
							txtOrigin = plate.LCS.TransformToGCS(txtOrigin);

							LeaderLineVM label = new LeaderLineVM
							{
								Text = "P" + pl_thickness + "/"+ height + " - " + width,
								Origin = txtOrigin,
								TypeStrategy = CI.GraphicModel.Strategy.PointStrategy.PointStrategyTypes.TopLeftAlignVertical,
								Quadrant = PresenterOperations.GetQuadrant(txtOrigin)
							};
							target.AddDataElement(label);
							cache.Add(label);
						}
					}
					target.AddDataElement(add);
					cache.Add(add);
				}
			}

			// Gap beams are those whose OperationId has the 0x40000000 bit set. Union drops
			// repeats by default equality, so a plate reached through more than one of the three
			// sources is processed once.
			var beamGaps = model.Beams.Values.Where(beam => ((beam.OperationId & 0x40000000) > 0));
			var beamPlates = beamGaps.SelectMany(b => b.Plates.Values);
			var jointsPlates = model.Beams.Values.Where(beam => ((beam.BeamType & BeamType.Joint) == BeamType.Joint))
				.SelectMany(b => b.Plates?.Values);
			var negativePlates = model.AllPlates.Values.Where(p => p.IsNegative());
			var allGapPlates = beamPlates.Union(jointsPlates).Union(negativePlates);
			foreach (var p in allGapPlates.ToList())
			{
				if (p.IsValidForAnalysis)
				{
					CI.DataModel.IModelItem add = p as CI.DataModel.IModelItem;
					var bg = source.ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(p);
					if (bg != null)
					{
						if (bg.Any(grid => grid.Fasteners.Any(fastener => fastener.Properties.SizeFactor > 1)))
						{
							add = new BoltedPlateVM(p, bg.ToList());
						}
					}

					IConnectedBeam cb = p.Assembly as IConnectedBeam;

					// In the ModelCetailer task with an operation command selected, the command's
					// parameter decides what is shown: is1 marks beam cut parameters and is2 marks
					// plate cut parameters.
					if (setup.DrawSetup.ActualTaskID == TaskIdent.ModelCetailer)
					{
						if (setup.DrawSetup.ActualIdOfOPCommand > 0)
						{
							var t = setup.DrawSetup.ActualViewType;

							bool is1 = false;
							bool is2 = false;
							long? searchedOpCommand = long.MaxValue;

							if (model.Parameters.ContainsKey((int)setup.DrawSetup.ActualIdOfOPCommand))
							{
								object p_s = model.Parameters[(int)setup.DrawSetup.ActualIdOfOPCommand];
								is1 = p_s is ICutBeamParam || p_s is ICutBeamByBeamParam;
								is2 = p_s is ICutPlateParam || p_s is ICutPlateParam2;
								if (p_s is ICutBeamParam beamParam)
									searchedOpCommand = beamParam.OperationId;
								else if (p_s is ICutBeamByBeamParam beamByBeamParam)
									searchedOpCommand = beamByBeamParam.OperationId;
								else if (p_s is ICutPlateParam plateParam)
									searchedOpCommand = plateParam.OperationId;
								else if (p_s is ICutPlateParam2 plateParam2)
									searchedOpCommand = plateParam2.OperationId;

								// Only the low 16 bits of the command's OperationId are kept, so
								// 0x40000005 gives 5. If no parameter matches, searchedOpCommand
								// stays at long.MaxValue, but is1 and is2 are then false and it is
								// never compared.
								searchedOpCommand = searchedOpCommand & 0xFFFF;
							}

							if (t == TaskIdent.ModelCetailer)
							{
								if (cb != null && cb.BeamType == BeamType.OwnerBeam && t == TaskIdent.ModelCetailer)
								{
									// The beam looked up at the command id plus 0x40000000 is
									// matched against this owner beam. On a match the plate is
									// shown; otherwise it is shown only when its masked
									// OperationId is below the command's.
									var ofCutBeamByBeam =
										model.BeamByOperationId(setup.DrawSetup.ActualIdOfOPCommand +
										                        0x40000000);
									if (ofCutBeamByBeam?.OperationId == cb.OperationId)
									{
										target.AddDataElement(add);
										cache.Add(add);
									}
									else if (is1 || is2)
									{
										if ((((cb?.OperationId) & 0xFFFF) < (searchedOpCommand & 0xFFFF)) &&
										    (cb?.OperationId) != null)
										{
											target.AddDataElement(add);
											cache.Add(add);
										}
									}
								}
								else if (p.IsNegative() && t == TaskIdent.ModelCetailer)
								{
									// A negative plate whose OperationId equals the selected
									// command is shown. When a cut command is selected, negative
									// plates with a lower OperationId are shown as well.
									if (setup.DrawSetup.ActualIdOfOPCommand == p.OperationId)
									{
										target.AddDataElement(add);
										cache.Add(add);
									}
									else if (is1 || is2)
									{
										if (p.OperationId < searchedOpCommand)
										{
											target.AddDataElement(add);
											cache.Add(add);
										}
									}
								}
								else
								{
									target.AddDataElement(add);
									cache.Add(add);
								}
							}

							else if (TemplatesTools.Exist<IConnectedBeam>(cb) &&
							         cb.BeamType != BeamType.OwnerBeam) //if basePlates cant add
							{
								target.AddDataElement(add);
								cache.Add(add);
							}
						}
						else if (TemplatesTools.Exist(cb) && cb.BeamType != BeamType.OwnerBeam)
						{
							target.AddDataElement(add);
							cache.Add(add);
						}
					}
					//3dview - cant draw base plates, can have two base plates(mainmenu->view->view configuration->base plates)
					else if (TemplatesTools.Exist(cb) && cb.BeamType != BeamType.OwnerBeam)
					{
						// In this branch and the similar ones above, only plates whose assembly is
						// an existing connected beam other than the owner beam are added.
						target.AddDataElement(add);
						cache.Add(add);
					}
				}
			}
		}
	}
}
