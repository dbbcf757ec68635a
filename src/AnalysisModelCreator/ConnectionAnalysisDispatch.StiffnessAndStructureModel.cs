/*
 * Builds the finite-element model of a connection and tunes the nonlinear solver settings and
 * material nonlinearity between runs. CreateStiffnessModel and GenerateAnalysModelStructure are
 * the two builders, and each sets up materials and calls InitializeData before adding elements.
 * Element ids come from the shared counter lastElemen1DId, and nodes are tied together with Rbe2
 * rigid links while support nodes are sorted into the supportedPoints collections.
 * UpdateForTotalCapacity, UpdateForStiffness, UpdateForML and UpdateFmax edit the first NlParm6s
 * entry and create one when the list is empty; ResetNelParams only edits an entry that already
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.CodeEditions;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes.SharedSettings;

// A class for creating analysis model 
namespace AnalysisModelCreator
{
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
		/// <summary>
		/// Adds one SinglePointConstraint per node, tagged with the given subcase id. Each of the
		/// six directions 0 to 5 gets an explicit value after FreeAll, so the result does not
		/// depend on the constraint's defaults.
		/// </summary>
		public static void ConnectSpcFullFix(HashSet<AnalysisModel.Node> nodes, IAnalysisModel analysisModel, int subCaseId)
		{
			foreach (AnalysisModel.Node node in nodes)
			{
				SinglePointConstraint spc = new SinglePointConstraint();
				spc.FreeAll();      // release all movements
				spc.ID = subCaseId;
				spc.IdNode = node.Id;
				spc.SetConstraintInDirrection(0, 0);
				spc.SetConstraintInDirrection(1, 0);
				spc.SetConstraintInDirrection(2, 0);
				spc.SetConstraintInDirrection(3, 0);
				spc.SetConstraintInDirrection(4, 0);
				spc.SetConstraintInDirrection(5, 0);
				analysisModel.SinglePointsConstraint.Add(spc);
			}
		}																									

		/// <summary>
		/// Conect SPC for 2 degree
		/// </summary>
		/// <param name="nodes">IList of new analysis modele</param>
		/// <param name="analysisModel"></param>
		private void ConnectSPCshear(IList<AnalysisModel.Node> nodes, IAnalysisModel analysisModel)
		{
			// Same pattern as ConnectSpcFullFix, but only directions 0 and 1 are set and the
			// constraint id is fixed at 1 rather than taken from a subcase. An empty list adds
			// nothing.
			foreach (AnalysisModel.Node node in nodes)
			{
				SinglePointConstraint spc = new SinglePointConstraint();
				spc.FreeAll();      // release all movements
				spc.ID = 1;
				spc.IdNode = node.Id;
				spc.SetConstraintInDirrection(0, 0);
				spc.SetConstraintInDirrection(1, 0);
				analysisModel.SinglePointsConstraint.Add(spc);
			}
		}

		/// <summary>
		/// Single-node form of the list overload above, with the same directions and the same id of
		/// 1.
		/// </summary>
		private void ConnectSPCshear(int nodeId, IAnalysisModel analysisModel)
		{
			SinglePointConstraint spc = new SinglePointConstraint();
			spc.FreeAll(); // release all movements
			spc.ID = 1;
			spc.IdNode = nodeId;
			spc.SetConstraintInDirrection(0, 0);
			spc.SetConstraintInDirrection(1, 0);
			analysisModel.SinglePointsConstraint.Add(spc);
		}

		#region Create Model 

		/// <summary>
		/// Steps run in a fixed order: analysis type and mesh setup first, then the code bridge,
		/// InitializeData and materials, then either 1D timber elements or the frame model, and
		/// AddSpc last. AddSpc runs after the element steps, which fill the supported point
		/// collections.
		/// </summary>
		public void CreateStiffnessModel(IConnectionModel connectionModel, IConnectionModel connectionModelBeams, IAnalysisModel analysisModel, SolverAnalysisType analysisType,
			ISteelSettingsProvider steelSettingsProvider, ICodeEditionData codeEditionData)
		{
			analysisModel.AnalysisType = analysisType;
			meshSetup = analysisModel.MeshSetupData;

			// Materials - CodeBridge - have to be set before MaterialProvider is added.
			SetCodeBridge(analysisModel, steelSettingsProvider, codeEditionData);

			InitializeData(analysisModel);

			// Materials come from connectionModelBeams, not from connectionModel.
			AddMaterials(analysisModel, connectionModelBeams);

			if (IsTimberModel(connectionModel))
			{
				AddSimpleElements1D(connectionModel, analysisModel);
			}
			else
			{
				// The arguments cross over here: connectionModelBeams becomes
				// AddSimpleFrameModel's connectionModel, and connectionModel becomes its
				// connectionModelOrigin.
				AddSimpleFrameModel(connectionModelBeams, connectionModel, analysisModel);
			}

			AddSpc(analysisModel);
		}

		/// <summary>
		/// Returns true as soon as any beam has a timber section; a model with no beams gives false
		/// and uses the frame path.
		/// </summary>
		private bool IsTimberModel(IConnectionModel connectionModel)
		{
			foreach (var beam in connectionModel.Beams)
			{
				if (beam.Value.IsTimberSection())
				{
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Update Analysis model

		/// <summary>
		/// Sets the solver to 3 increments with Fmax 33, turns on Ucrit and sets LimitStrain as
		/// Epmax for every nonlinear material. It then recomputes hardening for weld materials
		/// only, and skips them when DesignCode is 4.
		/// </summary>
		public void UpdateForTotalCapacity(IAnalysisModel analysisModel)
		{
			double kcoeff = codeBridge.HardeningCoefficient(analysisModel.MeshSetupData.WeldKcoeffConstant);
			double Ep = analysisModel.MeshSetupData.LimitStrain;

			// always the first is master
			var nlparm = analysisModel.NlParm6s.FirstOrDefault();
			// When the list is empty, a new Nlparm6 is added so the settings below always have an
			// entry to write to.
			if (nlparm == null)
			{
				nlparm = new Nlparm6();
				analysisModel.NlParm6s.Add(nlparm);
			}

			nlparm.NumIn = 3;
			// ExconAll exists only on the concrete Nlparm6, so other implementations of the list's
			// item type keep NumIn and Fmax changes only.
			if (nlparm is Nlparm6 realNlParam)
			{
				realNlParam.ExconAll = true;
			}

			nlparm.Fmax = 33;

			foreach (IMaterialNonlinearity material in analysisModel.MaterialsNel)
			{
				material.Ucrit = true;
				material.Epmax = Ep;
				if (!material.WeldMat || analysisModel.MeshSetupData.DesignCode == 4)
				{
					continue;
				}

				double hard = material.Limit / kcoeff;
				LogHardeningAttributesIfUnusual(Ep, hard, material.Limit, kcoeff, "public void UpdateForTotalCapacity");
				// Example: Limit 300, kcoeff 0.5 and Ep 0.05 give hard = 600 and Hardening = 600 *
				// 0.5 / 0.05 = 6000.
				material.Hardening = hard * (1 - kcoeff) / Ep;
			}
		}

		/// <summary>
		/// Like UpdateForTotalCapacity, but with 21 increments and Fmax 3, and with both strain
		/// limits scaled by limitStrainFactor. For example, a factor of 2 and a LimitStrain of 0.05
		/// give an epMax of 0.1.
		/// </summary>
		public void UpdateForStiffness(IAnalysisModel analysisModel, double limitStrainFactor)
		{
			double kcoeff = codeBridge.HardeningCoefficient(analysisModel.MeshSetupData.WeldKcoeffConstant);
			var epMax = limitStrainFactor * analysisModel.MeshSetupData.LimitStrain;
			var epMaxHss = limitStrainFactor * analysisModel.MeshSetupData.LimitPlasticStrainForHighStrengthSteel;

			// always the first is master
			var nlparm = analysisModel.NlParm6s.FirstOrDefault();
			if (nlparm == null)
			{
				nlparm = new Nlparm6();
				analysisModel.NlParm6s.Add(nlparm);
			}
			
			nlparm.NumIn = 21;
			if (nlparm is Nlparm6 realNlParam)
			{
				realNlParam.ExconAll = true;
			}

			nlparm.Fmax = 3;

			foreach (IMaterialNonlinearity material in analysisModel.MaterialsNel)
			{
				material.Ucrit = true;
				// High-strength steel materials get the scaled plastic strain limit for
				// high-strength steel; all other materials get the scaled LimitStrain.
				material.Epmax = material.IsHighStrengthSteel ? epMaxHss : epMax;
				if (!material.WeldMat || analysisModel.MeshSetupData.DesignCode == 4)
				{
					continue;
				}

				double hard = material.Limit / kcoeff;

				LogHardeningAttributesIfUnusual(epMax, hard, material.Limit, kcoeff, "public void UpdateForStiffness");

				// Hardening is divided by epMax even for a weld material that is high-strength
				// steel, so its Epmax and its hardening slope can use different limits.
				material.Hardening = hard * (1 - kcoeff) / epMax;
			}
		}

		/// <summary>
		/// Writes the caller's increment count, Fmax and Ucrit directly. Material limits and
		/// hardening are left as they are.
		/// </summary>
		public void UpdateForML(IAnalysisModel analysisModel, double fmax, int numin, bool ucrit)
		{
			// always the first is master
			var nlparm = analysisModel.NlParm6s.FirstOrDefault();
			if (nlparm == null)
			{
				nlparm = new Nlparm6();
				analysisModel.NlParm6s.Add(nlparm);
			}

			nlparm.NumIn = numin;
			if (nlparm is Nlparm6 realNlParam)
			{
				realNlParam.ExconAll = true;
			}

			nlparm.Fmax = fmax;

			foreach (IMaterialNonlinearity material in analysisModel.MaterialsNel)
			{
				material.Ucrit = ucrit;
			}
		}

		/// <summary>
		/// Applies the same Ucrit flag to every PBushs20 entry; an empty list changes nothing.
		/// </summary>
		public void UpdateLimits(IAnalysisModel analysisModel, bool stopAtLimitStrain)
		{
			for (int i = 0; i < analysisModel.PBushs20.Count; i++)
			{
				analysisModel.PBushs20[i].Ucrit = stopAtLimitStrain;
			}
		}

		/// <summary>
		/// Restores 4 increments and Fmax 20 on the first entry. Unlike the other update methods,
		/// it does nothing when no entry exists.
		/// </summary>
		public void ResetNelParams(IAnalysisModel analysisModel)
		{
			// always the first is master
			var nlPrm = analysisModel.NlParm6s.FirstOrDefault();
			if (nlPrm != null)
			{
				nlPrm.NumIn = 4;
				if (nlPrm is Nlparm6 nlParm6)
				{
					nlParm6.ExconAll = true;
				}

				nlPrm.Fmax = 20;
			}
		}

		/// <summary>
		/// Hack: simulate the design force by changing the loading ratio 
		/// </summary>
		/// <param name="connectionCaseModel"></param>
		/// <param name="analysisModel"></param>
		/// <param name="connectionModel"></param>
		public void UpdateFmax(IConnectionCalcCase connectionCaseModel, IAnalysisModel analysisModel,
			IConnectionModel connectionModel)
		{
			// always the first is master
			var nlPrm = analysisModel.NlParm6s.FirstOrDefault();
			if (nlPrm == null)
			{
				nlPrm = new Nlparm6();
				analysisModel.NlParm6s.Add(nlPrm);
			}
			// Upper bound on Fmax * NumIn, used below to cap the increment count.
			const double NumIn = 90; // (10 increment && 9 loads)

			// If there is no analysed beam, or no force is found for it, the solver settings stay
			// as they were apart from creating an entry.
			var analysedBeam = connectionModel.GetAnalysedBeam();

			if (analysedBeam != null)
			{
				InternalForceOnSegmentData load = GetBeamLoadValue(connectionCaseModel, analysedBeam);
				if (load != null)
				{
					// Any bending moment with an absolute value of 1 or more fixes Fmax at 2 and
					// skips the axial-force scaling.
					if (!load.My.IsEqual(0, 1) || !load.Mz.IsEqual(0, 1))
					{
						// we dont want any change
						nlPrm.Fmax = 2;
						return;
					}

					if (!load.N.IsEqual(0, 1))
					{
						double pl = analysedBeam.Npl();
						// Example: Npl 1000 and N 250 give d = 1 + 4 = 5, so SetInterval returns
						// 6. With NumIn 21, 6 * 21 = 126 exceeds 90, so NumIn becomes floor(90 /
						// 6) = 15.
						double d = 1 + Math.Abs(pl / load.N);
						double inc = SetInterval(d, 1, 10);
						nlPrm.Fmax = inc; // (increments are => 1-10)
						if (inc * nlPrm.NumIn > NumIn)
						{
							nlPrm.NumIn = (int)Math.Floor(NumIn / inc);
							if (nlPrm is Nlparm6 nlParm6)
							{
								nlParm6.ExconAll = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Clamps numd into [p1, p2], then floors it and adds 1. With p1 = 1 and p2 = 10, the
		/// result lies between 2 and 11: for example 0.3 gives 2, 5.7 gives 6 and 42 gives 11.
		/// </summary>
		private double SetInterval(double numd, double p1, double p2)
		{
			if (numd < p1)
			{
				numd = p1;
			}

			if (p2 < numd)
			{
				numd = p2;
			}

			return Math.Floor(numd) + 1;
		}

		/// <summary>
		/// Returns the first force whose BeamSegmentId matches the beam's Id, or null when none
		/// matches.
		/// </summary>
		private InternalForceOnSegmentData GetBeamLoadValue(IConnectionCalcCase connectionCaseModel, IConnectedBeam analysedBeam)
		{
			foreach (var frc in connectionCaseModel.ForcesOnSegments)
			{
				if (frc.BeamSegmentId == analysedBeam.Id)
					return frc;
			}
			return null;
		}

		#endregion

		#region Frame

		/// <summary>
		/// Korektni prevod steelsection na 1D
		/// </summary>
		/// <param name="css"></param>
		/// <param name="mapMaterials"></param>
		/// <returns></returns>
		protected PhysicalType1DGeneral FillPhysicalType1DFrame(ICrossSection css,
			IDictionary<IMaterial, int> mapMaterials)
		{
			// Maps the cross-section characteristics onto a 1D physical type: area, It to Ixx, Ix
			// to Iyy and Iy to Izz, plus shear factors. Properties of the first component's
			// material are used for the warping term and the material id.
			var ph1d = new PhysicalType1D();
			if (css != null)
			{
				ICssCharacteristics csec = css.CssCharact;
				ph1d.AreaCrosssection = csec.A;
				ph1d.Ixx = csec.It;
				ph1d.Iyy = csec.Ix;
				ph1d.Izz = csec.Iy;
				// The shear factors are the shear areas divided by the total area, for example Av1
				// 2000 and A 8000 give 0.25.
				ph1d.ShearFactorY = csec.Av1 / csec.A;
				ph1d.ShearFactorZ = csec.Av2 / csec.A;
				// Warping is added only when Iw exceeds 1e-12, which also keeps the division by Iw
				// away from zero.
				if (csec.Iw > 1e-12)
				{
					double G = css.Components.Items[0].Material.G;
					double K1 = Math.Sqrt(csec.It * G / (csec.Iw * css.Components.Items[0].Material.E));
					double x = Math.Tanh(K1) / K1;
					// With K1 = sqrt(It*G/(Iw*E)) and x = tanh(K1)/K1, the term 2/x*Iw*E/G is
					// added to Ixx. As K1 approaches 0, x tends to 1 and the term tends to
					// 2*Iw*E/G.
					double addIxx = 2 / x * csec.Iw * css.Components.Items[0].Material.E / G;
					ph1d.Ixx = ph1d.Ixx + addIxx;
				}

				// material
				ICssComponent cssComponent = css.Components.Items[0];

				// If the material is not in the map, IdMaterial keeps its default value.
				if (mapMaterials.TryGetValue(cssComponent.Material, out var materialId))
				{
					ph1d.IdMaterial = materialId;
				}
			}

			else
			{
				// Without a cross-section, the area and all three inertias get the value 0.1 and
				// no material id is set.
				ph1d.AreaCrosssection = 0.1;
				ph1d.Ixx = 0.1;
				ph1d.Iyy = 0.1;
				ph1d.Izz = 0.1;
			}

			return ph1d;
		}

		/// <summary>
		/// Create Analysis Model of Frame: Post - Beam 
		/// </summary>
		/// <param name="connectionModel"></param>
		/// <param name="connectionModelOrigin"></param>
		/// <param name="analysisModel"></param>
		protected void AddSimpleFrameModel(IConnectionModel connectionModel, IConnectionModel connectionModelOrigin,
			IAnalysisModel analysisModel)
		{
			// Beam elements are added before InitializeData, super elements follow, and the
			// reference point binding runs last over the nodes that now exist.
			AddBeamElements(analysisModel, connectionModel);
			InitializeData(analysisModel);
			AddSupperElements(analysisModel, connectionModel);
			BindReferencePoint(analysisModel, connectionModel, connectionModelOrigin);
		}

		/// <summary>
		/// True when any connector grid is an anchor grid.
		/// </summary>
		private bool Anchoring(IConnectionModel connectionModel)
		{
			return connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>().Any();
		}

		/// <summary>
		/// Creates a node at the analysed beam's connection point and links it by one Rbe2 with all
		/// six components to beam nodes lying in its plane. That node is fully fixed when exactly
		/// one beam contributes nodes, or when the original model has anchors.
		/// </summary>
		private void BindReferencePoint(IAnalysisModel analysisModel, IConnectionModel connectionModel,
			IConnectionModel connectionModelOrigin)
		{
			IConnectedBeam analysedBeam = connectionModel.GetAnalysedBeam();
			bool anchoring = Anchoring(connectionModelOrigin);
			IList<IConnectedBeam> supporterBeams = new List<IConnectedBeam>();

			IList<int> slaveNodes = new List<int>();

			// analysisModel is cast to AnalysisModelK2 here, so any other implementation throws
			// InvalidCastException.
			foreach (Rbe2 rbe in ((AnalysisModelK2)analysisModel).Rbes)
			{
				slaveNodes.Add(rbe.GridNode);
				slaveNodes.AddRange(rbe.GridNodes);
			}

			if (analysedBeam != null)
			{
				// This point on plate, all supports are connected to this point 
				// rigid connection - When the generation of the analysis model has failed - a memory issue
				IPoint3D platePoint = new Point3D(analysedBeam.ConnectionPoint);
				Node basePoint = AddAnalysisNode(platePoint, analysisModel);

				Rbe2 rbe = new Rbe2
				{
					ID = lastElemen1DId++,
					GridNode = basePoint.Id,
					ComponentNumbers = "123456"
				};

				foreach (KeyValuePair<int, IConnectedBeam> beam in connectionModel.Beams)
				{
					if (beam.Value.SupportedEdges == null)
					{
						continue;
					}

					// The in-plane band is 60 percent of the larger section dimension per edge
					// element. For example, a height of 0.3, a width of 0.15 and NumEdgeElement 8
					// give 0.6 * 0.3 / 8 = 0.0225.
					double tolerance = 0.6 * Math.Max(beam.Value.CrossSection.Bounds.Height,
						beam.Value.CrossSection.Bounds.Width) / analysisModel.MeshSetupData.NumEdgeElement;
					IList<int> nodes = BeamNodes(beam.Value, analysisModel);
					Matrix44 lcs = new Matrix44(beam.Value.LCS);
					lcs.Origin = basePoint;

					foreach (int id in nodes)
					{
						if (!analysisModel.MapedNodes.TryGetValue(id, out var node))
						{
							continue;
						}

						// A node is kept only if its local X, measured from the base point in the
						// beam's axes, is within the band. The base point itself and nodes already
						// collected are skipped.
						if (!lcs.TransformToLCS(node).X.IsEqual(0, tolerance) ||
						    basePoint.Id == id || rbe.GridNodes.Contains(id)) continue;

						rbe.GridNodes.Add(id);

						if (!supporterBeams.Contains(beam.Value))
						{
							supporterBeams.Add(beam.Value);
						}
					}
				}

				// An Rbe2 without dependent nodes is not added.
				if (rbe.GridNodes.Any())
				{
					((AnalysisModelK2)analysisModel).Rbes.Add(rbe);
				}

				// supported 123456 
				if ((supporterBeams.Count == 1) | anchoring)
				{
					// Nodes are only collected for beams with SupportedEdges, so the count covers
					// the supported beams that actually contributed nodes.
					supportedPointsFullFix.Add(basePoint);
				}
			}
		}                      

		/// <summary>
		/// Builds 1D elements along each supported beam's reference line and adds a reference node
		/// for each supported end, linked to the beam end by an Rbe2. Supported ends are sorted
		/// into fixity collections. When a beam has only one supported end, its free end is
		/// gathered and later tied rigidly to the first beam's connection-point node.
		/// </summary>
		protected void AddSimpleElements1D(IConnectionModel connectionModel, IAnalysisModel analysisModel)
		{
			IDictionary<IMaterial, int> mapMaterials = GetMappedMaterials(connectionModel);
			IList<AnalysisModel.Node> nodes = new List<AnalysisModel.Node>();
			Node basePoint = null;
			// center of beam elements
			foreach (var beam in connectionModel.Beams)
			{
				if (beam.Value.SupportedEdges == null)
				{
					continue;
				}

				IPoint3D platePoint = new Point3D(beam.Value.ConnectionPoint);

				// beam reference point
				IDictionary<int, Node> map = new Dictionary<int, Node>();
				((AnalysisModelK2)analysisModel).MapReferencePoints.Add(beam.Value.Id, map);

				IPoint3D end1Node = beam.Value.ReferenceLine[0].StartPoint;
				IPoint3D end2Node = beam.Value.ReferenceLine[0].EndPoint;

				// GetAnalysisNode reuses a node at the same position, so beams meeting at one
				// point share that node.
				Node platefemnode = GetAnalysisNode(platePoint, analysisModel);
				Node end1femnode = GetAnalysisNode(end1Node, analysisModel);
				Node end2femnode = GetAnalysisNode(end2Node, analysisModel);

				// material
				PhysicalType1DGeneral ph = FillPhysicalType1DFrame(beam.Value.CrossSection, mapMaterials);

				// The base point is the connection-point node of the first beam that has supported
				// edges.
				if (basePoint == null)
				{
					basePoint = platefemnode;
				}

				// A beam whose position on the reference line is 0.5 within 0.001 is split at the
				// connection point into two elements. Any other beam gets one element from end to
				// end.
				if (beam.Value.PositionOnRefLine.IsEqual(0.5, 0.001))
				{
					var newElement = new FemElement1D();
					newElement.ID = lastElemen1DId++;

					newElement.IdBeginNode = end1femnode.Id;
					newElement.IdEndNode = platefemnode.Id;

					newElement.Length = GeomOperation.Distance(end1femnode, platefemnode);
					newElement.IdPhysicalType1D = AddPhysicalTypes1D(ph, analysisModel);
					newElement.DirectionX = beam.Value.LCS.AxisY.DirectionX;
					newElement.DirectionY = beam.Value.LCS.AxisY.DirectionY;
					newElement.DirectionZ = beam.Value.LCS.AxisY.DirectionZ;
					AnalysisModelOperation.SetPrincipleDirrection(newElement, beam.Value.LCS, beam.Value.CrossSection, true);
					analysisModel.FemElements1D.Add(newElement);

					var newElement2 = new FemElement1D();
					newElement2.ID = lastElemen1DId++;
					newElement2.IdBeginNode = platefemnode.Id;
					newElement2.IdEndNode = end2femnode.Id;

					newElement2.Length = GeomOperation.Distance(platefemnode, end2femnode);
					// Both halves share one physical type, so AddPhysicalTypes1D is called once
					// per beam.
					newElement2.IdPhysicalType1D = newElement.IdPhysicalType1D;
					newElement2.DirectionX = beam.Value.LCS.AxisY.DirectionX;
					newElement2.DirectionY = beam.Value.LCS.AxisY.DirectionY;
					newElement2.DirectionZ = beam.Value.LCS.AxisY.DirectionZ;
					AnalysisModelOperation.SetPrincipleDirrection(newElement2, beam.Value.LCS, beam.Value.CrossSection, true);
					analysisModel.FemElements1D.Add(newElement2);
				}
				else
				{
					var newElement = new FemElement1D();
					newElement.ID = lastElemen1DId++;

					newElement.IdBeginNode = end1femnode.Id;
					newElement.IdEndNode = end2femnode.Id;

					newElement.Length = GeomOperation.Distance(end1femnode, end2Node);
					newElement.IdPhysicalType1D = AddPhysicalTypes1D(ph, analysisModel);
					newElement.DirectionX = beam.Value.LCS.AxisY.DirectionX;
					newElement.DirectionY = beam.Value.LCS.AxisY.DirectionY;
					newElement.DirectionZ = beam.Value.LCS.AxisY.DirectionZ;
					AnalysisModelOperation.SetPrincipleDirrection(newElement, beam.Value.LCS, beam.Value.CrossSection, true);
					analysisModel.FemElements1D.Add(newElement);
				}

				IList<int> numEnds = GetNumEnds(beam.Value.SupportedEdges);

				foreach (int canpoint in numEnds)
				{
					// Each supported end gets its own reference node at the connection point
					// rather than a shared one, and this node becomes the Rbe2 master for that
					// end.
					Node endRef = AddAnalysisNode(platePoint, analysisModel);
					map.Add(canpoint, endRef);

					// Only the first supported end's node is recorded as the beam's reference
					// node.
					if (!analysisModel.MapBeamReferenceNode.ContainsKey(beam.Value.Id))
					{
						analysisModel.MapBeamReferenceNode.Add(beam.Value.Id, endRef);
					}

					// new RBE to end
					Rbe2 rbe = new Rbe2
					{
						ID = lastElemen1DId++,
						GridNode = endRef.Id,
						ComponentNumbers = "123456"
					};

					if (canpoint == 0)
					{
						rbe.GridNodes.Add(end1femnode.Id);
						// With a single supported end, the opposite end node is kept for the rigid
						// anchoring link built after the loop.
						if (numEnds.Count == 1)
						{
							nodes.Add(end2femnode);
						}
					}
					else
					{
						rbe.GridNodes.Add(end2femnode.Id);
						if (numEnds.Count == 1)
						{
							nodes.Add(end1femnode);
						}
					}

					((AnalysisModelK2)analysisModel).Rbes.Add(rbe);

					foreach (SupportedEdge support in beam.Value.SupportedEdges)
					{
						// Only supports whose Position converts to this end's index are applied to
						// the reference node.
						int pos = Convert.ToInt32(support.Position);
						if (canpoint != pos)
						{
							continue;
						}

						if (!supportedPointsAll.Contains(endRef))
						{
							supportedPointsAll.Add(endRef);
						}

						// PinZ fixes the node fully; None adds the node only to
						// supportedPointsAll.
						if (support.Flags == BeamSegmentEndFlags.PinZ)
						{
							supportedPointsFullFix.Add(endRef);
						}
						else if (support.Flags != BeamSegmentEndFlags.None)
						{
							// The flags map across axes: FixedY sets fixX, FixedZ sets fixY and
							// FixedX sets fixZ.
							bool fixX = (support.Flags & BeamSegmentEndFlags.FixedY) == BeamSegmentEndFlags.FixedY;
							bool fixY = (support.Flags & BeamSegmentEndFlags.FixedZ) == BeamSegmentEndFlags.FixedZ;
							bool fixZ = (support.Flags & BeamSegmentEndFlags.FixedX) == BeamSegmentEndFlags.FixedX;

							Matrix44 lcs = beam.Value.LCS as Matrix44;
							// The reference node gets a coordinate system built from the beam's
							// LCS, so its fixities follow the beam axes.
							endRef.McID = AddNodeCoordSystem(analysisModel, beam.Value.LCS);

							// Example: FixedZ | FixedX gives fixX false and fixY and fixZ true, so
							// the node is added to supportedPointsFreeX. All three fixed matches
							// none of the three cases here.
							if (!fixX & fixY & fixZ)
							{
								supportedPointsFreeX.Add(endRef);
							}

							if (!fixX & !fixY & fixZ)
							{
								supportedPointsFixZRxRy.Add(endRef);
							}

							if (!fixX & fixY & !fixZ)
							{
								supportedPointsFixYRxRz.Add(endRef);
							}
						}
					}
				}
			}

			// predpokladam, ze kotvim vzdy sloup
			if (basePoint != null && nodes.Any())
			{
				// we are anchored to this point 
				// rigid connection - of failed the analysis model with memory problem
				Rbe2 rbe = new Rbe2
				{
					ID = lastElemen1DId++,
					GridNode = basePoint.Id,
					ComponentNumbers = "123456"
				};

				// The base point is left out of the dependent nodes so that it never depends on
				// itself.
				foreach (AnalysisModel.Node node in nodes)
				{
					if (node.Id != basePoint.Id)
					{
						rbe.GridNodes.Add(node.Id);
					}
				}

				if (rbe.GridNodes.Any())
				{
					((AnalysisModelK2)analysisModel).Rbes.Add(rbe);
				}
			}
		}

		/// <summary>
		/// Return material by id
		/// </summary>
		/// <param name="connectionModel"></param>
		/// <returns></returns>
		private IDictionary<IMaterial, int> GetMappedMaterials(IConnectionModel connectionModel)
		{
			// Maps each distinct material of a non-cable beam's first component to its own Id; a
			// material used by several beams is added once.
			IDictionary<IMaterial, int> mapMaterials = new Dictionary<IMaterial, int>();

			foreach (var beam in connectionModel.Beams)
			{
				if (beam.Value.BeamType == BeamType.Cable)
					continue;

				IMaterial material = beam.Value.CrossSection.Components.Items[0].Material;
				if (!mapMaterials.ContainsKey(material))
				{
					mapMaterials.Add(material, material.Id);
				}
			}

			return mapMaterials;
		}

		#endregion

		#region Cons elements

		/// <summary>
		/// Return analysis node to the node, if the node dont exist, create it
		/// </summary>
		/// <param name="pnd"></param>
		/// <param name="analysisModel"></param>
		/// <returns></returns>
		private AnalysisModel.Node GetAnalysisNode(IPoint3D pnd, IAnalysisModel analysisModel)
		{
			// slow
			foreach (IPoint3D node in analysisModel.Nodes)
			{
				// Linear scan with a tolerance of 1e-10 that returns the first match; if nothing
				// matches, a new node is added, so each call costs time in proportion to the node
				// count.
				if (GeomOperation.IsEqual(pnd, node, 1e-10))
				{
					return node as AnalysisModel.Node;
				}
			}

			return AddAnalysisNode(pnd, analysisModel);
		}

		#endregion

		#region Structural element


		/// <summary>
		/// Builds the full structural model: materials and bolts first, then rods, anchors, welds
		/// and weld trimming while holding freeLoadLock, then orientation, foundation, shear
		/// transfer, anchor constraints and solver parameters. It ends by refreshing the node map
		/// and running InitializeData again.
		/// </summary>
		public void GenerateAnalysModelStructure(IAnalysisModel analysisModel,
			IConnectionModel connectionModel)
		{
			// The connection model is kept in a field so that later steps can read it.
			this.connectionModel = connectionModel;

			// Add Base Materials
			AddMaterials(analysisModel, connectionModel);

			InitializeData(analysisModel);

			// create structural elements
			AddBolts(analysisModel, connectionModel);
			// rod elements must be connected to bolts, so concurrent using can cause a wrong mapping
			if (Monitor.TryEnter(freeLoadLock, lockTimeSpan))
			{
				// Everything that needs the lock runs inside try so that the lock is released even
				// if a step throws.
				try
				{
					AddRodElements(analysisModel, connectionModel);

					AddAnchors(analysisModel, connectionModel);

					AddWeldElements(analysisModel, connectionModel);
					AddWeldElementsContacts(analysisModel, connectionModel);
					AddWeldElementsContactsEdge(analysisModel, connectionModel);

					CheckRigidPlateWeldElementsToInternalWelds(analysisModel, connectionModel);
				}
				finally
				{
					Monitor.Exit(freeLoadLock);
				}
			}
			else
			{
				// If the lock is not obtained within lockTimeSpan, the build stops with
				// InvalidOperationException and nothing after the bolts is added.
				throw new InvalidOperationException("FreeLoad lock timeout");
			}

			// Element orientation Wcoord (nodes 1) - two closest nodes are redefined 
			AddElementOrientation(analysisModel, connectionModel);

			// Contact Materáil - definition
			AddFoundation(analysisModel, connectionModel);

			// two types of connection
			AddShearIronCond(analysisModel, connectionModel);
			AddShearFrictionn(analysisModel, connectionModel);
			AddShearFrictionnSubsoil(analysisModel, connectionModel);

			AddAnchorsConstraintsToBasePlateOrigin(analysisModel, connectionModel);

			// parameters of solver
			SetNelParams(analysisModel, 1);

			// Nodes added by the steps above only become reachable through MapedNodes after this
			// refresh.
			analysisModel.RefreshMappedNodes();

			InitializeData(analysisModel);
		}

		/// <summary>
		/// There is an issue that rigid plate (Rbe2) is overlapping with driving constraint (e.g. Rbe3 from bolts 
		/// to their centers or point constraint of a weld, because the welds are connect the plate to profile).
		/// These constraint nodes cannot be overlapped when solving the model in our solver => it cannot decide
		/// which one of these constraint to follow.
		/// Trim the dirving constraint nodes from the rigid plate constraint (Rbe2) only if the Rbe2 is from
		/// a weld.
		/// </summary>
		/// <param name="analysisModel"></param>
		/// <param name="connectionModel"></param>
		private void CheckRigidPlateWeldElementsToInternalWelds(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			// For each weld that has a rigid-plate Rbe2, removes from that Rbe2 any grid node that
			// is also in drivedPoints. Welds without such an Rbe2 are skipped.
			foreach (var weld in connectionModel.Welds.Values)
			{
				var rbe2ForWeldFizzyCase = GetRigidPlateRbe2(connectionModel, weld);
				if (rbe2ForWeldFizzyCase != null)
				{
					// The shared nodes are copied with ToList before removal, so GridNodes is not
					// changed while it is being enumerated. A node listed twice appears twice in
					// the copy, so both entries are removed.
					var drivenPointsShared = rbe2ForWeldFizzyCase.GridNodes.Where(g => drivedPoints.Contains(g)).ToList();
					foreach (var repeated in drivenPointsShared)
					{
						rbe2ForWeldFizzyCase.GridNodes.Remove(repeated);
					}
				}
			}
		}

		#endregion
	}
}
