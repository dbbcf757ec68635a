/*
 * Maps the properties of a general plate operation between the editor's library data and a
 * GeneralPlateData command object. CreateMyDefine registers every property under an integer key
 * built from a myID value plus shiftId. MyValidate then hides or shows those keys for the chosen
 * shape and location mode. InitializeOperation and CleanUpDefaultValues fill in defaults from the
 * connection model. FromCM and ToCM copy values between the two forms. Plate basics and welds go
 * to two sub-commands; the weld one exists only when shiftId is 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CI;
using CI.ApplicationSettings.PreDesign;
using CI.StructModel.Libraries.Material;
using ConModeler.Properties;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.GeometricItems;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.Common;
using Resources = ConModeler.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Library command for one general plate. Every key it reads or writes is a myID value offset
	/// by shiftId, so several instances can share one LibItemData. Keys 105, 150 and 151 are used
	/// unshifted.
	/// </summary>
	[System.Runtime.InteropServices.Guid("a7418c52-367a-4a88-91f6-d163335400aa")]
	public class GeneralPlateLibCmd: LibCommandItem<GeneralPlateData>
	{
		/// <summary>
		/// Only spaces separate the coordinate-system values. Empty entries are dropped on split,
		/// so repeated spaces are harmless.
		/// </summary>
		private static readonly char[] LcsDataSeparators = new[] { ' ' };
		/// <summary>
		/// Holds the shared plate properties. Both MyValidate and the FromCM/ToCM pair delegate to
		/// it before doing their own work.
		/// </summary>
		private PlateDataSubLib basicPlateData;
		/// <summary>
		/// Stays null unless shiftId is 0, so every weld step here goes through a null-conditional
		/// call or a null check.
		/// </summary>
		private WeldSubLibCmd weldData;
		/// <summary>
		/// This instance's offset, added to every property key. The static GetPlateLcs takes it as
		/// an argument.
		/// </summary>
		private readonly int shiftId = 0;

		#region Light version section
		/// <summary>
		/// Property identifiers whose integer values, plus shiftId, are the keys in the library
		/// data. Values come from declaration order, so inserting a member renumbers every later
		/// key and no longer matches data saved earlier.
		/// </summary>
		public enum myID
		{
			MainGroup = 0,
			Shape,
			ShapeRectB1,
			ShapeRectB2,
			ShapeRectH1,
			ShapeRectH2,
			ShapeCircR,

			LocationGroup,

			LocRelatedTo,

			LocJointX,
			LocJointY,
			LocJointZ,
			LocJointRx,
			LocJointRy,
			LocJointRz,
			
			LocMember,
			LocMemberType,
			LocMemberLocation,
			LocPlateType,
			LocPlateLocation,
			LocPlateYposition,
			LocPlate,
			
			LocXposition, 
			LocPitch, 
			LocRotation, 
			LocIsWelded, 
			PolygonData, 
			CoordSysData, 
			LocPlateEdgeInx, 
			Version, 
			OriginalModelId, 
			LocMemberBotSidesLocation,
			LocRelatedToLcs,
			
			PlateType,
		}

		/// <summary>
		/// Keys for the joint offset and rotation, already shifted. MyValidate hides them unless
		/// the plate is placed relative to the joint.
		/// </summary>
		private myID[] locJointEnums;
		/// <summary>
		/// Keys used only for member or plate placement, already shifted. MyValidate hides them for
		/// joint and LCS placement.
		/// </summary>
		private myID[] locNoJointEnums;
		#endregion

		#region Constructors
		/// <summary>
		/// The shiftId field must be set before CalculateHiddenPropertyGridEnums runs, because that
		/// method bakes the offset into both key arrays.
		/// </summary>
		public GeneralPlateLibCmd( IConnectionEditorContextProvider contextProvider, int shiftId = 0 )
			: base( contextProvider, null )
		{
			this.shiftId = shiftId;
			// Only the unshifted instance owns a weld sub-command. Shifted instances have no weld
			// properties and also skip the header group in CreateMyDefine.
			if( shiftId == 0 ) {
				this.weldData = new WeldSubLibCmd( );
			}
			basicPlateData =  new PlateDataSubLib( 0.01 );

			// Falls back to a new units provider if the base constructor left none, so later
			// define and validate calls always have one.
			if( this.myUnitsProvider == null ) {
				this.myUnitsProvider = new SyneLin.Common.UnitsProvider( );
			}

			this.CalculateHiddenPropertyGridEnums( );
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Fills the two arrays once, at construction. A later change to shiftId would not reach
		/// them.
		/// </summary>
		private void CalculateHiddenPropertyGridEnums( )
		{
			locJointEnums = new[] 
			{
				myID.LocJointX + shiftId,
				myID.LocJointY + shiftId,
				myID.LocJointZ + shiftId,
				myID.LocJointRx + shiftId,
				myID.LocJointRy + shiftId,
				myID.LocJointRz + shiftId
			};

			locNoJointEnums = new[] 
			{
				myID.LocMember + shiftId,
				myID.LocMemberType + shiftId,
				myID.LocMemberLocation + shiftId,
				myID.LocPlateType + shiftId,
				myID.LocPlateLocation + shiftId,
				myID.LocPlateYposition + shiftId,
				myID.LocPlate + shiftId,
				myID.LocXposition + shiftId,
				myID.LocPitch + shiftId,
				myID.LocRotation + shiftId,
				myID.LocIsWelded + shiftId,
				myID.LocPlateEdgeInx + shiftId
			};
		}
		#endregion

		#region Override methods
		/// <summary>
		/// Registers every property with its default value. Dimension defaults are snapped to the
		/// context's rounding preference by GetClosestDefaultSize.
		/// </summary>
		public override void CreateMyDefine( LibItemDefine def )
		{
			PreferredRounding rounding = this.myContextProvider.ActualContext.Rounding;

			PlateType defaultPlateType;

			// first group
			if( shiftId == 0 ) {
				def.AddGroupe( shiftId, SyneLin.Connections.Properties.Resources.CmdName_GeneralPlateHeader, String.Empty );
				defaultPlateType = PlateType.General;
			}
			else {
				defaultPlateType = PlateType.Stem;
			}

			// Plate-basics properties are registered before the shape properties, so they come
			// first in the definition.
			this.basicPlateData.AddMyDefine(def, this.myContextProvider.ActualContext, this.myUnitsProvider);
		   

			def.AddEnum<PlateShapeCode>( (int)myID.Shape + shiftId, Resources.GenPlate_Shape, Resources.GenPlate_ShapeTT,
				PlateShapeCode.Rectangle, LibCmdDefines.ShapeCodeRectCircPolygonDefine);

			var defaultWidth = CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.200, rounding);
			// B1 and H2 default to zero, while B2 and H1 get rounded nonzero defaults.
			def.AddDouble( (int)myID.ShapeRectB1 + shiftId, Resources.GenPlate_ShapeRectB1, Resources.GenPlate_ShapeRectB1TT, 0, TypeUnit.Length );

			def.AddDouble( (int)myID.ShapeRectB2 + shiftId, Resources.GenPlate_ShapeRectB2, Resources.GenPlate_ShapeRectB2TT, defaultWidth, TypeUnit.Length );
			var defaultShapeRectH1 = CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.120, rounding);
			def.AddDouble( (int)myID.ShapeRectH1 + shiftId, Resources.GenPlate_ShapeRectH1, Resources.GenPlate_ShapeRectH1TT, defaultShapeRectH1 , TypeUnit.Length );
			def.AddDouble( (int)myID.ShapeRectH2 + shiftId, Resources.GenPlate_ShapeRectH2, Resources.GenPlate_ShapeRectH2TT, 0, TypeUnit.Length );
			def.AddDouble( (int)myID.ShapeCircR + shiftId, Resources.GenPlate_ShapeCircR, Resources.GenPlate_ShapeCircRTT, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.1, rounding),
				TypeUnit.Length );
			// Polygon mode starts from this region string until FromCM or the user replaces it.
			def.AddObject<RegionDataCmdProp>( (int)myID.PolygonData + shiftId, Resources.PolygonCaption, Resources.PolygonCaption, new RegionDataCmdProp
			{
				Shape = @"M -0.1 -0.1 L 0.1 -0.1 L 0.1 0.1 L -0.1 0.1 Z"
			}, true, TypeUnit.None );

			// Stored as a single string; the named converter is handed to the definition for
			// editing it as a list of doubles. GetPlateLcs later expects twelve space-separated
			// invariant-culture numbers in it.
			def.AddString( (int)myID.CoordSysData + shiftId, Resources.CoordSystem, Resources.CoordSystem, String.Empty, TypeUnit.Other,
				"ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter", null);

			def.AddEnum<PlateRelatedTo>( (int)myID.LocRelatedTo + shiftId, Resources.GenPlate_RelatedTo, Resources.GenPlate_RelatedToTT
				, PlateRelatedTo.ToJoint, LibCmdDefines.JointMemberPlateDefine );
			def.AddString( (int)myID.LocRelatedToLcs + shiftId, Resources.GenPlate_RelatedTo, Resources.GenPlate_RelatedToTT,
				Resources.CoordSystem);

			// All six joint fields share one tooltip template each: axis names go into the X
			// template, rotation axes into the Rx template.
			def.AddDouble( (int)myID.LocJointX + shiftId, "X", string.Format(Resources.GenPlate_LocJointXTT, "X"), 0, TypeUnit.Length );
			def.AddDouble( (int)myID.LocJointY + shiftId, "Y", string.Format(Resources.GenPlate_LocJointXTT, "Y"), 0, TypeUnit.Length );
			def.AddDouble( (int)myID.LocJointZ + shiftId, "Z", string.Format(Resources.GenPlate_LocJointXTT, "Z"), 0, TypeUnit.Length );

			def.AddDouble( (int)myID.LocJointRx + shiftId, "Rx", string.Format( Resources.GenPlate_LocJointRxTT, "X" ), 0, TypeUnit.Angle );
			def.AddDouble( (int)myID.LocJointRy + shiftId, "Ry", string.Format( Resources.GenPlate_LocJointRxTT, "Y" ), 0, TypeUnit.Angle );
			def.AddDouble( (int)myID.LocJointRz + shiftId, "Rz", string.Format( Resources.GenPlate_LocJointRxTT, "Z" ), 0, TypeUnit.Angle );
			 
			// Member and plate selections are stored as SelectOpCmdProp objects. Code elsewhere in
			// this class reads their ActualId.
			def.AddObject<SelectOpCmdProp>( (int)myID.LocMember + shiftId, Resources.Member, Resources.GenPlate_LocMemberTT, new SelectOpCmdProp( ), true, TypeUnit.None );
			def.AddObject<SelectOpCmdProp>( (int)myID.LocPlate + shiftId, Resources.PlateCaption, Resources.GenPlate_LocPlateTT, new SelectOpCmdProp( ), true, TypeUnit.None );
			
			def.AddEnum<ConnectionPartType>( (int)myID.LocMemberType + shiftId, Resources.Type, Resources.GenType_LocMemberTypeTT,
				ConnectionPartType.Rib, LibCmdDefines.RibWidenerDoublerDefine );
			def.AddEnum<ConnectionPartType>( (int)myID.LocPlateType + shiftId, Resources.Type, Resources.GenType_LocPlateTypeTT,
				ConnectionPartType.Rib, LibCmdDefines.RibWidenerDoublerDefine );
			def.AddEnum<PositionCode>( (int)myID.LocMemberLocation + shiftId, Resources.LocationCaption, Resources.GenPlate_LocMemberLocationTT,
				PositionCode.Front, LibCmdDefines.FrontRearBothCenterDefine );
			// This key holds the location for ribs and doublers on a member. LocMemberLocation
			// above is used only for wideners; FromCM and ToCM pick between them by part type.
			def.AddEnum<PositionCode>( (int)myID.LocMemberBotSidesLocation + shiftId, Resources.LocationCaption, Resources.GenPlate_LocMemberLocationTT2,
				PositionCode.Front, LibCmdDefines.FrontRearBothDefine );
			def.AddEnum<PositionCode>( (int)myID.LocPlateLocation + shiftId, Resources.LocationCaption, Resources.GenPlate_LocPlateLocationTT,
									  PositionCode.Front, LibCmdDefines.FrontRearDefine );
			// Stored one-based with a default of 1. FromCM adds one and ToCM subtracts one, so the
			// command data holds a zero-based index.
			def.AddInt((int)myID.LocPlateEdgeInx + shiftId, Resources.Cmd_Weld_EdgeInx, Resources.GenPlate_PlateEdgeInxTT, 1);
			def.AddDouble( (int)myID.LocXposition + shiftId, Resources.Cmd_PositionX, Resources.GenPlate_LocXpositionTT, 0, TypeUnit.Length );
			def.AddDouble( (int)myID.LocPlateYposition + shiftId, Resources.Cmd_PositionY, Resources.GenPlate_LocYpositionTT, 0, TypeUnit.Length );
			def.AddDouble( (int)myID.LocRotation + shiftId, Resources.GenPlate_LocRotation, Resources.GenPlate_LocRotationTT, 0, TypeUnit.Angle );
			def.AddDouble( (int)myID.LocPitch + shiftId, Resources.GenPlate_LocPitch, Resources.GenPlate_LocPitchTT, 0, TypeUnit.Angle );
			def.AddBool( (int)myID.LocIsWelded + shiftId, Resources.ConnectionType_Welded, String.Empty, true );
			
			// Weld properties are defined only when the weld sub-command exists, which happens
			// when shiftId is 0.
			this.weldData?.AddMyDefine(def, this.myContextProvider.ActualContext);
			def.AddInt((int)myID.Version + shiftId, @"Version", string.Empty, 0);
			def.AddString((int)myID.OriginalModelId + shiftId, "OriginalModelId", "OriginalModelId", string.Empty, TypeUnit.None, null, null);
			def.AddEnum<PlateType>((int)myID.PlateType + shiftId, @"General plate type", @"General plate type", defaultPlateType, LibCmdDefines.GeneralPlateTypeDefine);
		}

		/// <summary>
		/// Sets material and weld defaults from the plate this one attaches to. It returns at once
		/// when the context has no web-service data or the weld sub-command is missing.
		/// </summary>
		public override void CleanUpDefaultValues( LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true )
		{
			ConnectionDataContract wsData = context?.DataWs;
			if( wsData == null || !TemplatesTools.Exist( this.weldData ) ) {
				return;
			}

			bool isRounding = pDSettings.PreferredRounding == PreferredRounding.Rounding;

			// Used to find this operation's own plate and its welds in the model.
			int currentOperationId = GetOperationID( libData );
			// Starts from the model's first plate. The switch below replaces it only for member or
			// plate placement.
			IPlate mainPltObject = context.ConnectionModel.AllPlates?.Values.FirstOrDefault();
			IPlate plt = null;

			PlateRelatedTo relatedTo = libData.ReadEnum<PlateRelatedTo>( (int)myID.LocRelatedTo + shiftId );
			switch ( relatedTo ) {
				case PlateRelatedTo.ToMember:
					SelectOpCmdProp memberProp = libData.ReadObject<SelectOpCmdProp>( (int)myID.LocMember + shiftId );
					if( memberProp.ActualId > 0 ) {
						IConnectedBeam beamForSelect = context.ConnectionModel.BeamByOperationId( memberProp.ActualId );
						if( beamForSelect != null ) {
							var beamPltList = beamForSelect.Plates.Values.ToList( );
							// The selection's ActualId is one-based into the beam's plate list.
							// For example, ActualId 1 gives index 0, the first plate. An
							// out-of-range index keeps the model's first plate.
							int prtId = libData.ReadObject<SelectOpCmdProp>( (int)myID.LocPlate + shiftId ).ActualId - 1;
							if( prtId >= 0 && prtId < beamPltList.Count ) {
								mainPltObject = beamPltList[prtId];
							}
						}
					}
					break;
				case PlateRelatedTo.ToPlate:
					SelectOpCmdProp plateProp = libData.ReadObject<SelectOpCmdProp>( (int)myID.LocPlate + shiftId );
					// The as-cast gives null when the operation id does not name a plate. The
					// HasValue checks below then skip both the weld resize and the material write.
					mainPltObject = context.ConnectionModel.PartByOperationId( plateProp.ActualId ) as IPlate;
					break;
			}

			// Default weld size picked by the rounding preference. It is replaced only when
			// cleanup is requested and existing welds are found.
			var size = isRounding ? 0.00635 : 0.004;
			if( cleanup ) {
				if ( mainPltObject.HasValue() ) {
					// The plate created by this operation: same operation id and a general-plate
					// part type. It is preferred over mainPltObject when choosing material below.
					plt = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault( p => p.OperationId == currentOperationId && IsGeneralPlatePart(p) );
					
					var allWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, plt).Item1;
					if(allWelds.Any())
					{
						// The first item of the returned pair becomes the size, and it is written
						// to every weld of the operation.
						var size2 = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, allWelds);
						size = size2.Item1;
						allWelds?.ForEach(w => w.Size = size);
					}
				}
			}

			if( mainPltObject.HasValue( ) ) {
				// Keeps the current weld type so that only size and material change when the weld
				// is rewritten.
				WeldDataCmdProp curLibDataWeldData = libData.ReadObject<WeldDataCmdProp>(105);	
				IMaterial plateMaterial = plt?.Material ?? mainPltObject?.Material;
				// A non-steel plate falls back to the first steel material in the web-service
				// data. If none exists, neither material nor weld is written.
				if ( !( plateMaterial is IMatSteel ) ) {
				    MaterialData steelMaterial = wsData.Materials.Values.FirstOrDefault( ob => ob.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.Steel );
				    if ( steelMaterial.HasValue() ) {
				        libData.WriteMaterial(steelMaterial.IdMprl.Id, 150);
				        string steelName = steelMaterial.ReadMprlName();
                        libData.WriteWeld( curLibDataWeldData.WeldType, size, steelName, wsData, 105 );                        
				    }
				}
				else {
				    libData.WriteMaterial( plateMaterial, 150 );
				    // Steel case: the material comes from the plate itself, and the weld is
				    // written against the operation's plate when one was found, else the main
				    // plate.
				    libData.WriteWeld( curLibDataWeldData.WeldType, size, plt ?? mainPltObject, wsData, 105 );
				}
			}
		}

		
		/// <summary>
		/// Writes rounding-dependent thickness and shape sizes, selects the first beam, then fills
		/// material and weld defaults.
		/// </summary>
		public override void InitializeOperation( LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings )
		{
			bool isRounding = pDSettings.PreferredRounding == PreferredRounding.Rounding;
			libData.WritePlateThickness(isRounding ? 0.0127 : 0.01);
			libData.WriteDouble( (int)myID.ShapeRectB1 + shiftId, isRounding ? 0.2032 : 0.2 );
			libData.WriteDouble( (int)myID.ShapeRectB2 + shiftId, isRounding ? 0.1016 : 0.1 );
			libData.WriteDouble( (int)myID.ShapeRectH1 + shiftId, isRounding ? 0.15239999999999998 : 0.15 );
			libData.WriteDouble( (int)myID.ShapeRectH2 + shiftId, isRounding ? 0.0508 : 0.05 );
			libData.WriteDouble( (int)myID.ShapeCircR + shiftId, isRounding ? 0.1016 : 0.1 );

			// first beam
			IConnectedBeam beam = context.ConnectionModel.Beams?.Values.FirstOrDefault();
			// With no beam, or a beam with no plates, only the sizes above are written and the
			// member selection stays unset.
			if( beam == null || beam.Plates?.Count == 0 ) {
				return;
			}

			libData.WriteObject<SelectOpCmdProp>( (int)myID.LocMember + shiftId, new SelectOpCmdProp
			{
				ActualId = beam.OperationId
			} );

			if( context?.DataWs == null ) {
				return;
			}

			// Passes cleanup false, so existing welds keep their sizes and only the default size,
			// material and weld type are written.
			CleanUpDefaultValues( libData, context, pDSettings, false );
		}

		/// <summary>
		/// Builds the visibility map for the current values and checks them. It returns false with
		/// ret.Message set on bad coordinate-system data or a plate-basics error. It also returns
		/// false when joint placement has zero thickness. On success it sets ret.ResData.
		/// </summary>
		public override bool MyValidate( bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret )
		{
			// These five fields are always hidden. The LCS case further down replaces the
			// LocRelatedToLcs entry.
			ret.UnVisibility[(int)myID.PlateType + shiftId] = true;
			ret.UnVisibility[(int)myID.OriginalModelId + shiftId] = true;
			ret.UnVisibility[(int)myID.Version + shiftId] = true;
			ret.UnVisibility[(int)myID.LocIsWelded + shiftId] = true;
			ret.UnVisibility[(int)myID.LocRelatedToLcs + shiftId] = true;

			string err;
			// Passed by ref to the weld sub-command's validation, then reset to false before the
			// plate-basics validation.
			bool singlePlate = true;
			bool coordSysVisible = false;
			bool specificPlates = false;
			bool negativePlate = false;
			int currentOperationId = GetOperationID( data );

			var plateShapeCode = data.ReadEnum<PlateShapeCode>( (int)myID.Shape + shiftId );
			if( plateShapeCode != PlateShapeCode.Polygon ) {
				ret.UnVisibility[(int)myID.PolygonData + shiftId] = true;
			}
			// Hides the size fields that belong to the other shapes; throws for an unknown shape
			// code.
			SetVisibilityForShape( plateShapeCode, ret );

			// The first switch sets visibility by placement mode. Modes with no case here leave
			// the map unchanged at this step.
			var relatedTo = data.ReadEnum<PlateRelatedTo>( (int)myID.LocRelatedTo + shiftId );
			switch( relatedTo ) {
				case PlateRelatedTo.ToJoint:
					// to joint
					LibCmdTools.SetVisibilityFor<myID>( locNoJointEnums, true, ret.UnVisibility );
					ret.UnVisibility[(int)myID.LocMemberBotSidesLocation + shiftId] = true;
					break;

				case PlateRelatedTo.ToMember:
					// to member
					LibCmdTools.SetVisibilityFor<myID>( locJointEnums, true, ret.UnVisibility );
					ret.UnVisibility[(int)myID.LocMemberLocation + shiftId] = true;
					ret.UnVisibility[(int)myID.LocPlateType + shiftId] = true;
					ret.UnVisibility[(int)myID.LocPlateYposition + shiftId] = true;

					SelectOpCmdProp memberProp = data.ReadObject<SelectOpCmdProp>( (int)myID.LocMember + shiftId );
					LibCmdTools.SetFilterForBeam( data, context, currentOperationId, ret, memberProp,
						(int)myID.LocMember + shiftId );
					
					if( memberProp.ActualId > 0 ) {
						IConnectedBeam beamForSelect = context.ConnectionModel.BeamByOperationId( memberProp.ActualId );
						if( beamForSelect != null ) {
							var beamPltList = beamForSelect.Plates.Values.ToList( );
							// The last argument, 1, lines up with the one-based plate selection
							// read elsewhere in this class.
							SetPlateOfBeamFiltering( data, ret, (int)myID.LocPlate + shiftId, beamPltList, 1 );
						}
					}
					break;

				case PlateRelatedTo.ToPlate:
					// to plate
					LibCmdTools.SetVisibilityFor<myID>( locJointEnums, true, ret.UnVisibility );
					ret.UnVisibility[(int)myID.LocMember + shiftId] = true;
					ret.UnVisibility[(int)myID.LocMemberLocation + shiftId] = true;
					ret.UnVisibility[(int)myID.LocMemberType + shiftId] = true;

					IEnumerable<IPlate> plInt = context.ConnectionModel.Parts.Values.OfType<IPlate>( );

					SelectOpCmdProp plateProp = data.ReadObject<SelectOpCmdProp>( (int)myID.LocPlate + shiftId );
					LibCmdTools.SetFilterForPlate( data, context, currentOperationId, ret, plateProp,
						(int)myID.LocPlate + shiftId, plInt );

					// negativePlate matters only together with specificPlates, in the block near
					// the end that forces the weld type.
					var plate = context.ConnectionModel.PartByOperationId( plateProp.ActualId ) as IPlate;
					if( plate.IsNegative( ) ) {
						negativePlate = true;
					}
					break;
					case PlateRelatedTo.AlignedToLcs:
						// In LCS mode the mode selector itself is hidden, and LocRelatedToLcs gets
						// null in place of the true set at the top.
						ret.UnVisibility[(int)myID.LocRelatedTo + shiftId] = true;
						ret.UnVisibility[(int)myID.LocRelatedToLcs + shiftId] = null;
						ret.UnVisibility[(int)myID.LocMemberBotSidesLocation + shiftId] = true;
						
						LibCmdTools.SetVisibilityFor<myID>(locNoJointEnums, true, ret.UnVisibility);
						LibCmdTools.SetVisibilityFor<myID>(locJointEnums, true, ret.UnVisibility);

						coordSysVisible = true;

						var lcs = data.ReadString((int)myID.CoordSysData + shiftId);
						// An empty string is replaced with a twelve-value default and written
						// back, so the count check below passes.
						if (string.IsNullOrEmpty(lcs))
						{
							lcs = "0 0 0 1 0 0 0 1 0 0 0 1";
							data.WriteString((int)myID.CoordSysData + shiftId, lcs);
						}

						// Exactly twelve tokens are required; any other count fails validation
						// with the invalid-LCS message.
						var lcsData = lcs.Split(LcsDataSeparators, StringSplitOptions.RemoveEmptyEntries).ToList();
						if (lcsData.Count != 12)
						{
							ret.Result = false;
							ret.Message = Resources.InvalidLcsData;
							return ret.Result;
						}

                        try {
                            // The parsed values are thrown away. The call only makes a token that
                            // is not an invariant-culture number throw, and the catch turns that
                            // into a validation failure.
                            lcsData.ForEach(v => Convert.ToDouble(v, CultureInfo.InvariantCulture));
						}
						catch {
                            ret.Result = false;
                            ret.Message = Resources.InvalidLcsData;
                            return ret.Result;
						}
						break;
			}

			
			// The edge index is hidden by default. Only the widener-on-plate case below removes
			// this entry.
			ret.UnVisibility[(int)myID.LocPlateEdgeInx + shiftId] = true;
			switch( relatedTo ) {
				case PlateRelatedTo.ToJoint:
					break;

				case PlateRelatedTo.AlignedToLcs:
					break;
				
				default:
					// Member placement stores the part type under LocMemberType and plate
					// placement under LocPlateType, so the matching key is read here.
					var locPlateType = relatedTo == PlateRelatedTo.ToMember ? myID.LocMemberType + shiftId : myID.LocPlateType + shiftId;
					var plateConnectionPartType = data.ReadEnum<ConnectionPartType>( (int)locPlateType );
					ret.UnVisibility[(int)myID.LocMemberBotSidesLocation + shiftId] = true;
					switch( plateConnectionPartType ) {
						// For a rib or doubler on a member, the bottom/sides location replaces the
						// plate and member location fields. Only ribs and doublers set
						// specificPlates; wideners never do.
						case ConnectionPartType.Rib:
							if( relatedTo == PlateRelatedTo.ToMember ) {
								ret.UnVisibility[(int)myID.LocPlateLocation + shiftId] = true;
								ret.UnVisibility[(int)myID.LocMemberLocation + shiftId] = true;
								ret.UnVisibility[(int)myID.LocMemberBotSidesLocation + shiftId] = false;
							}
							specificPlates = true;
							break;
						case ConnectionPartType.Doubler:
							if( relatedTo == PlateRelatedTo.ToMember ) {
								ret.UnVisibility[(int)myID.LocPlateLocation + shiftId] = true;
								ret.UnVisibility[(int)myID.LocMemberLocation + shiftId] = true;
								ret.UnVisibility[(int)myID.LocMemberBotSidesLocation + shiftId] = false;
							}
							ret.UnVisibility[(int)myID.LocPitch + shiftId] = true;
							specificPlates = true;
							break;
						// A widener shows the member location and hides rotation. On a member with
						// FrontAndRear it also hides the X position, since that location covers
						// both sides.
						case ConnectionPartType.Widener:
							ret.UnVisibility[(int)myID.LocMemberLocation + shiftId] = false;
							ret.UnVisibility[(int)myID.LocPlateLocation + shiftId] = true;
							ret.UnVisibility[(int)myID.LocMemberBotSidesLocation + shiftId] = true;
							ret.UnVisibility[(int)myID.LocRotation + shiftId] = true;
							if( relatedTo == PlateRelatedTo.ToMember ) {
								var posCode = data.ReadEnum<PositionCode>( (int)myID.LocMemberLocation + shiftId );
								if( posCode == PositionCode.FrontAndRear ) {
									ret.UnVisibility[(int)myID.LocXposition + shiftId] = true;
								}
							} else if( relatedTo == PlateRelatedTo.ToPlate ) {
								// Removing the key, not setting it false, drops the hide entry
								// added above, so the edge index shows for a widener on a plate.
								ret.UnVisibility.Remove( (int)myID.LocPlateEdgeInx + shiftId );
								ret.UnVisibility[(int)myID.LocPlateLocation + shiftId] = true;
								ret.UnVisibility[(int)myID.LocMemberLocation + shiftId] = false;
								ret.UnVisibility[(int)myID.LocPlateYposition + shiftId] = true;
							}
							break;
					}
					break;
			}

			WeldSubLibCmd cleanData = this.weldData;

			switch( relatedTo ) {
				case PlateRelatedTo.ToJoint:
				case PlateRelatedTo.AlignedToLcs:
					break;

				default:
					// Weld validation runs only for member and plate placement, and only when the
					// weld sub-command exists.
					cleanData?.MyValidate(initialize, data, context, ret, ref singlePlate);
					break;
			}

			switch( relatedTo ) {
				case PlateRelatedTo.ToJoint:
				case PlateRelatedTo.AlignedToLcs:
					// Joint and LCS placement hide every weld property. The 0 argument is used
					// here alongside the weld enum, not shiftId.
					LibCmdTools.SetVisibilityForAll<WeldSubLibCmd.myID>(true, ret.UnVisibility, 0);
					break;
			}

			singlePlate = false;
			// An error string from plate-basics validation stops validation and becomes the
			// message.
			err = this.basicPlateData.MyValidate(initialize, data, context, ret, ref singlePlate);
			if( !String.IsNullOrEmpty( err ) ) {
				ret.Message = err;
				return false;
			}

			if( relatedTo == PlateRelatedTo.ToJoint ) {
				// Joint placement reads the plate data at unshifted key 151 and rejects a
				// thickness of exactly zero.
				PlateMprlData mprlData = data.ReadObject<PlateMprlData>(151);
				if (mprlData.Thickness == 0) {
				    ret.Message = String.Format(Resources.NegativeValue, Resources.ThicknessCaption);
					return false;
				}
			}

			// Only LCS mode gets null for the coordinate-system field; every other mode hides it.
			if (!coordSysVisible) {
				ret.UnVisibility[(int)myID.CoordSysData + shiftId] = true;
			}
			else {
				ret.UnVisibility[(int)myID.CoordSysData + shiftId] = null;
			}

			// Only plate placement on a negative plate, with a rib or doubler part type, gets
			// here. The weld type is forced to NotSpecified. The weld fields are hidden through
			// the sub-command unless key 105 already has a visibility entry.
			if( negativePlate && specificPlates && this.weldData != null ) {
				this.weldData.SetWeldType(data, WeldDataCmdProp.WeldTypeCode.NotSpecified);
				if( !ret.UnVisibility.ContainsKey( 105 ) ) {
					this.weldData.SetVisibility(true, data, ret.UnVisibility);
				}
			}

			ret.ResData = data;
			return true;
		}

		/// <summary>
		/// Runs the weld sub-command's update first, then updates data saved before global version
		/// 3.
		/// </summary>
		public override void VersionUpdate( LibItemData libData, int globalVersion )
		{
			this.weldData?.VersionUpdate( libData, globalVersion );

			var updateNeeded = false;
			if ( globalVersion < 3 ) {
				updateNeeded = true;
				// Data marked as not welded gets its weld type, at key 105, set to NotSpecified so
				// the stored weld matches the flag.
				if (!libData.ReadBool((int)myID.LocIsWelded + shiftId)) {
					var weldData = libData.ReadObject<WeldDataCmdProp>(105);
					weldData.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
					libData.WriteObject(105, weldData);
				}
			
			}

			// The Version key is written only when the update branch ran.
			if (updateNeeded) {
				libData.WriteInt((int)myID.Version + shiftId, 1);
			}
		}
		#endregion
		#region Private methods

		/// <summary>
		/// Picks the size keys that do not apply to the shape and hides them. Rectangle hides the
		/// radius, circle hides the four rectangle sizes, polygon hides all five.
		/// </summary>
		private void SetVisibilityForShape( PlateShapeCode shape, ValidateResult ret )
		{
			IEnumerable<myID> relevantVisibilities;
			switch( shape ) {
				case PlateShapeCode.Rectangle:
					relevantVisibilities = new[] { myID.ShapeCircR + shiftId };
					break;
				case PlateShapeCode.Circle:
					relevantVisibilities = new[] { myID.ShapeRectB1 + shiftId, myID.ShapeRectB2 + shiftId, myID.ShapeRectH1 + shiftId, myID.ShapeRectH2 + shiftId };
					break;
				case PlateShapeCode.Polygon:
					relevantVisibilities = new[] { myID.ShapeCircR + shiftId, myID.ShapeRectB1 + shiftId, myID.ShapeRectB2 + shiftId, myID.ShapeRectH1 + shiftId, myID.ShapeRectH2 + shiftId };
					break;
				default:
					throw new NotImplementedException( );
			}

			LibCmdTools.SetVisibilityFor( relevantVisibilities, true, ret.UnVisibility );
		}

		/// <summary>
		/// Copies command data into library data: plate basics first, then shape, placement, shared
		/// position and weld, and identity fields. Unknown shape or placement codes throw
		/// NotImplementedException.
		/// </summary>
		public override void FromCM( LibItemData libData, GeneralPlateData cmdData, IConnectionEditorContext context )
		{
			this.basicPlateData.FromCM( libData, cmdData, context );

			libData.WriteEnum<PlateShapeCode>( (int)myID.Shape + shiftId, cmdData.Shape );
			switch( cmdData.Shape ) {
				case PlateShapeCode.Rectangle:
					libData.WriteDouble( (int)myID.ShapeRectB1 + shiftId, cmdData.ShapeParam1 );
					libData.WriteDouble( (int)myID.ShapeRectB2 + shiftId, cmdData.ShapeParam2 );
					libData.WriteDouble( (int)myID.ShapeRectH1 + shiftId, cmdData.ShapeParam3 );
					libData.WriteDouble( (int)myID.ShapeRectH2 + shiftId, cmdData.ShapeParam4 );
					break;
				case PlateShapeCode.Circle:
					libData.WriteDouble( (int)myID.ShapeCircR + shiftId, cmdData.ShapeParam1 );
					break;
				case PlateShapeCode.Polygon:
					var region = new RegionDataCmdProp( );
					// The polygon is stored as its string form. ToCM parses it back with
					// RegionFromString.
					region.Shape = PolylineHelper.RegionToString( cmdData.CustomGeometry );
					libData.WriteObject<RegionDataCmdProp>( (int)myID.PolygonData + shiftId, region );
					break;
				default:
					throw new NotImplementedException( );
			}
			// location
			libData.WriteEnum<PlateRelatedTo>( (int)myID.LocRelatedTo + shiftId, cmdData.LocRelatedTo );
			switch( cmdData.LocRelatedTo ) {
				case PlateRelatedTo.ToJoint:
					libData.WriteDouble( (int)myID.LocJointX + shiftId, cmdData.LocJointPoint.X );
					libData.WriteDouble( (int)myID.LocJointY + shiftId, cmdData.LocJointPoint.Y );
					libData.WriteDouble( (int)myID.LocJointZ + shiftId, cmdData.LocJointPoint.Z );
					libData.WriteDouble( (int)myID.LocJointRx + shiftId, cmdData.LocJointRotation.X );
					libData.WriteDouble( (int)myID.LocJointRy + shiftId, cmdData.LocJointRotation.Y );
					libData.WriteDouble( (int)myID.LocJointRz + shiftId, cmdData.LocJointRotation.Z );
					break;
				case PlateRelatedTo.ToMember:
					// Nothing is selected unless the member path parses to a positive beam id. The
					// plate selection is written only when the second parsed id is zero or more.
					var beamId = TemplatesTools.ParseBeamOperationId( cmdData.LocMemberPath );
					if( beamId > 0 ) {
						int pltId, pltId2;
						TemplatesTools.ParsePlateOfBeam( cmdData.LocPlatePath, out pltId, out pltId2 );
						libData.WriteObject<SelectOpCmdProp>( (int)myID.LocMember + shiftId, new SelectOpCmdProp
						{
							ActualId = pltId
						} );

						if( 0 <= pltId2 ) {
							libData.WriteObject<SelectOpCmdProp>( (int)myID.LocPlate + shiftId, new SelectOpCmdProp
							{
								ActualId = pltId2
							} );
						}
					}

					libData.WriteEnum<ConnectionPartType>( (int)myID.LocMemberType + shiftId, cmdData.LocType );
					// The location goes to LocMemberLocation for a widener and to
					// LocMemberBotSidesLocation otherwise. This is the same split ToCM uses when
					// reading.
					if( cmdData.LocType == ConnectionPartType.Widener ) {
						libData.WriteEnum<PositionCode>( (int)myID.LocMemberLocation + shiftId, cmdData.LocLocation );
					}
					else {
						libData.WriteEnum<PositionCode>( (int)myID.LocMemberBotSidesLocation + shiftId, cmdData.LocLocation );
					}
					break;
				case PlateRelatedTo.ToPlate:
					uint beamId1;
					uint pltId1;
					// The plate path gives a beam id and plate id. The selection is written only
					// if the part found is one of the model's plates, as a combined identifier of
					// the operation and sub-operation ids.
					TemplatesTools.ParsePartOperationId( cmdData.LocPlatePath, out beamId1, out pltId1 );
					var plate = context.ConnectionModel.PartByOperationId( beamId1, pltId1 );

					IEnumerable<IPlate> plInt = context.ConnectionModel.Parts.Values.OfType<IPlate>( );
					if( plInt.Contains( plate ) ) {
						var idn = ConnectionModelTools.GetIdentifier( ( uint ) plate.OperationId, ( uint ) plate.OperationSubId );
						libData.WriteObject<SelectOpCmdProp>( (int)myID.LocPlate + shiftId, new SelectOpCmdProp
						{
							ActualId = ( int ) idn
						} );
					}
					libData.WriteEnum<ConnectionPartType>( (int)myID.LocPlateType + shiftId, cmdData.LocType );
					libData.WriteEnum<PositionCode>( (int)myID.LocPlateLocation + shiftId, cmdData.LocLocation );
					// Stores the edge index one-based. For example, index 0 in the command becomes
					// 1, which is also the defined default.
					libData.WriteInt( (int)myID.LocPlateEdgeInx + shiftId, cmdData.PlateEdgeInx + 1 );
					libData.WriteDouble( (int)myID.LocPlateYposition + shiftId, cmdData.LocYposition );
					break;
			   	case PlateRelatedTo.AlignedToLcs:
					// Joins the coordinate values with single spaces in invariant culture, the
					// format GetPlateLcs and MyValidate parse.
					string lcs = string.Join(" ", cmdData.CoordSystem.Select(v => v.ToString(CultureInfo.InvariantCulture)));
					libData.WriteString( (int)myID.CoordSysData + shiftId, lcs );
                    break;
				default:
					throw new NotImplementedException( );
			}

			// Unlike ToCM, this block also runs for AlignedToLcs placement, so those values are
			// written for it as well.
			if( cmdData.LocRelatedTo != PlateRelatedTo.ToJoint ) {
				libData.WriteDouble( (int)myID.LocXposition + shiftId, cmdData.LocXposition );
				libData.WriteDouble( (int)myID.LocPitch + shiftId, cmdData.LocPitch );
				libData.WriteDouble( (int)myID.LocRotation + shiftId, cmdData.LocRotation );
				libData.WriteBool( (int)myID.LocIsWelded + shiftId, cmdData.LocIsWelded );
				this.weldData?.FromCM(libData, cmdData.Weld, context);
			}

			libData.WriteString( (int)myID.OriginalModelId + shiftId, cmdData.OriginalModelId );
			libData.WriteEnum<PlateType>((int)myID.PlateType + shiftId, cmdData.PlateType);
		}


		/// <summary>
		/// Reverses FromCM: plate basics first, then shape, placement, shared position and weld,
		/// and identity fields. Unknown codes throw NotImplementedException.
		/// </summary>
		public override void ToCM( GeneralPlateData cmdData, LibItemData libData, IConnectionEditorContext context )
		{
			this.basicPlateData.ToCM( cmdData, libData, context );

			cmdData.Shape = libData.ReadEnum<PlateShapeCode>( (int)myID.Shape + shiftId );
			switch( cmdData.Shape ) {
				case PlateShapeCode.Rectangle:
					cmdData.ShapeParam1 = libData.ReadDouble( (int)myID.ShapeRectB1 + shiftId );
					cmdData.ShapeParam2 = libData.ReadDouble( (int)myID.ShapeRectB2 + shiftId );
					cmdData.ShapeParam3 = libData.ReadDouble( (int)myID.ShapeRectH1 + shiftId );
					cmdData.ShapeParam4 = libData.ReadDouble( (int)myID.ShapeRectH2 + shiftId );
					break;
				case PlateShapeCode.Circle:
					cmdData.ShapeParam1 = libData.ReadDouble( (int)myID.ShapeCircR + shiftId );
					break;
				case PlateShapeCode.Polygon:
					RegionDataCmdProp region = libData.ReadObject<RegionDataCmdProp>( (int)myID.PolygonData + shiftId );
					Region customGeom = null;
					// A polygon string that fails to parse is swallowed and leaves CustomGeometry
					// null.
					try {
						customGeom = PolylineHelper.RegionFromString( region.Shape );
					}
					catch {
						// ignore
					}

					cmdData.CustomGeometry = customGeom;
					break;
				default:
					throw new NotImplementedException( );
			}
			// location
			cmdData.LocRelatedTo = libData.ReadEnum<PlateRelatedTo>( (int)myID.LocRelatedTo + shiftId );
			switch( cmdData.LocRelatedTo ) {
				case PlateRelatedTo.ToJoint:
					{
						double x = libData.ReadDouble( (int)myID.LocJointX + shiftId );
						double y = libData.ReadDouble( (int)myID.LocJointY + shiftId );
						double z = libData.ReadDouble( (int)myID.LocJointZ + shiftId );
						cmdData.LocJointPoint = new System.Windows.Media.Media3D.Point3D( x, y, z );
						x = libData.ReadDouble( (int)myID.LocJointRx + shiftId );
						y = libData.ReadDouble( (int)myID.LocJointRy + shiftId );
						z = libData.ReadDouble( (int)myID.LocJointRz + shiftId );
						cmdData.LocJointRotation = new System.Windows.Media.Media3D.Point3D( x, y, z );
					}
					break;
				case PlateRelatedTo.ToMember:
					SelectOpCmdProp beamProp = libData.ReadObject<SelectOpCmdProp>( (int)myID.LocMember + shiftId );
					// The member path is set even when the id does not resolve; the helper's name
					// says it gives null then.
					cmdData.LocMemberPath = LibCmdTools.GetBeamPathOrNull( beamProp.ActualId, context );

					if( beamProp.ActualId > 0 ) {
						IConnectedBeam beamForSelect = context.ConnectionModel.BeamByOperationId( beamProp.ActualId );
						if( beamForSelect != null ) {
							var beamPltList = beamForSelect.Plates.Values.ToList( );
							// Same one-based selection as in CleanUpDefaultValues. LocPlatePath
							// stays unchanged when the index is out of range.
							int prtId = libData.ReadObject<SelectOpCmdProp>( (int)myID.LocPlate + shiftId ).ActualId - 1;
							if( prtId >= 0 && prtId < beamPltList.Count ) {
								var plate = beamPltList[prtId];
								cmdData.LocPlatePath = LibCmdTools.GetPlateOfBeamPath( beamProp.ActualId, plate.Id, context );
							}
						}
					}

					cmdData.LocType = libData.ReadEnum<ConnectionPartType>( (int)myID.LocMemberType + shiftId );
					if( cmdData.LocType != ConnectionPartType.Widener ) {
						cmdData.LocLocation = libData.ReadEnum<PositionCode>( (int)myID.LocMemberBotSidesLocation + shiftId );
					}
					else {
						cmdData.LocLocation = libData.ReadEnum<PositionCode>( (int)myID.LocMemberLocation + shiftId );
					}
					break;
				case PlateRelatedTo.ToPlate:
					int pltia = libData.ReadObject<SelectOpCmdProp>( (int)myID.LocPlate + shiftId ).ActualId;
					cmdData.LocPlatePath = LibCmdTools.GetPlatePath( pltia, context );

					cmdData.LocType = libData.ReadEnum<ConnectionPartType>( (int)myID.LocPlateType + shiftId );
					cmdData.LocLocation = libData.ReadEnum<PositionCode>( (int)myID.LocPlateLocation + shiftId );
					// Converts the stored one-based edge index back to zero-based; the default 1
					// gives 0.
					cmdData.PlateEdgeInx = libData.ReadInt((int)myID.LocPlateEdgeInx + shiftId) - 1;
					cmdData.LocYposition = libData.ReadDouble( (int)myID.LocPlateYposition + shiftId );
					break;
			    case PlateRelatedTo.AlignedToLcs:
			        var lcs = GetPlateLcs(libData, shiftId);
			        cmdData.CoordSystem = lcs;
			        break;
				default:
					throw new NotImplementedException( );
			}

			// Joint and LCS placement skip the shared position, pitch, rotation, welded flag and
			// weld data.
			if( cmdData.LocRelatedTo != PlateRelatedTo.ToJoint && cmdData.LocRelatedTo != PlateRelatedTo.AlignedToLcs ) {
				cmdData.LocXposition = libData.ReadDouble( (int)myID.LocXposition + shiftId );
				cmdData.LocPitch = libData.ReadDouble( (int)myID.LocPitch + shiftId );
				cmdData.LocRotation = libData.ReadDouble( (int)myID.LocRotation + shiftId );
				cmdData.LocIsWelded = libData.ReadBool( (int)myID.LocIsWelded + shiftId );
				this.weldData?.ToCM(cmdData.Weld, libData, context);
			}

			cmdData.OriginalModelId = libData.ReadString( (int)myID.OriginalModelId + shiftId );
			cmdData.PlateType = libData.ReadEnum<PlateType>((int)myID.PlateType + shiftId);
		}

		/// <summary>
		/// Parses the coordinate-system string into doubles in order. The list is sized for twelve,
		/// but the count is not checked here; MyValidate checks it. A token that is not an
		/// invariant-culture number throws FormatException.
		/// </summary>
		public static List<double> GetPlateLcs(LibItemData libData, int shiftId = 0)
		{
			var lcsData = libData.ReadString((int) myID.CoordSysData + shiftId).Split(LcsDataSeparators,
				StringSplitOptions.RemoveEmptyEntries).ToList();
			var lcs = new List<double>(12);
			foreach (var v in lcsData)
			{
				lcs.Add(Convert.ToDouble(v, CultureInfo.InvariantCulture));
			}

			return lcs;
		}
		#endregion

		/// <summary>
		/// True for the four part types a general plate operation can create. CleanUpDefaultValues
		/// uses it to find this operation's own plate among the model's plates.
		/// </summary>
		internal static bool IsGeneralPlatePart(IPlate plt)
		{
			return plt.PartType == ConnectionPartType.Doubler
				|| plt.PartType == ConnectionPartType.Rib
				|| plt.PartType == ConnectionPartType.Widener
				|| plt.PartType == ConnectionPartType.Stiffener;
		}
	}
}
