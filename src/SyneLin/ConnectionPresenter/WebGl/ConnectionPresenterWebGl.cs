/*
 * Builds the scene data the web viewer draws for a connection model. GetSceneData first fills a
 * ConnectionPresentModel through the private Add methods, turning beams, plates, fastener grids,
 * welds, parts, concrete blocks and mortar into model items. It then walks NewDataList, picks a
 * presenter for each item's runtime type, and adds the resulting draw entities to a DrawData as
 * selectable groups. Each Add method first removes from the target the items its cache list
 * recorded in an earlier call, then records the items it adds now. GetModelItemForPlate decides
 * whether a plate is drawn plain or as a BoltedPlateVM, and CreateMortar builds the mortar layer
 * between a base plate and its concrete block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.DataModel;
using CI.EyeshotAdapter;
using CI.EyeshotAdapter.WebDraw;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using ClipperLib;
using CI.GraphicModel.Strategy.PointStrategy;
using GALVENO.Presenter;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter.Connection;
using SyneLin.ConnectionPresenter.Presenters;
using SyneLin.ViewPortJs;
using CI.GraphicModel;
using System.Windows.Media;
using SyneLin.Connections.Data;

namespace SyneLin.ConnectionPresenter.WebGl
{
	public class ConnectionPresenterWebGl : IConnectionPresenterWebGl
	{
		/// <summary>
		/// Gets the scene data of the connection model for the web viewer
		/// </summary>
		/// <returns></returns>
		public DrawData GetSceneData(IConnectionModel connectionModel)
		{
			// The viewport is disposed when the using block ends, after drawData has been fully
			// built, so nothing returned depends on it staying open.
			using (ViewPort viewPortJs = new ViewPort())
			{
				DrawData drawData = new DrawData();
				// The palette colours and draw flags are fixed for every call; the later draw
				// calls read PaletteSetting.Members and the presenters receive the whole setup.
				ConnectionPresenterSetup setup = new ConnectionPresenterSetup();
				setup.PaletteSetting.Members = Color.FromRgb(150, 190, 240);
				setup.PaletteSetting.Plates = Color.FromRgb(50, 75, 140);
				setup.PaletteSetting.Bolts = Color.FromRgb(255, 210, 0);
				setup.PaletteSetting.Welds = Color.FromRgb(255, 210, 0);
				setup.PaletteSetting.Concrete = Color.FromRgb(180, 180, 180);
				setup.PaletteSetting.Current = Color.FromRgb(243, 110, 34);
				setup.PaletteSetting.SteelLoad = Color.FromRgb(9, 255, 0);
				// Local coordinate systems and loads are not drawn, while member labels and solids
				// are.
				setup.DrawLCS = false;
				setup.DrawMemberLabel = true;
				setup.DrawLoad = false;
				setup.DrawSolids = true;
				// Only AddMembers gets this named list; the other Add calls get fresh empty lists,
				// so their removal step never runs on this path.
				List<IModelItem> cache = new List<IModelItem>();
				ConnectionPresentModel connectionPresentModel = new ConnectionPresentModel();
				connectionPresentModel.ClearDataList();

				#region Dictionary for grouping visualization
				// Grid Id to group colour, kept across the loop so that all bolts of one grid
				// share the colour chosen for its first bolt.
				Dictionary<string, SingleColor> sessionGridColorDictionary = new Dictionary<string, SingleColor>();
				// A separate dictionary for anchor grids, so an anchor grid Id cannot pick up the
				// colour stored for a bolt grid with the same Id.
				Dictionary<string, SingleColor> sessionAnchorGridDictionary = new Dictionary<string, SingleColor>();
				#endregion
				new ConnectionModelPresenter3D(connectionPresentModel, viewPortJs, setup);
				// Each Add method gets its own cache list, so the items of every call, and
				// anything not cached, such as mortar, remain in NewDataList.
				AddMembers(connectionModel, connectionPresentModel, cache);
				AddPlates(connectionModel, connectionPresentModel, new List<IModelItem>());
				AddBolts(connectionModel, connectionPresentModel, new List<IModelItem>());
				AddWelds(connectionModel, connectionPresentModel, new List<IModelItem>());
				AddParts(connectionModel, connectionPresentModel, new List<IModelItem>());
				AddConcreteBlock(connectionModel, connectionPresentModel, new List<IModelItem>());
				AddStiffeningMembers(connectionModel, connectionPresentModel, new List<IModelItem>());
				// Each item is matched by its runtime type in the order of the branches below, and
				// the first matching branch wins; an item of a type not tested here adds nothing
				// to drawData.
				foreach (IModelItem item in connectionPresentModel.NewDataList)
				{
					// Reset for every item, so a colour carries over from one item to another only
					// through the two grid dictionaries.
					SingleColor groupColor = null;
					if (item is ConnectedBeam connectedBeam)
					{
						// The beam body, its plates and its rod entity all use this one group,
						// keyed by the beam Id.
						Selected visGroup = new Selected
						{
							Id = connectedBeam.Id.ToString(),
							Type = new SelectedTypeMember(),
						};
						IDrawEntity drawEntity = null;
						// A rod beam is drawn by RodPresenter alone, without its plates.
						if (connectedBeam.IsRod())
						{
							var ro = new RodPresenter(setup, connectedBeam);
							drawEntity = ro.PrepareDrawEntity();
						}
						else
						{
							// Create plates
							foreach (KeyValuePair<int, IPlate> keyValuePair in connectedBeam.Plates)
							{
								PlatePresenter platePresenter = new PlatePresenter(setup, keyValuePair.Value, true);
								drawEntity = platePresenter.PrepareDrawEntity();
								// Create group based on selected and add it to dictionary
								// Create DrawEntities from drawPolyLines
								Draw3DObjects.CreateGroupFromDrawEntity(visGroup, 1, drawData, ref groupColor, drawEntity, setup.PaletteSetting.Members, true, false);
							}
						}

						// For a rod, this is the only place its RodPresenter entity is added to
						// the member group.
						Draw3DObjects.CreateGroupFromDrawEntity(visGroup, 1, drawData, ref groupColor, drawEntity, setup.PaletteSetting.Members, false, false);
							
						// Create connectedBeam
						var beamPresenter = new ConnectedBeamPresenter(setup, connectedBeam);
						drawEntity = beamPresenter.PrepareDrawEntity();
						// Create group based on selected and add it to dictionary
						// Create DrawEntities from drawPolyLines
						Draw3DObjects.CreateGroupFromDrawEntity(visGroup, 1, drawData, ref groupColor, drawEntity, setup.PaletteSetting.Members, false, false);
					}
					else if (item is BeamSegmentStub beamSegmentStub)
					{
						// Stub plates are grouped under the stub's Id and drawn in black rather
						// than in the member colour.
						var visGroup = new Selected
						{
							Id = beamSegmentStub.Id.ToString(),
							Type = new SelectedTypeMember(),
						};
						foreach (KeyValuePair<int, IPlate> keyValuePair in beamSegmentStub.Plates)
						{
							PlatePresenter platePresenter = new PlatePresenter(setup, keyValuePair.Value, true);
							IDrawEntity drawEntity = platePresenter.PrepareDrawEntity();
							// Create group based on selected and add it to dictionary
							// Create DrawEntities from drawPolyLines
							Draw3DObjects.CreateGroupFromDrawEntity(visGroup, 1, drawData, ref groupColor, drawEntity, Colors.Black, true, true);
						}

						// Create connectedBeam
						var beamPresenter = new ConnectedBeamPresenter(setup, beamSegmentStub);
						IDrawEntity beamEntity = beamPresenter.PrepareDrawEntity();
					}
					else if (item is Plate plate)
					{
						// A beam-owned plate is still drawn here when it carries the
						// ConnectingElement flag.
						if (plate.Assembly is IConnectedBeam beam && !plate.PartType.HasFlag(ConnectionPartType.ConnectingElement))
						{
							// Do nothing, the plate belongs to the beam and is drawn with it
							continue;
						}

						// Create plate
						PlatePresenter platePresenter = new PlatePresenter(setup, plate, true);

						IDrawEntity drawEntity = platePresenter.PrepareDrawEntity();
						var visGroup = new Selected
						{
							Id = plate.UniqueId.ToString(),
							Type = new SelectedTypePlate(),
						};

						// All three tests must hold: a plate with default part type, UniqueId 0
						// and concrete material.
						if (plate.PartType == default(ConnectionPartType) &&
						    plate.UniqueId == 0 &&
						    plate.Material is MaterialConcrete)
						{
							// Embedded CB is created as of Plate type, but it needs to be isolated from all other object (don't allow complete hiding)
							visGroup = null;
						}					

						// Create group based on selected and add it to dictionary
						// Create DrawEntities from drawPolyLines
						Draw3DObjects.CreateGroupFromDrawEntity(visGroup, 1, drawData, ref groupColor, drawEntity, Colors.Black, true, true);
					}
					else if (item is BoltedPlateVM boltedPlate)
					{
						if (boltedPlate.BoltedPlate.Assembly is IConnectedBeam beam)
						{
							// Do nothing, Plate is Bolted plate and it will be drawn as plate with holes
							continue;
						}
							
						// Create plate
						PlatePresenter platePresenter = new PlatePresenter(setup, boltedPlate.BoltedPlate, true);
						// The entity comes from the decorator, which receives both the plate
						// presenter and the fasteners held by the BoltedPlateVM.
						SlottedHoleDecorator slottedHoleDecorator = new SlottedHoleDecorator(platePresenter, boltedPlate.Fasteners);

						IDrawEntity drawEntity = slottedHoleDecorator.PrepareDrawEntity();
						var visGroup = new Selected
						{
							Id = boltedPlate.BoltedPlate.UniqueId.ToString(),
							Type = new SelectedTypePlate(),
						};
							
						// Create group based on selected and add it to dictionary
						// Create DrawEntities from drawPolyLines
						Draw3DObjects.CreateGroupFromDrawEntity(visGroup, 1, drawData, ref groupColor, drawEntity, Colors.Black, true, true);
					}
					else if (item is BoltVM bolt)
					{
						// Create bolt
						BoltPresenter boltPresenter = new BoltPresenter(setup, bolt);
						IDrawEntity drawEntity = boltPresenter.PrepareDrawEntity();
						var visGroup = new Selected
						{
							Id = bolt.Bolt.UniqueId.ToString(),
							Type = new SelectedTypeBoltGrid(),
						};

						// A bolt belonging to a BoltGrid is grouped under the grid Id instead of
						// its own Id, so every bolt of the grid selects as one group.
						if (bolt.Grid != null && bolt.Grid is BoltGrid boltGrid)
						{
							visGroup.Id = boltGrid.Id.ToString();

							// For grid 7 with three bolts, the first bolt finds nothing under "7",
							// draws, and its resulting groupColor is stored under "7"; the second
							// and third bolts then start from that stored colour.
							if (sessionGridColorDictionary.TryGetValue(boltGrid.Id.ToString(), out var color))
							{
								groupColor = color;
							}
						}

						// Create group based on selected and add it to dictionary
						// Create DrawEntities from drawPolyLines
						Draw3DObjects.CreateGroupFromDrawEntity(visGroup, 1, drawData, ref groupColor, drawEntity, Colors.Black, true, true);
						if (bolt.Grid != null && bolt.Grid is BoltGrid)
						{
							// Stores whatever value the draw call left in groupColor through its
							// ref parameter.
							sessionGridColorDictionary[visGroup.Id] = groupColor != null ? groupColor : null;
						}
						
					}
					else if (item is IWeld weld)
					{
						// Create weld
						IPresenter presenter = weld.WeldType.HasFlag(WeldTypeCode.Intermittent) 
							? new IntermittentWeldPresenter(setup, weld, false)
							: new WeldPresenter(setup, weld, false);
						// The Intermittent flag in WeldType chooses IntermittentWeldPresenter; any
						// other weld uses WeldPresenter.
						IDrawEntity drawEntity = presenter.PrepareDrawEntity();
						var visGroup = new Selected
						{
							Id = weld.UniqueId.ToString(),
							Type = new SelectedTypeWeld(),
						};
						// Create DrawEntities from drawPolyLines
						Draw3DObjects.CreateGroupFromDrawEntity(visGroup, 1, drawData, ref groupColor, drawEntity, Colors.Black, true, true);
					}
					else if (item is AnchorVM anchor)
					{
						// Create anchor
						AnchorPresenter anchorPresenter = new AnchorPresenter(setup, anchor);
						IDrawEntity drawEntity = anchorPresenter.PrepareDrawEntity();
						var visGroup = new Selected
						{
							Id = anchor.Anchor.UniqueId.ToString(),
							Type = new SelectedTypeBoltGrid()
						};

						// Same grid grouping and colour sharing as for bolts, but keyed in the
						// anchor dictionary.
						if (anchor.Grid != null && anchor.Grid is AnchorGrid anchorGrid)
						{
							visGroup.Id = anchorGrid.Id.ToString();

							if (sessionAnchorGridDictionary.TryGetValue(anchorGrid.Id.ToString(), out var color))
							{
								groupColor = color;
							}
						}

						// Create group based on selected and add it to dictionary
						// Create DrawEntities from drawPolyLines
						Draw3DObjects.CreateGroupFromDrawEntity(visGroup, 1, drawData, ref groupColor, drawEntity, Colors.Black, true, true);
						if (anchor.Grid != null && anchor.Grid is AnchorGrid)
						{
							sessionAnchorGridDictionary[visGroup.Id] = groupColor != null ? groupColor : null;
						}

					}
					else if (item is ConcreteBlockVM concreteBlock)
					{
						// Create ConcreteBlock
						PlatePresenter platePresenter = new PlatePresenter(setup, concreteBlock.Geometry, true);
						IDrawEntity drawEntity = platePresenter.PrepareDrawEntity();

						// Create group based on selected and add it to dictionary
						// Create DrawEntities from drawPolyLines
						Draw3DObjects.CreateGroupFromDrawEntity(null, 1, drawData, ref groupColor, drawEntity, Colors.Black, true, true);
					}
					else if (item is PinVM pin)
					{
						// Create pin
						PinPresenter pinPresenter = new PinPresenter(setup, pin);
						IDrawEntity drawEntity = pinPresenter.PrepareDrawEntity();
						var visGroup = new Selected
						{
							Id = pin.Pin.UniqueId.ToString(),
							Type = new SelectedTypePin(),
						};

						// Pins are grouped under their grid Id when they have a grid, but no
						// colour is remembered between pins.
						if (pin.Grid != null)
						{
							visGroup.Id = pin.Grid.Id.ToString();
						}

						// Create group based on selected and add it to dictionary
						// Create DrawEntities from drawPolyLines
						Draw3DObjects.CreateGroupFromDrawEntity(visGroup, 1, drawData, ref groupColor, drawEntity, Colors.Black, true, true);
					}
				}
				return drawData;
			}
		}

		private static void AddMembers(IConnectionModel connectionModel, IDataModel target, List<IModelItem> cache)
		{
			// Removing the items recorded in an earlier call before re-adding avoids having the
			// same members twice in the target when the list is reused.
			if (cache.Any())
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			var beams = connectionModel?.Beams;

			foreach (var item in beams)
			{
				var beam = item.Value;
				// Only beams of type ConnectedBeam are added here; every beam is added again by
				// AddStiffeningMembers.
				if (beam.BeamType == BeamType.ConnectedBeam)
				{
					target.AddDataElement(beam as IModelItem);
					cache.Add(beam as IModelItem);
				}
			}
		}
		private static void AddPlates(IConnectionModel connectionModel, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Any())
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			foreach (var beam in connectionModel.Beams.Values)
			{
				// Local stubs are skipped entirely, as are invalid beams, beams whose OperationId
				// has the Original bit, and fictitious beams; the plates of the last two kinds are
				// added by AddParts instead.
				if (beam.BeamType != BeamType.LocalStub)
				{
					if (!beam.IsValidForAnalysis)
					{
						continue;
					}

					if ((beam.OperationId & (int)ConnectionPartType.Original) > 0)
					{
						continue;
					}

					// The test needs every bit of Fictitious to be set in BeamType, not just one
					// of them.
					if (((int)beam.BeamType & (int)BeamType.Fictitious) == (int)BeamType.Fictitious)
					{
						continue;
					}

					foreach (IPlate plate in beam.Plates.Values)
					{
						var item = GetModelItemForPlate(connectionModel, plate);
						// The plate has a fastening and it has to be present as instance of BoltedPlateVM
						target.AddDataElement(item);
						cache.Add(item);
					}
					// Each solid of the beam is added as a model item next to its plates.
					foreach (ISolidBlock solid in beam.Solids)
					{
						var solidItem = solid as IModelItem;
						target.AddDataElement(solidItem);
						cache.Add(solidItem);
					}
				}
			}
		}

		/// <summary>
		/// Returns the plate itself unless some fastener of a grid on the plate has a slotted hole
		/// on this plate's UniqueId; then it returns a BoltedPlateVM holding all grids found on the
		/// plate.
		/// </summary>
		private static IModelItem GetModelItemForPlate(IConnectionModel connectionModel, IPlate plate)
		{
			IModelItem item = plate as IModelItem;
			var fastenerGridsOnPlate = connectionModel.GetFastenerGridsOnPlate(plate);
			if (fastenerGridsOnPlate != null)
			{
				// The query is lazy, and Any below stops at the first slotted hole found, so the
				// remaining fasteners are not examined.
				var targetGrids = fastenerGridsOnPlate
					.SelectMany(
						grid => grid.Fasteners.Select(
							fastener => fastener.GetSlottedHoleByPlateId(plate.UniqueId)))
					.Where(sh => sh is not null)
					.Where(sh => sh.IsSlottedHole());
				if (targetGrids.Any())
				{
					item = new BoltedPlateVM(plate, fastenerGridsOnPlate.ToList());
				}
			}
			return item;
		}

		private static void AddBolts(IConnectionModel connectionModel, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Any())
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			// we want just ConnectorGrids - no rods as myBolts
			foreach (IFastenerGrid fastenerGrid in connectionModel.ConnectorGrids.Values)
			{
				if (!fastenerGrid.IsValidForAnalysis)
				{
					continue;
				}

				// A valid grid with no original fasteners also gets a ContactPlaneVM; it still
				// goes on to the bolt or anchor handling below.
				if (!fastenerGrid.OriginalFasteners.Any())
				{
					ContactPlaneVM contactPlaneVM = new ContactPlaneVM(fastenerGrid);
					target.AddDataElement(contactPlaneVM);
					cache.Add(contactPlaneVM);
				}

				// need to draw subsqueqntly with LeaderLine
				if (fastenerGrid is IBoltGrid)
				{
					// The leader line is anchored at the first bolt's position in the grid, offset
					// along the grid's local Z by -0.6 times the thickness of the first connected
					// part's plate: for a 20 mm plate the origin is at z = -12 in grid coordinates
					// before transforming to global.
					IBolt bolt = fastenerGrid.Fasteners.FirstOrDefault() as IBolt;
					if (bolt is not null)
					{
						var cps = fastenerGrid.ConnectedParts;
						Point p = new System.Windows.Point(bolt.PositionInGrid.X, bolt.PositionInGrid.Y);
						var loc = fastenerGrid.LCS.TransformToGCS(new Point3D(
							p.X, p.Y, -cps.First().Plate.Thickness * 0.6));
						// The text joins the fastener count and the assembly name, for example
						// "4x" followed by the assembly name for a grid of four bolts.
						LeaderLineVM leader = new LeaderLineVM
						{
							Text = $"{fastenerGrid.Fasteners.Count}x{fastenerGrid.FastenerProperties.BoltAssemblyName}",
							Origin = loc,
							TypeStrategy = PointStrategyTypes.LeftTop | PointStrategyTypes.Bottom,
							Quadrant = PresenterOperations.GetQuadrant(loc)
						};
						target.AddDataElement(leader);
						cache.Add(leader);
					}

					// Every bolt becomes its own BoltVM, which keeps the grid so GetSceneData can
					// group bolts by grid.
					foreach (IBolt boltItem in fastenerGrid.Fasteners)
					{
						IModelItem modelItem = new BoltVM(fastenerGrid, boltItem);

						target.AddDataElement(modelItem);
						cache.Add(modelItem);
					}
				}
				else if (fastenerGrid is IAnchorGrid anchorGrid)
				{
					foreach (IAnchor anchor in fastenerGrid.Fasteners)
					{
						// The leader starts from the first anchor, shifted in X by half the
						// diagonal head diameter, at a height of head thickness plus washer
						// thickness plus half the block thickness: with 10, 5 and a 400 mm block
						// this gives z = 215.
						if (fastenerGrid.Fasteners.FirstOrDefault() is IAnchor firstAnchor)
						{
							// Uses the plate of the grid's first connected part as the concrete
							// block for the height.
							var concreteBlock = fastenerGrid.ConnectedParts[0].Plate;

							Point p = new System.Windows.Point(
								firstAnchor.PositionInGrid.X + anchorGrid.FastenerProperties.DiagonalHeadDiameter / 2.0,
								firstAnchor.PositionInGrid.Y);
							var loc = fastenerGrid.LCS.TransformToGCS(new Point3D(
								p.X, p.Y, anchorGrid.FastenerProperties.HeadThickness + anchorGrid.FastenerProperties.WasherThickness + concreteBlock.Thickness * 0.5));
							LeaderLineVM leader = new LeaderLineVM
							{
								Text = $"{fastenerGrid.Fasteners.Count}x{fastenerGrid.FastenerProperties.BoltAssemblyName}",
								Origin = loc,
								TypeStrategy = PointStrategyTypes.LeftTop | PointStrategyTypes.Bottom,
								Quadrant = PresenterOperations.GetQuadrant(loc)
							};
							target.AddDataElement(leader);
							cache.Add(leader);
						}
						IModelItem modelItem = new AnchorVM(fastenerGrid, anchor);

						target.AddDataElement(modelItem);
						cache.Add(modelItem);
					}

					// Mortar is created only for a base-plate contact of type Mortar, and a null
					// result from CreateMortar adds nothing.
					if (anchorGrid.BasePlateContact != null && anchorGrid.BasePlateContact.Type == BasePlateContactType.Mortar)
					{
						var mortar = CreateMortar(anchorGrid.BasePlate, anchorGrid.ConcreteBlock, anchorGrid.BasePlateContact);
						if (mortar != null)
						{
							target.AddDataElement(mortar);
						}
					}
				}
			}
		}
		private static void AddWelds(IConnectionModel connectionModel, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Count > 0)
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			foreach (IWeld weld in connectionModel.Welds.Values)
			{
				// Null entries in the weld dictionary are skipped.
				if (weld != null)
				{
					var item = weld as IModelItem;
					target.AddDataElement(item);
					cache.Add(item);
				}
			}
		}
		private static void AddParts(IConnectionModel model, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Any())
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}
			// Not all valid Plates => Negative must be known
			// Not all valid Beams => localStub not be known
			foreach (var part in model.Parts.Values.Where((p) => p.IsValidForAnalysis))
			{
				// Non-plate parts are added as they are; valid plates go through
				// GetModelItemForPlate so slotted holes are kept.
				var item = part as IModelItem;
				if (part is IPlate plate)
				{
					// Negative plates are skipped here because the negativePlates query below adds
					// them, taken from AllPlates.
					if (plate.IsNegative())
					{
						continue;
					}
					else
					{
						item = GetModelItemForPlate(model, plate);
					}
				}
				target.AddDataElement(item);
				cache.Add(item);
			}
			//Get plates which are part of else beam
			var targetBeams = model.Beams.Values.Where((beam) => (beam.OperationId & (int)ConnectionPartType.Original) > 0);
			//Get plates which are part of stiffening beam
			var targetThickeningMembers = model.Beams.Values.Where((beam) => ((int)beam.BeamType & (int)BeamType.Fictitious) == (int)BeamType.Fictitious);
			// These plates belong to beams that AddPlates skipped: beams with the Original bit and
			// fictitious beams.
			var beamPlates = targetBeams.SelectMany((b) => b.Plates.Values);
			var stiffeningMemberPlates = targetThickeningMembers.SelectMany((b) => b.Plates?.Values);

			// Get negative plates, which aren`t part of model.parts
			var negativePlates = model.AllPlates.Values
				.Where((p) => p.IsNegative());

			// now get only plates which are part of else beam and stiffMember beam
			var targetPlates = beamPlates.Union(stiffeningMemberPlates).Union(negativePlates).ToList();
			// Union uses default equality, so a plate found in more than one of the three sets is
			// added only once; each plate must still be valid for analysis.
			foreach (var plate in targetPlates)
			{
				if (plate.IsValidForAnalysis)
				{
					var item = GetModelItemForPlate(model, plate);
					target.AddDataElement(item);
					cache.Add(item);
				}
			}
		}

		private static void AddConcreteBlock(IConnectionModel model, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Any())
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			// Each concrete block is wrapped in a ConcreteBlockVM, which GetSceneData draws
			// through its Geometry.
			foreach (var item in model.ConcreteBlocks.Values)
			{
				ConcreteBlockVM modelItem = new ConcreteBlockVM(item, false);
				target.AddDataElement(modelItem);
				cache.Add(modelItem);
			}
		}

		private static void AddStiffeningMembers(IConnectionModel model, IDataModel target, List<IModelItem> cache)
		{
			if (cache.Any())
			{
				target.RemoveDataElements(cache);
				cache.Clear();
			}

			// Every beam is added, whatever its BeamType.
			foreach (var item in model.Beams)
			{
				target.AddDataElement(item.Value as IModelItem);
				cache.Add(item.Value as IModelItem);
			}
		}

		/// <summary>
		/// Determines whether the segment lies in front of the plate,
		/// or behind it when the direction is reversed
		/// </summary>
		/// <param name="seg"></param>
		/// <param name="plateLCS"></param>
		/// <param name="reverseDirection"></param>
		/// <returns></returns>
		public static bool IsInFrontOfPlate(ISegment3D seg, IMatrix44 plateLCS, bool reverseDirection)
		{
			// Both endpoints are taken into the plate's local system and only their Z is compared:
			// without reversal the result is true when either endpoint has Z >= 0, and with
			// reversal when either has Z < 0.
			bool result = false;

			if (plateLCS.TransformToLCS(seg.StartPoint).Z >= 0 || plateLCS.TransformToLCS(seg.EndPoint).Z >= 0)
			{
				if (!reverseDirection)
				{
					result = true;
				}
			}
			// A segment from Z = -2 to Z = 3 returns true in both directions, while one lying in
			// the plate plane (Z = 0 at both ends) returns true only without reversal.
			if ((plateLCS.TransformToLCS(seg.StartPoint).Z < 0 || plateLCS.TransformToLCS(seg.EndPoint).Z < 0) && reverseDirection)
			{
				result = true;
			}
			return result;
		}

		private static IModelItem CreateMortar(IPlate plate, IConcreteBlock concreteBlock, IBasePlateContact mortar)
		{
			// Without both a base plate and a concrete block there is no mortar, and null is
			// returned.
			if (plate == null || concreteBlock == null)
			{
				return null;
			}

			IMaterial material = concreteBlock.Material;
			string name = concreteBlock.Name;
			// Both outlines are projected into the plate's local 2D system, so the clipping
			// happens in the plate's plane.
			IPolyLine2D pl2D = plate.Geometry.Outline.ConvertTo2D(plate.LCS);
			IPolyLine2D cpl2D = concreteBlock.Geometry.Outline.ConvertTo2D(plate.LCS);
			// The plate is the subject and the block the clip, so the intersection taken below is the
			// area common to plate and block in the plate's plane.
			ClipperController clipper = new(5, 100000000, false);
			clipper.Add(pl2D, PolyType.ptSubject);
			clipper.Add(cpl2D, PolyType.ptClip);
			// Only the first polygon of the intersection is used; with no overlap there is no
			// outline and no mortar.
			IPolyLine2D pl = clipper.Intersection().FirstOrDefault()?.Outline;
			if (pl == null)
			{
				return null;
			}

			Region3D region = new()
			{
				Outline = pl.ConvertTo3D(plate.LCS),
			};
			// The region is moved against the block's local Z axis by half of plate thickness plus
			// mortar thickness: a 20 mm plate with 30 mm mortar gives a shift of 25.
			Vector3D v3D = concreteBlock.LCS.AxisZ * -(plate.Thickness + mortar.Thickness) / 2.0;
			GeomOperation.Move(region, v3D);

			// The mortar plate takes the clipped region as geometry, the mortar thickness, and the
			// concrete block's material and name.
			Plate mortarPlate = new Plate();
			mortarPlate.ResetGeometry(region);
			mortarPlate.Thickness = mortar.Thickness;
			mortarPlate.Material = material;
			mortarPlate.Name = name;
			return mortarPlate;
		}
	}
}
