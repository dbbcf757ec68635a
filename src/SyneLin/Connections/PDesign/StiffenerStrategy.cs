/*
 * Works out stiffener dimensions, materials and weld sizes for the pre-design of a connection.
 * Design wraps GetCmdData, which reads the stiffener parameters into the shared fields
 * _stiffenerParam, _connectedBeam and _connectedPart. It then runs CalculatePreDesignEquations
 * alone, or CalculateInitDesignEquations first and then CalculatePreDesignEquations. The init step
 * may repoint _connectedBeam and _connectedPart before the pre-design step reads them. Both
 * calculation methods rely on those fields, so GetCmdData has to run before either is called
 * directly.
 */
using CI.ApplicationSettings.PreDesign;
using CI.Geometry2D.Shapes.Steel;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using OM = CI.StructModel;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Libraries.Material;
using SyneLin.WsLibCssService;

namespace SyneLin.Connections.PDesign
{
	public class StiffenerStrategy : PDStrategyBase
	{
		private readonly IPDSettings _pDSettings;
		private IStiffenerParam _stiffenerParam;
		private IConnectedBeam _connectedBeam;
		private IConnectionPart _connectedPart;

		public StiffenerStrategy(IPDSettings pDSettings)
		{
			_pDSettings = pDSettings;
		}

		/// <summary>
		/// Any exception from GetCmdData, including the invalid-input one, is swallowed here, so
		/// callers get null instead of an error.
		/// </summary>
		public override IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType)
		{
			IPDDesignData data = null;

			try
			{
				var cmdData = GetCmdData(pDInput, preDesignType);
				PDDesignData design = new PDDesignData();
				design.SetListCmdData(cmdData);
				data = design;
			}
			catch (Exception)
			{
				// ignored
			}

			return data;
		}

		public IConnectionCmdData GetCmdData(IPDInput pDInput, PreDesignType preDesignType)
		{
			// Parameters that are not IStiffenerParam make the method throw; Design turns that
			// into a null result.
			_stiffenerParam = pDInput.FindOrCreateParameters() as IStiffenerParam;
			if (_stiffenerParam == null)
			{
				throw new Exception(Messages.Predesignreceivedinvalidinput + @" : " + preDesignType + @" - " + @"StiffenerStrategy");
			}

			_connectedBeam = _stiffenerParam.RootObject;
			_connectedPart = _stiffenerParam.ConnectedPart;
			StiffenerData newData = null;
			// Parameters without ICommandData<StiffenerData> give a null result. A failure inside
			// the calculations is swallowed, and newData keeps whatever was last assigned to it.
			if (_stiffenerParam is ICommandData<StiffenerData> command)
			{
				try
				{
					if (preDesignType == PreDesignType.Predesign)
					{
						newData = CalculatePreDesignEquations(command.GetData(), pDInput);
					}
					else
					{
						newData = CalculateInitDesignEquations(command.GetData(), pDInput);
						newData = CalculatePreDesignEquations(newData, pDInput);
					}
				}
				catch (Exception)
				{
					// ignored
				}
			}

			return newData;
		}

		public StiffenerData CalculateInitDesignEquations(StiffenerData newStiffenerData, IPDInput pDInput)
		{
			int objectId = newStiffenerData.ObjectId;

			// IsConnectedTo comes from the base class. When it matches no beams, the data is
			// returned unchanged and the shared fields keep the values set by GetCmdData.
			var connectedObjects = pDInput.GetConnectionData().Beams.Values.Where(i => IsConnectedTo(objectId, i.OperationId, false)).ToList();
			if (connectedObjects.Count == 0)
			{
				return newStiffenerData;
			}

			var column = connectedObjects.Find(i => i.IsColumn());
			IConnectedBeam perpendicularConnected = connectedObjects.Find(i => !i.IsColumn());
			IConnectedBeam otherConnected = connectedObjects.Find(i => i != perpendicularConnected);

			var beamsConnectionToPerpedicular = connectedObjects.Where(i => !i.IsColumn());
			var beamsConnectionToParallel = connectedObjects.Where(i => i.IsColumn());

			// A column is preferred as the host beam. Otherwise the first non-column beam is used;
			// if neither exists, the field keeps its earlier value.
			if (column != null)
			{
				_connectedBeam = column;
			}
			else if (perpendicularConnected != null)
			{
				_connectedBeam = perpendicularConnected;
			}

			newStiffenerData.ConnectedObjectId = CreateConnectedObjectId(_connectedBeam.OperationId);
			// Picks the part the stiffener ties to. With one beam, or only columns, it is the
			// first match. With only beams (two or more), it is the first beam that is not the
			// host, e.g. [B1, B2] gives host B1 and part B2. A mix such as [C, B1] gives host C
			// and part B1.
			if (connectedObjects.Count == 1 || beamsConnectionToParallel?.Count() == connectedObjects.Count)
			{
				_connectedPart = connectedObjects.First();
			}
			else if (beamsConnectionToPerpedicular?.Count() == connectedObjects.Count)
			{
				_connectedPart = otherConnected;
			}
			else
			{
				_connectedPart = perpendicularConnected;
			}

			newStiffenerData.ConnectedPartId = CreateConnectedObjectId(_connectedPart.OperationId);

			// Only the first plate of the host beam is checked, and only a steel material sets the
			// plate label.
			var p = _connectedBeam.Plates.Values.First().Material as OM.Libraries.Material.IMatSteel;
			if (p != null)
			{
				string partName = Messages.Plate + @": " + p.Name;
				newStiffenerData.PlateSteel = partName;

				if (pDInput.GetCodeType() == CodeType.EN1993_2005 || pDInput.GetCodeType() == CodeType.AISC360_2010)
				{
					newStiffenerData.Weld.PartsMaterialType = partName;
				}
			}

			// A bearing distance is set only when there is no connected part and the host is not a
			// column; every other case gets 0.
			newStiffenerData.BearingToStiffenerDistance = (_connectedPart == null && !_connectedBeam.IsColumn())
				? (_pDSettings.GetPreferedRounding() == PreferredRounding.Imperial) ? 0.1016 : 0.1
				: 0.0;
			// Both defaults are overwritten by CalculatePreDesignEquations, which always follows
			// this method in GetCmdData.
			newStiffenerData.Thickness = (_pDSettings.GetPreferedRounding() == PreferredRounding.Imperial) ? 0.0127 : 0.012;
			newStiffenerData.Weld.Thickness = (_pDSettings.GetPreferedRounding() == PreferredRounding.Imperial) ? 0.00635 : 0.004;
			newStiffenerData.UseAutoWeld = false;

			// For a circular hollow host, the stiffener length is the outer diameter plus 0.1,
			// rounded as a width.
			var col = _connectedBeam.Member.CrossSection.Components[0].Geometry as CssSteelCircularHollow;
			if (col != null)
			{
				var rad = (col.OuterRadius * 2) + 0.1;
				newStiffenerData.LengthOfStiffener = OM.Extensions.Extensions.RoundTo(rad, _pDSettings.GetPreferedRounding(), Messages.Width);
			}

			return newStiffenerData;
		}

		public StiffenerData CalculatePreDesignEquations(StiffenerData newStiffenerData, IPDInput pDInput)
		{
			IEnumerable<IPlate> connectedPlate = null;
			IEnumerable<IPlate> connectedBeam = null;
			IEnumerable<IPlate> connectedColumn = null;

			// Chooses where to look for plates: the host beam's plates when there is no connected
			// part, the part's own plates when it is a beam, or just the part itself when it is a
			// plate.
			if (_connectedPart == null)
			{
				var plates = _connectedBeam.Plates.Values;
				     connectedPlate = plates.Where(t => (t.PartType & ConnectionPartType.Plate) > 0);
					 connectedBeam = _connectedBeam.Plates.Values.Where(t => t.PartType == ConnectionPartType.Beam);
					 connectedColumn = _connectedBeam.Plates.Values;
			}
			else
			{
				if (_connectedPart is IConnectedBeam connectedPart)
				{
					   connectedPlate = connectedPart.Plates.Values.Where(t => (t.PartType & ConnectionPartType.Plate) > 0);
						connectedBeam = connectedPart.Plates.Values.Where(t => t.PartType == ConnectionPartType.Beam);
						connectedColumn = connectedPart.Plates.Values;
				}
				else if (_connectedPart is IPlate plate)
				{
						connectedColumn = new IPlate[] {plate};
				}
			}

			// Priority order is plate-flagged parts (tested with a bitwise flag), then beam parts,
			// then any plate. The thickest plate in the first non-empty group sets the stiffener
			// thickness; with no plate at all, the thickness becomes the rounded value of 0.
			IPlate connectedPartPlate = null;
			if (connectedPlate != null && connectedPlate.Any())
			{
				connectedPartPlate = connectedPlate.MaxBy(t => t.Thickness);
			}
			else if (connectedBeam != null && connectedBeam.Any())
			{
				connectedPartPlate = connectedBeam.MaxBy(t => t.Thickness);
			}
			else if (connectedColumn != null && connectedColumn.Any())
			{
				connectedPartPlate = connectedColumn.MaxBy(t => t.Thickness);
			}

			double thicknessOfConnectedPart = (connectedPartPlate != null) ? connectedPartPlate.Thickness : 0;
			newStiffenerData.Thickness = OM.Extensions.Extensions.RoundTo(thicknessOfConnectedPart, _pDSettings.GetPreferedRounding(), Messages.Width);

			/* Update Stiffener plate material */
			bool updateStiffenerMaterial = string.IsNullOrEmpty(newStiffenerData.BaseMetalName);
			// The material is updated only while BaseMetalName is empty. It comes from the first
			// plate whose parent is this stiffener parameter.
			if (updateStiffenerMaterial)
			{
				var plate = pDInput.GetConnectionData().Plates.Values.FirstOrDefault(p => p.Parent == _stiffenerParam);
				if (plate != null)
				{
					IMaterial newMaterial = plate.Material;
					if (newMaterial != null)
					{
						newStiffenerData.PlateSteel = Messages.Plate + @": " + newMaterial.Name;
					}
				}
			}

			/* update weld sizing */
			IDictionary<int, IWeld> welds = pDInput.GetConnectionData().Welds;
			IEnumerable<IWeld> objectwelds = welds?.Values?.Where(j => j.OperationId == _stiffenerParam.ObjectId);
			IWeld highestWeld = null;
			double maxWeld = 0;
			// Only two-part welds on the stiffener's object that touch a stiffener or rib plate
			// count. That plate gets the new thickness before sizing, so the minimal weld reflects
			// it. The largest size, compared with a 1e-10 tolerance, wins; with no qualifying
			// weld, the size stays 0.
			if (objectwelds.Any())
			{
				foreach (var wc in objectwelds)
				{
					if (wc.Welded.Length == 2)
					{
						var c = Array.Find(wc.Welded, j => IsStiffenerPlate(j as IPlate)) as IPlate;
						if (c != null)
						{
							c.SetMaterialThickness(newStiffenerData.Thickness);
							var weldSize = wc.GetWeldMinimalThicknessLoadFactorNew(_pDSettings, pDInput.GetCodeType(), WeldDesignApproach.Thickness, WeldLoadType.Normal, double.NaN, null);
							if (weldSize.HasValue && weldSize.Value.IsGreater(maxWeld, 1e-10))
							{
								maxWeld = weldSize.Value;
								highestWeld = wc;
							}
						}
					}
				}
			}

			newStiffenerData.Weld.Thickness = maxWeld;

			var saveWelds = pDInput.GetCodeType() == CodeType.EN1993_2005 || pDInput.GetCodeType() == CodeType.AISC360_2010;
			// For EN 1993 and AISC 360 codes, an empty parts material is filled from the governing
			// weld's material, falling back to BaseMetalName.
			if (string.IsNullOrEmpty(newStiffenerData.Weld.PartsMaterialType) && saveWelds)
			{
				var weldData = newStiffenerData.Weld;
				IMaterial weldParent;
				var parentName = highestWeld != null
					? (weldParent = highestWeld.Material)?.Name ?? newStiffenerData.BaseMetalName
					: newStiffenerData.BaseMetalName;

				weldData.PartsMaterialType = parentName;
			}

			return newStiffenerData;
		}

		internal static bool IsStiffenerPlate(IPlate plate)
		{
			// Null-safe, so it works on the result of an `as IPlate` cast. Both stiffener and rib
			// parts count as stiffener plates.
			return (plate != null) && (plate.PartType == ConnectionPartType.Stiffener || plate.PartType == ConnectionPartType.Rib);
		}
	}
}
