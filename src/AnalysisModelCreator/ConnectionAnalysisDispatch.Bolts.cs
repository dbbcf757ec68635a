/*
 * Builds the bolt parts of a connection's finite-element analysis model and runs the full model
 * generation. The fastener-point helpers take a connector's position in its grid and project it
 * onto the middle planes of two plates. The element creators add 1D elements to
 * analysisModel.CBushs, drawing ids from the shared counter lastElemen1DId. The property creators
 * turn connector data and codeBridge resistances into PBush20 tension and shear limits, choosing
 * friction or bearing behaviour from the grid's shear type and the analysis check.
 * GenerateAnalysModel sets connectionModel, meshSetup and codeBridge before any Add step, because
 * the property methods read these fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.CodeEditions;
using CI.StructModel.Libraries.Material;
using WelmeVan;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using SyneLin.ConnectionCalculator.FireDesign;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections;
using PrideZa.Diagnostics;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using Point = System.Windows.Point;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.StructModel.Libraries.CrossSection;


namespace AnalysisModelCreator
{
	/// <summary>   
	/// Connection free load creator, boundary conditions,... wrapper for CAnalysisModelCreator
	/// </summary>  
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
		#region Bolt methods

		/// <summary>
		/// Gets the fastener point in fastener axis and first plate middle plane.
		/// </summary>
		/// <param name="connector">The connector.</param>
		/// <param name="plate0">The plate0.</param>
		/// <param name="plate1">The plate1.</param>
		/// <param name="grid">The grid.</param>
		/// <returns>IPoint3D</returns>
		private IPoint3D GetFastenerPointInFastenerAxisAndFirstPlateMiddlePlane(IConnector connector, IPlate plate0, IPlate plate1, IFastenerGrid grid)
		{
			// Both wrappers compute both projected points and keep only one, so a caller that
			// needs both points can call PrepareFastenerPointsCoordinatesInPlatesMiddlePlanes once
			// instead.
			IPoint3D pnd0, pnd1;
			PrepareFastenerPointsCoordinatesInPlatesMiddlePlanes(connector, plate0, plate1, grid, out pnd0, out pnd1);

			// This is the projection onto plate0's local z = 0 plane.
			return pnd0;
		}

		/// <summary>
		/// Gets the fastener point in fastener axis and second plate middle plane.
		/// </summary>
		/// <param name="connector">The connector.</param>
		/// <param name="plate0">The plate0.</param>
		/// <param name="plate1">The plate1.</param>
		/// <param name="grid">The grid.</param>
		/// <returns>IPoint3D</returns>
		private IPoint3D GetFastenerPointInFastenerAxisAndSecondPlateMiddlePlane(IConnector connector, IPlate plate0, IPlate plate1, IFastenerGrid grid)
		{
			IPoint3D pnd0, pnd1;
			PrepareFastenerPointsCoordinatesInPlatesMiddlePlanes(connector, plate0, plate1, grid, out pnd0, out pnd1);
			// This is the projection onto plate1's local z = 0 plane, made from the unprojected
			// axis point.
			return pnd1;
		}

		/// <summary>
		/// Prepares the fastener points coordinates in plates middle planes.
		/// </summary>
		/// <param name="connector">The connector.</param>
		/// <param name="plate0">The plate0.</param>
		/// <param name="plate1">The plate1.</param>
		/// <param name="grid">The grid.</param>
		/// <param name="pnd0">The PND0.</param>
		/// <param name="pnd1">The PND1.</param>
		private void PrepareFastenerPointsCoordinatesInPlatesMiddlePlanes(IConnector connector, IPlate plate0, IPlate plate1, IFastenerGrid grid, out IPoint3D pnd0, out IPoint3D pnd1)
		{
			// estimate position in fastener system
			Point connPoint = connector.PositionInGrid.InGridPlane();
			// The 2D grid position gets z = 0 in the grid's local system, so the grid LCS maps it
			// to a global point on the grid plane.
			IPoint3D lpnd = new Point3D(connPoint.X, connPoint.Y, 0);
			IPoint3D gpnd = grid.LCS.TransformToGCS(lpnd);

			//point in fastener axes
			pnd0 = new Point3D(gpnd.X, gpnd.Y, gpnd.Z);
			// A separate copy is kept because pnd0 is overwritten by the plate0 projection below,
			// and plate1 must be projected from the original axis point.
			IPoint3D fastenerAxisPoint = new Point3D(gpnd.X, gpnd.Y, gpnd.Z);

			// part1
			IPoint3D gpnd1 = plate0.LCS.TransformToLCS(pnd0);
			// Zeroing the local Z drops the point along plate0's local normal onto its xy-plane.
			// For example, local (0.05, 0.02, 0.006) becomes (0.05, 0.02, 0) before it is mapped
			// back to global coordinates.
			gpnd1.Z = 0;
			pnd0 = plate0.LCS.TransformToGCS(gpnd1);

			//part 2
			IPoint3D gpnd2 = plate1.LCS.TransformToLCS(fastenerAxisPoint);
			// This repeats the same projection in plate1's local system.
			gpnd2.Z = 0;
			pnd1 = plate1.LCS.TransformToGCS(gpnd2);
		}




		#region Bolt elements

		/// <summary>
		/// Creates new beam - pojenie otvor - stred tazniku
		/// </summary>
		/// <param name="bnd">bnd node</param>
		/// <param name="end">end node</param>
		/// <param name="lcs">lcs matrix </param>
		/// <param name="physicalType1DPropertyID">physical type of 1d element id</param>
		/// <param name="analysisModel">analysisModel data</param>
		/// <returns>return pbush</returns>
		private IFemElement1D AddBoltFemElementBush(double position, Node bnd, Node end, Matrix44 lcs,
													int physicalType1DPropertyID, IAnalysisModel analysisModel)
		{
			// This makes a bush element whose RelPosition comes from the position argument. The
			// node ids, direction and property are set the same way as in AddBoltFemElement.
			IFemElement1D femElem1D = new CBush();
			femElem1D.IdBeginNode = bnd.Id;
			femElem1D.IdEndNode = end.Id;
			(femElem1D as IAnalysisElemBase).ID = lastElemen1DId++;
			// The element's orientation vector is the Y axis of the supplied lcs.
			femElem1D.DirectionX = lcs.AxisY.DirectionX;
			femElem1D.DirectionY = lcs.AxisY.DirectionY;
			femElem1D.DirectionZ = lcs.AxisY.DirectionZ;
			femElem1D.IdPhysicalType1D = physicalType1DPropertyID;
			// The length is the straight distance between the two nodes, so coincident nodes give
			// a length of 0.
			femElem1D.Length = GeomOperation.Distance(bnd, end);
			AnalysisModelOperation.SetPrincipleDirrection(femElem1D);
			(femElem1D as CBush).RelPosition = position;

			analysisModel.CBushs.Add(femElem1D);
			return femElem1D;
		}

		/// <summary>
		/// Creates new beam
		/// </summary>
		/// <param name="bnd">bnd node</param>
		/// <param name="end">end node</param>
		/// <param name="lcs">lcs matrix </param>
		/// <param name="physicalType1DPropertyID">physical type of 1d element id</param>
		/// <param name="analysisModel">analysisModel data</param>
		/// <returns>return 1d element</returns>
		private IFemElement1D AddBoltFemElement(Node bnd, Node end, Matrix44 lcs,
												int physicalType1DPropertyID, IAnalysisModel analysisModel)
		{
			// This builds a two-node beam set up like the bush above but without RelPosition. It
			// is still added to analysisModel.CBushs.
			IFemElement1D femElem1D = new FemElement1D(FemElement1DType.Beam2Node);
			femElem1D.IdBeginNode = bnd.Id;
			femElem1D.IdEndNode = end.Id;
			(femElem1D as IAnalysisElemBase).ID = lastElemen1DId++;
			femElem1D.DirectionX = lcs.AxisY.DirectionX;
			femElem1D.DirectionY = lcs.AxisY.DirectionY;
			femElem1D.DirectionZ = lcs.AxisY.DirectionZ;
			femElem1D.IdPhysicalType1D = physicalType1DPropertyID;
			femElem1D.Length = GeomOperation.Distance(bnd, end);
			AnalysisModelOperation.SetPrincipleDirrection(femElem1D);

			analysisModel.CBushs.Add(femElem1D);
			return femElem1D;
		}

		#endregion Bolt elements

		private PhysicalType1D CreateConnectorPropBeamLinear(IConnector connector, IAnalysisModel analysisModel)
		{
			// The isotropic material takes E and Poisson ratio from the connector, and G = E /
			// (2(1 + nu)). For example, E = 210e9 and nu = 0.3 give G ≈ 80.77e9.
			MaterialIso mat = new MaterialIso();
			mat.Emodulus = connector.Properties.E;
			mat.Nu = connector.Properties.Ny;
			mat.Gmodulus = mat.Emodulus / (2.0 * (1 + mat.Nu));
			mat.ID = lastMaterialId++;
			// Rho and the thermal coefficient A are read only when Properties is a
			// PinConnectorProp whose material value is non-null. In every other case they are 0.
			mat.Rho = ((connector.Properties as SyneLin.Connections.Wrapper.PinConnectorProp)?.Material?.UnitMass is double unitMass ? (connector.Properties as SyneLin.Connections.Wrapper.PinConnectorProp).Material.UnitMass : 0);
			mat.A = ((connector.Properties as SyneLin.Connections.Wrapper.PinConnectorProp)?.Material?.ThermalExpansion is double thermalExpansion ? (connector.Properties as SyneLin.Connections.Wrapper.PinConnectorProp).Material.ThermalExpansion : 0);
			(analysisModel as AnalysisModelK2).MaterialsIso.Add(mat);

			//3.141592653589793 1.5707963267948966 0.7853981633974483=0.25 PI
			double radius = connector.Properties.Diameter * 0.5;
			// This is a solid circular section with A = πr², polar Ixx = πr⁴/2 and Iyy = Izz =
			// πr⁴/4. A diameter of 0.02 gives r = 0.01, A ≈ 3.1416e-4, Iyy ≈ 7.854e-9 and Ixx ≈
			// 1.571e-8.
			PhysicalType1D physType = new PhysicalType1D();
			physType.AreaCrosssection = Math.PI * Math.Pow(radius, 2);
			physType.Ixx = 0.5 * Math.PI * Math.Pow(radius, 4);
			physType.Iyy = 0.25 * Math.PI * Math.Pow(radius, 4);
			physType.Izz = 0.25 * Math.PI * Math.Pow(radius, 4);
			// The id comes from the shared lastPropertyId counter. The material is added to the
			// model here, while physType is only returned to the caller.
			physType.ID = lastPropertyId++;
			physType.IdMaterial = mat.ID;

			return physType;
		}

		private PhysicalType1DComp CreateBoltPropBeam(int lastPropertyId, IConnector connector, IAnalysisModel analysisModel)
		{
			double pi = 3.141592653589793;

			// define material
			MaterialIso mat = new MaterialIso();
			// The material is fixed at E = 2.1e11 and nu = 0.3, whatever the connector's own
			// properties are.
			mat.Emodulus = 2.1e+11;
			mat.Nu = 0.3;
			mat.Gmodulus = mat.Emodulus / (2.0 * (1 + mat.Nu));
			mat.ID = lastMaterialId++;
			(analysisModel as AnalysisModelK2).MaterialsIso.Add(mat);

			// The gross area is split into nc = 6 compressive fibres, each with one sixth of
			// ConnectorGrossArea.
			double nc = 6; //average number of fibers
			double area = connector.Properties.ConnectorGrossArea / nc;
			double fu = connector.Properties.fu / 1e6;
			// Fibres sit at two thirds of the shank radius, so a diameter of 0.02 gives 0.00667.
			double radius = connector.Properties.Diameter * 0.5 * 2.0 / 3.0; //place in two third of the radius
			double rotation = pi / nc;

			IMatrix44 lcs = new Matrix44();
			lcs.SetToIdentity();

			// create PhysicalType1DComp
			PhysicalType1DComp typeBearingBolt = new PhysicalType1DComp();
			// This uses the lastPropertyId parameter, which hides the field of the same name, so
			// the shared property counter is not advanced here.
			typeBearingBolt.ID = lastPropertyId;
			typeBearingBolt.IdMaterial = mat.ID;

			List<int> mixhimoint = new List<int>();
			// Each pass maps the fixed point (radius, 0, 0) through the current lcs and then
			// rotates lcs about its Z axis before the next fibre. Fibre ids run from 1 to nc, and
			// every component gets the same mixhimoint list.
			for (int i = 0; i < nc; i++)
			{
				Point3D locationPnd = new Point3D(radius, 0, 0);
				IPoint3D gpnd = lcs.TransformToGCS(locationPnd); //inner diameter of connector
				Physical1DComp physical1DComp = new Physical1DComp(new Point(gpnd.X, gpnd.Y), area, mat.ID, Physical1DCompType.Compressive, i + 1, mixhimoint);

				typeBearingBolt.Components.Add(physical1DComp);
				lcs.Rotate(rotation * i, lcs.AxisZ);
			}
			return typeBearingBolt;
		}

		/// <summary>
		/// creates bolt data create from (connector, grid, isAnchor)
		/// </summary>
		/// <param name="connector"></param>
		/// <param name="fastenerGrid"></param>
		/// <param name="isAnchor"></param>
		/// <returns></returns>
		private BoltData CreateBoltData(IConnector connector, IFastenerGrid fastenerGrid, bool isAnchor, bool applyBetapInfluence)
		{
			// Filler plates are the plates that GetPlateNotConnected finds in the connectionModel
			// field, so that field must be set before this is called.
			var fillerPlatesIDs = AnalysisModelCreatorOperations.GetPlateNotConnected(this.connectionModel);
			var boltData = AnalysisModelCreatorOperations.CreateBoltData(connector, fastenerGrid.ToSimpleConnectorGrid(), isAnchor, applyBetapInfluence, fillerPlatesIDs, fastenerGrid);
			boltData.Connector = connector;
			return boltData;
		}




		/// <summary>
		/// creates bolt property
		/// </summary>
		public IPBush20 CreateBoltProp(int propertyId, IConnector connector, IBoltGrid grid, double thp, double fup, double plateDistance, IMeshSetup meshData)
		{
			// The grid's shear type is the default, but both fatigue checks force bearing
			// behaviour.
			BoltShearType shearType = grid.ApplyInteractionBolt;
			if (meshSetup.AnalysisCheck == (int)CheckType.FatigueAllNCS || meshSetup.AnalysisCheck == (int)CheckType.FatigueAllSFS)
				shearType = BoltShearType.Bearing;

			// With the GB code and the FatigueAllNCS check, this sets ShearPlaneThread on the grid
			// object itself, so the change outlasts this call and is read by
			// CreateBoltPropBearing.
			if (meshData.DesignCode == (int)DesignCode.GB && meshSetup.AnalysisCheck == (int)CheckType.FatigueAllNCS)
				grid.ShearPlaneThread = true;

			// Bearing and None go to the bearing property. Any other shear type builds the
			// friction property, which codeBridge then updates.
			if (shearType == BoltShearType.Bearing || shearType == BoltShearType.None)
				return CreateBoltPropBearing(propertyId, connector, grid, thp, fup);
			else
			{
				IPBush20 pbush = CreateBoltPropFriction(propertyId, connector, grid, meshData, plateDistance);
				codeBridge.UpdateFrictionData(pbush, meshData);
				return pbush;
			}
		}


		/// <summary>
		/// created bolt property for category B and C
		/// </summary>
		private IPBush20 CreateBoltPropFriction(int propertyId, IConnector connector, IFastenerGrid grid, IMeshSetup meshData, double plateDistance)
		{
			double area = connector.Properties.ConnectorGrossArea;
			double areaTens = connector.Properties.ConnectorTensileArea;
			double innerShankLength = grid.InnerLengthOfShank;
			double fu = connector.Properties.fu;

			// If any connected part's plate is in rigidBoltPlates, the shank length passed to
			// StiffnessBoltTension is doubled.
			if (grid.ConnectedParts.Any(b => rigidBoltPlates.Contains(b.Plate)))
			{
				innerShankLength *= 2;
			}
			// A gross area below 1e-8 falls back to a 14 mm radius bar, giving area ≈ 6.158e-4
			// with tensile area equal to it, and fu = 8e8.
			if (area < 1e-8)
			{
				double r0 = 14.0 / 1000;
				area = Math.PI * r0 * r0;
				areaTens = area;
				fu = 8e8;
			}

			BoltData boltData = CreateBoltData(connector, grid, false, meshData.ApplyBetapBoltShearResistance);
			boltData.Connector = connector;
			boltData.AllConnectedPlatesConnector = connectionModel.GetFastenerPlates();
			boltData.FillerPlatesIDs = AnalysisModelCreatorOperations.GetPlateNotConnected(this.connectionModel);

			// Poisson ratio is fixed here, so g = E / 2.6. For example, E = 210e9 gives about
			// 80.77e9.
			double ny = 0.3;
			double e = connector.Properties.E;
			double g = e / (2 * (1 + ny));

			//calculating K - stifness
			double dbs = connector.Properties.Diameter;
			double dbh = connector.Properties.HeadDiameter;
			// The dbm diameter is the shank diameter less 0.001.
			double dbm = dbs - 0.001; //this equation comes from tim problem BT_BB075M16B8.8Tpmt12FastenersRelHoles
			double brp = connector.Properties.WasherDiameter;
			double bfp = connector.Properties.WasherThickness * 2.0;
			double system = innerShankLength;

			double mur = 0;

			double stiffness = AnalysisModelCreatorOperations.StiffnessBoltTension(e, dbs, dbh, dbm, brp, bfp, system, mur, area, areaTens);
			// The FLT and KTN set below are overwritten by AdaptBoltProp. The preload cap further
			// down therefore compares against the adapted FLT, not fu·At.
			double flt = fu * areaTens;

			IPBush20 nelTypePbush20 = new PBush20();
			nelTypePbush20.KT = stiffness;
			nelTypePbush20.FLT = flt; //pouzije se jen pri vypoctu k2
			nelTypePbush20.KTN = nelTypePbush20.KT * 0.001;

			double c1 = CalcBoltC1(connector);
			double c2 = CalcBoltC2(connector);

			boltData.Connector = connector;
			// The preload flag and factor are set before BoltTensionResistance is called, so the
			// resistance is computed for a preloaded bolt.
			boltData.IsPreloadedBolt = true;
			boltData.FactorPreloadedBolt = meshData.FactorPreloadBolt;
			double ftrd = codeBridge.BoltTensionResistance(boltData, null, connector);
			AdaptBoltProp(nelTypePbush20, c1, c2, ftrd);

			nelTypePbush20.FLC = 0;
			// The compression side has zero limit force and a residual stiffness of KT·1e-5.
			nelTypePbush20.KTC = nelTypePbush20.KT * 1e-5;

			// Shear stiffness is 3·A·G / plateDistance. For example, A = 2.01e-4, G = 80.8e9 and a
			// distance of 0.02 give about 2.44e9, while a distance of 0 gives an infinite value.
			nelTypePbush20.KS = 3 * area * g / plateDistance;

			//alpha (přírůstek tření se smykovým stykem) a mu ( koeficient smykového tření)
			double alpha, mu;
			codeBridge.GetFrictionFactors(out alpha, out mu);
			// The friction coefficient fs is the code's slotted-hole size factor times the mesh
			// friction coefficient.
			double fs = codeBridge.SizeFactorCoeff(connector.GetMaxSlottedHoleSizeFactor()) * meshData.FrictionCoefficientPbolt;

			double preloadForce = codeBridge.BoltPreloadForce(boltData, fs);
			boltData.AllConnectors = connectionModel.AllConnectors;
			boltData.AllConnectedPlatesConnector = connectionModel.GetFastenerPlates();

			var factorPreloadBolt = codeBridge.FactorPreloadBolt(meshData.FactorPreloadBolt, boltData, fs);
			var factorPreloadBoltFrictionSide = codeBridge.FactorPreloadBoltFrictionSide(boltData, fs);

			preloadForce = preloadForce * factorPreloadBolt;
			fs *= factorPreloadBoltFrictionSide;
			// When the factored preload exceeds FLT, it is capped at FLT, alpha is scaled by FLT/P
			// and fs by P/FLT, which keeps fs·preload unchanged. For example, P = 200 kN and FLT =
			// 160 kN give a ratio of 1.25, so fs 0.5 becomes 0.625 and 0.625·160 = 0.5·200 = 100
			// kN.
			if (preloadForce > nelTypePbush20.FLT)
			{
				alpha *= nelTypePbush20.FLT / preloadForce;
				fs *= preloadForce / nelTypePbush20.FLT;
				preloadForce = nelTypePbush20.FLT;
			}


			//tenze v předepnutém šroubu se nesmí redukovat o alfa ani mu
			double beta = 0.98;

			// Alpha is divided by the code coefficient mu, while the element's Mu gets fs.
			alpha /= mu;

			nelTypePbush20.Fpre = preloadForce;
			nelTypePbush20.Prestr = false;
			nelTypePbush20.Fric = true;

			//uls
			nelTypePbush20.Uls = dbs * 0.01;
			nelTypePbush20.Mmm = 0;
			nelTypePbush20.Alpha = alpha;

			nelTypePbush20.Mu = fs;
			nelTypePbush20.Beta = beta;
			nelTypePbush20.Rft = 1.0e-05;

			nelTypePbush20.ID = propertyId;

			return nelTypePbush20;
		}


		private IPBush20 CreateBoltPropBearing(int propertyId, IConnector connector, IBoltGrid grid, double thp, double fup)
		{
			// These checks only log a warning and do not return, so execution goes on to the
			// dereferences below.
			if (connector == null)
			{
				ideaLogger.LogWarning($"CreateBoltPropBearing parameter connector is null");
			}
			if (connector.Properties == null)
			{
				ideaLogger.LogWarning($"CreateBoltPropBearing parameter connector.Properties is null");
			}
			if (grid == null)
			{
				ideaLogger.LogWarning($"CreateBoltPropBearing parameter grid is null");
			}
			if (codeBridge == null)
			{
				ideaLogger.LogWarning($"CreateBoltPropBearing parameter codeBridge is null");
			}

			double area = connector.Properties.ConnectorGrossArea;
			double areaTens = connector.Properties.ConnectorTensileArea;
			double fu = connector.Properties.fu;
			double innerShankLength = grid.InnerLengthOfShank;
			// This reads ShearPlaneThread after CreateBoltProp may have set it for the GB fatigue
			// case.
			bool shearPlaneThread = grid.ShearPlaneThread;

			if (grid.ConnectedParts.Any(b => rigidBoltPlates.Contains(b.Plate)))
			{
				innerShankLength *= 2;
			}

			if (area < 1e-8)
			{
				double r0 = 14.0 / 1000;
				area = Math.PI * r0 * r0;
				areaTens = area;
				fu = 8e8;
			}

			// Unlike the friction path, the Betap flag comes from the meshSetup field rather than
			// from a parameter.
			BoltData boltData = CreateBoltData(connector, grid, false, meshSetup.ApplyBetapBoltShearResistance);
			boltData.Connector = connector;
			boltData.AllConnectedPlatesConnector = connectionModel.GetFastenerPlates();
			boltData.FillerPlatesIDs = AnalysisModelCreatorOperations.GetPlateNotConnected(this.connectionModel);

			double e = connector.Properties.E;

			//calculating K - stifness
			double dbs = connector.Properties.Diameter;
			double dbh = connector.Properties.HeadDiameter;
			double dbm = dbs - 0.001; //this equation comes from tim problem BT_BB075M16B8.8Tpmt12FastenersRelHoles
			double brp = connector.Properties.WasherDiameter;
			double bfp = connector.Properties.WasherThickness * 2.0;
			double system = innerShankLength;

			double mur = 0;

			double stiffness = AnalysisModelCreatorOperations.StiffnessBoltTension(e, dbs, dbh, dbm, brp, bfp, system, mur, area, areaTens);
			double flt = fu * areaTens;

			IPBush20 nelTypePbush20 = new PBush20();
			nelTypePbush20.KT = stiffness;
			nelTypePbush20.FLT = flt; //pouzije se jen pri vypoctu k2
			nelTypePbush20.KTN = nelTypePbush20.KT * 0.001;

			double c1 = CalcBoltC1(connector);
			double c2 = CalcBoltC2(connector);

			double ftrd = codeBridge.BoltTensionResistance(boltData, null, connector);
			// With shear type None, the tension resistance is lowered by 0.1% before the bilinear
			// curve is built.
			if (grid.ApplyInteractionBolt == BoltShearType.None)
			{
				ftrd *= 0.999; //for me ApplyInteractionBolt was None when shearloadeccentricity is calculated
			}
			AdaptBoltProp(nelTypePbush20, c1, c2, ftrd);

			nelTypePbush20.FLC = 0;
			nelTypePbush20.KTC = nelTypePbush20.KT * 1e-5;

			boltData.Connector = connector;
			// Shear stiffness uses the plate thickness thp and plate strength fup passed in by the
			// caller.
			nelTypePbush20.KS = AnalysisModelCreatorOperations.StiffnessBoltShear(e, dbs, fu, fup, thp);

			double fvrd = codeBridge.BoltShearResistance(shearPlaneThread, boltData);
			// The shear resistance is lowered by 0.1% for shear type None and for both fatigue
			// checks.
			if (grid.ApplyInteractionBolt == BoltShearType.None || meshSetup.AnalysisCheck == (int)CheckType.FatigueAllNCS || meshSetup.AnalysisCheck == (int)CheckType.FatigueAllSFS)
			{
				fvrd *= 0.999; //for me ApplyInteractionBolt was None when shearloadeccentricity is calculated
			}
			nelTypePbush20.KSN = nelTypePbush20.KS * 0.001;
			nelTypePbush20.FLS = fvrd;
			// ydes is the elastic slip at FLS, and the limit Uls is three times that. The logged
			// value is FLS + 0.001·KS·2·ydes = 1.002·FLS, so FLS = 100 kN logs 100.2 kN.
			double ydes = nelTypePbush20.FLS / nelTypePbush20.KS;
			nelTypePbush20.Uls = 3 * ydes;
			double calc_fvrd = nelTypePbush20.FLS + nelTypePbush20.KSN * (nelTypePbush20.Uls - nelTypePbush20.FLS / nelTypePbush20.KS);
			ideaLogger.LogInformation($"Calculated Fvrd in Analysis Model from Uls for Stop at Limit Strain is: {calc_fvrd}");
			// The code's interaction coefficient is used only for shear type None or a fatigue
			// check. Otherwise Mmm is 0.
			nelTypePbush20.Mmm = GetInteractionCoeff(grid.ApplyInteractionBolt == BoltShearType.None);
			if (meshSetup.AnalysisCheck == (int)CheckType.FatigueAllNCS || meshSetup.AnalysisCheck == (int)CheckType.FatigueAllSFS)
			{
				nelTypePbush20.Mmm = GetInteractionCoeff(true);
			}
			nelTypePbush20.Mtype = codeBridge.Mtype();

			nelTypePbush20.ID = propertyId;

			return nelTypePbush20;
		}




		/// <summary>
		/// This returns the codeBridge coefficient when the flag is true and 0 otherwise.
		/// </summary>
		private double GetInteractionCoeff(bool applyInteractionBolt)
		{
			if (applyInteractionBolt)
			{
				return codeBridge.GetInteractionCoeff();
			}
			return 0;
		}

		/// <summary>
		/// Gets bolt C1 conctant
		/// </summary>
		private double CalcBoltC1(IConnector bolt)
		{
			// When an elongation is given, C1 is the hardening stiffness as a fraction of E, up to
			// a strain of a quarter of the elongation. For example, fu = 800e6, fy = 640e6, E =
			// 210e9 and elongation 0.12 give el = 0.03 and C1 = 160e6 / ((0.03 − 0.003048)·210e9)
			// ≈ 0.0283.
			if (bolt.Properties.Elongation > 0.0001)
			{
				double el = 0.25 * bolt.Properties.Elongation;
				double fu = bolt.Properties.fu;
				double fy = bolt.Properties.fy;
				double E = bolt.Properties.E;
				return (fu - fy) / ((el - (fy / E)) * E);
			}
			else
				return CalcBoltC1Grade(bolt);
		}

		/// <summary>
		/// Gets bolt C2 conctant
		/// </summary>
		private double CalcBoltC2(IConnector bolt)
		{
			if (bolt.Properties.Elongation > 0.0001)
			{
				double fy = bolt.Properties.fy;
				double el = bolt.Properties.Elongation;
				double E = bolt.Properties.E;
				// C2 is a quarter of the elongation divided by the yield strain. With the numbers
				// above, 0.03·210e9 / 640e6 ≈ 9.84.
				return 0.25 * el * E / fy;
			}
			else
				return CalcBoltC2Grade(bolt);
		}



		/// <summary>
		/// Gets bolt C1 conctant Grade
		/// </summary>
		private double CalcBoltC1Grade(IConnector bolt)
		{
			// If the grade name has a space, only the first token is looked up, so "B500 SD" is
			// matched as "B500".
			string[] s = bolt.Properties.GradeName.Split(' ');
			string grade = bolt.Properties.GradeName;
			if (s.Count() > 1)
				grade = s[0];

			// Grades not listed keep the default C1 of 0.03.
			double c1 = 0.03;
			switch (grade)
			{
				case "A307":
				case "A307M":
				case "4.6":
				case "4.8":
				case "B400 S":
				case "B400 SD":
				case "B400":
					c1 = 0.011;
					break;


				case "5.6":
					c1 = 0.02;
					break;

				case "5.8":
				case "B500 S":
				case "B500 SD":
				case "B500":
					c1 = 0.021;
					break;

				case "6.8":
					c1 = 0.032;
					break;
				case "A325":
				case "A325M":
				case "8.8":
					c1 = 0.030;
					break;

				case "A490":
				case "10.9":
				case "A490M":
					c1 = 0.026;
					break;
			}
			return c1;
		}

		/// <summary>
		/// Gets bolt C2 conctant from Grade
		/// </summary>
		private double CalcBoltC2Grade(IConnector bolt)
		{
			string[] s = bolt.Properties.GradeName.Split(' ');
			string grade = bolt.Properties.GradeName;
			if (s.Count() > 1)
				grade = s[0];

			// Grades not listed keep the default C2 of 8.0.
			double c2 = 8.0;
			switch (grade)
			{
				case "A307":
				case "A307M":
				case "4.6":
				case "4.8":
				case "B400 S":
				case "B400 SD":
				case "B400":
					c2 = 21.6;
					break;


				case "5.6":
					c2 = 35;
					break;

				case "5.8":
				case "B500 S":
				case "B500 SD":
				case "B500":
					c2 = 12.5;
					break;

				case "6.8":
					c2 = 8.8;
					break;
				case "A325":
				case "A325M":
				case "8.8":
					c2 = 9.5;
					break;

				case "A490":
				case "10.9":
				case "A490M":
					c2 = 5;
					break;
			}
			return c2;
		}


		/// <summary>
		/// reads values from bolt prop (is set in UI) and sets FLT, KTN, Unl elastic limits to bolt prop.
		/// </summary>
		private void AdaptBoltProp(IPBush20 physicalType1D, double c1, double c2, double ftrd)
		{
			double kt = physicalType1D.KT;
			// This builds a bilinear tension curve whose force at Ult = c2·ult equals ftrd: kt·ult
			// + kt·c1·(c2 − 1)·ult = ftrd. For example, kt = 1e9, c1 = 0.03, c2 = 9.5 and ftrd =
			// 100e3 give ult ≈ 7.968e-5, FLT ≈ 79.68 kN and Ult ≈ 7.57e-4, and the logged check
			// returns 100e3.
			double ult = ftrd / (kt * (c1 * c2 - c1 + 1.0));

			physicalType1D.FLT = kt * ult;
			physicalType1D.KTN = physicalType1D.KT * c1;
			physicalType1D.Ucrit = meshSetup.StopAtLimitStrain;
			physicalType1D.Ult = ult * c2;
			// Uls of 1e30 removes the shear displacement limit unless the caller sets Uls
			// afterwards.
			physicalType1D.Uls = 1.0e30;
			double calc_ftrd = physicalType1D.FLT + physicalType1D.KTN * (physicalType1D.Ult - physicalType1D.FLT / physicalType1D.KT);
			ideaLogger.LogInformation($"Calculated Ftrd in Analysis Model from Ult for Stop at Limit Strin is: {calc_ftrd}");
		}

		/// <summary>
		/// reads values from bolt prop (is set in UI) and sets FLT, KTN, Unl elastic limits to bolt prop.
		/// </summary>
		private void AdaptBoltProp(IPBush21 physicalType1D, double c1, double c2, double ftrd)
		{
			// The PBush21 overload sets the same values but writes no log.
			double kt = physicalType1D.KT;
			double ult = ftrd / (kt * (c1 * c2 - c1 + 1.0));

			physicalType1D.FLT = kt * ult;
			physicalType1D.KTN = physicalType1D.KT * c1;
			physicalType1D.Ucrit = meshSetup.StopAtLimitStrain;
			physicalType1D.Ult = ult * c2;
			physicalType1D.Uls = 1.0e30;
		}
		#endregion Bolt methods

		/// <summary>
		/// The constructor creates empty collections and resets the counters. meshSetup stays null
		/// until GenerateAnalysModel assigns it.
		/// </summary>
		public ConnectionAnalysisDispatch()
		{
			supportedPointsFullFix = new HashSet<Node>();
			supportedPointsFreeX = new HashSet<Node>();
			supportedPointsFreeZ = new HashSet<Node>();
			supportedPointsFixRxRyRz = new HashSet<Node>();
			supportedPointsFixZRxRy = new HashSet<Node>();
			supportedPointsFixYRxRz = new HashSet<Node>();
			supportedPointsAll = new HashSet<Node>();
			drivedPoints = new List<int>();
			drivedPointsRbe3 = new List<int>();
			drivedPointsRbe2 = new List<int>();
			meshSetup = null;
			plateHoleShearElements = new Dictionary<IRegion3D, IDictionary<RefinePoint, IList<IPoint3D>>>();
			mpcDepencines = new Dictionary<int, IList<int>>();
			nodeLcss = new Dictionary<int, Matrix44>();
			refPointBeams = new Dictionary<Node, IConnectedBeam>();
			platesElemSize = new Dictionary<int, double>();
			mapMaterialsAdp = new Dictionary<int, CI.StructModel.Libraries.Material.IMaterial>();
			mapMaterialsWld = new Dictionary<int, MaterialIso>();
			// Element ids start from originElemen1DId, and each AddBoltFemElement call or
			// ActualElemen1DId call advances the counter.
			lastElemen1DId = originElemen1DId;
			tensionCancelled = true;
			lastConnectorUid = 0;
			maxNodeId = 1;
			lastPropertyId = 1;
			weldPairedRbe3RefPoints = new Dictionary<int, IList<Tuple<Node, Node>>>();
			pairedRbe3RefPoints1 = new List<Node>();
			pairedRbe3RefPoints2 = new List<Node>();
			mapMatNelWithMatSteel = new Dictionary<IMaterialNonlinearity, IMatSteel>();
			eigbIgnoreList = new List<IFemElement1D>();
			mapRigidPlateBeamWithRbe2 = new Dictionary<int, Rbe2>();
			rigidBoltPlates = new List<IPlate>();
			mapCalculatedFdPlatesTempr = new Dictionary<IPlate, double>();
			matIdsForHss = new List<int>();
			plateRegionElementSizes = new Dictionary<int, double>();
		}

		/// <summary>
		/// This chains to the default constructor first, so the collections exist before the
		/// services are stored.
		/// </summary>
		public ConnectionAnalysisDispatch(IFireDesignService fireDesignService, ISteelSettingsProvider steelSettingsProvider, ICodeEditionData codeEditionData) : this()
		{
			this.fireDesignService = fireDesignService;
			this.steelSettingsProvider = steelSettingsProvider;
			this.codeEditionData = codeEditionData;
		}

		/// <summary>
		/// Generates the analysis model of the connection
		/// </summary>
		public void GenerateAnalysModel(IConnectionModel connectionModel, IAnalysisModel analysisModel, SolverAnalysisType analysisType, CancellationToken cancellationToken)
		{
			// connectionModel, meshSetup and codeBridge are assigned first because later steps and
			// the bolt property methods read them.
			this.connectionModel = connectionModel;
			analysisModel.AnalysisType = analysisType;
			meshSetup = analysisModel.MeshSetupData;
			SetCodeBridge(analysisModel, steelSettingsProvider, codeEditionData);
			AddMaterials(analysisModel, connectionModel);
			AddPlateElementsSize(analysisModel, connectionModel);
			AddBeamElementsSize(analysisModel, connectionModel);
			AddBoreHolesShearGapNets(analysisModel, connectionModel);
			AddRigidInfluence(connectionModel);
			AddBeamElements(analysisModel, connectionModel, cancellationToken);
			AddPlateElements(analysisModel, connectionModel, cancellationToken);
			UpdateElements(analysisModel);
			InitializeData(analysisModel);
			AddSupperElements(analysisModel, connectionModel);
			AddBolts(analysisModel, connectionModel);
			AddBoltsTim(analysisModel, connectionModel);
			AddPins(analysisModel, connectionModel);
			// The rod, anchor and weld steps run only if freeLoadLock is acquired within
			// lockTimeSpan. Otherwise an InvalidOperationException is thrown, and the elements
			// added by the earlier steps stay in analysisModel.
			if (Monitor.TryEnter(freeLoadLock, lockTimeSpan))
			{
				try
				{
					AddRodElements(analysisModel, connectionModel);
					AddAnchors(analysisModel, connectionModel);
					AddWeldElements(analysisModel, connectionModel);
					AddWeldElementsContacts(analysisModel, connectionModel, cancellationToken);
					AddWeldElementsContactsEdge(analysisModel, connectionModel);
					AddCgapElementsToWeldsInContact(analysisModel, connectionModel);
				}
				finally
				{
					// The lock is released in finally, so it is freed even when a weld or contact
					// step throws.
					Monitor.Exit(freeLoadLock);
				}
			}
			else
			{
				throw new InvalidOperationException("FreeLoad lock timeout");
			}
			AddElementOrientation(analysisModel, connectionModel);
			AddFoundation(analysisModel, connectionModel);
			AddLateralTorsionalRestraintAreas(analysisModel, connectionModel);
			AddShearIron(analysisModel, connectionModel);
			AddShearFrictionn(analysisModel, connectionModel);
			AddShearFrictionnSubsoil(analysisModel, connectionModel);
			AddAnchorsConstraintsToBasePlateOrigin(analysisModel, connectionModel);
			AddClosedSectionList(connectionModel, analysisModel);
			SetNelParams(analysisModel, 1);
			AddSpc(analysisModel);
			SetFireAnalysisDegradations(analysisModel, connectionModel);
			// After free nodes are removed, the mapped nodes are refreshed and InitializeData runs
			// a second time.
			AnalysisModelOperation.RemFreeNodes(analysisModel, cancellationToken);
			analysisModel.RefreshMappedNodes();
			InitializeData(analysisModel);
		}

		/// <summary>
		/// Collects base plates which are considered as rigid
		/// </summary>
		private void AddRigidInfluence(IConnectionModel connectionModel)
		{
			// The list is rebuilt on every call and stays empty unless RigidBP is set. It is
			// filled only with anchor grids that have a base plate, through that plate's UniqueId.
			rigidPlates = new List<int>();
			if (meshSetup.RigidBP)
			{
				foreach (IAnchorGrid anchorGrid in connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
				{
					if (anchorGrid.BasePlate != null)
					{
						rigidPlates.Add((anchorGrid.BasePlate as IConnectionPart).UniqueId);
					}
				}
			}
		}

		public int ActualElemen1DId()
		{
			// This returns the current id and then advances the shared counter used by the element
			// creators.
			return lastElemen1DId++;
		}
	}
}
