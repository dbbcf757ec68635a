/*
 * Registers the connection commands, their data objects and their parameter wrappers in a Unity
 * container, and keeps a public list of command data types. RegisterAll checks the container, then
 * runs RegisterCommands and RegisterParamWrappers, and then appends two base data types to
 * CommandDataTypes. RegisterCommands pairs each command with its data type under one shared name,
 * taken from the command type's ConnectionTypeID. RegisterParamWrappers maps fixed text keys to
 * wrapper classes under the object service type. The only shared state is the static
 * CommandDataTypes array, which RegisterAll replaces with a longer copy.
 */
namespace SyneLin.Connections
{
  using Commands;
  using Data;
  using PrideZa.Plugin.Utilities;
  using Unity;
  using System;
  using System.Collections.Generic;
  using Wrapper;
  /// <summary>
  /// Static registration helper. Its registrations are named, so a caller has to resolve by the
  /// same name that was used here; an unnamed resolve of ConnectionCmdData, IConnectionCommand or
  /// object does not match any of these entries.
  /// </summary>
  public class ConnectionRegistration
  {
    /// <summary>
    /// Command data types.
    /// </summary>
    public static Type[] CommandDataTypes = new[] { typeof(WeldData), typeof(RectPlateByPosOnBeamData), typeof(RectPlateByPlaneAndLineData), typeof(RectPlateByReferencePointData), typeof(CutCommandData), typeof(CreateSegmentCommandData), typeof(PlateWidenerData), typeof(ColumnWidenerData), typeof(GussetPlateData), typeof(GussetData), typeof(GussetData), typeof(PlateOpeningData), typeof(BasePlateData), typeof(AnchoringData), typeof(FasteningData), typeof(BasePlateAnchoringData), typeof(RibData), typeof(StiffenerData), typeof(Plate2PlateData), typeof(BeamSegmentStubData), typeof(EndPlateData), typeof(EndPlateOnFlangesData), typeof(FinPlateData), typeof(FinPlateData), typeof(ConcreteBlockData), typeof(ConnectorGridData), typeof(SpliceData), typeof(TonguePlateData), typeof(TonguePlateData), typeof(CleatData), typeof(GeneralPlateData), typeof(CutPlateData), typeof(WorkPlaneData), typeof(GeneralWeldData), typeof(AddedMemberData), typeof(CutBeamByBeamData), typeof(CutBeamData), typeof(DissipativeItemCommandData), typeof(SolidData), typeof(MemberOpeningData), typeof(MemberTransversalStiffenerData), typeof(MemberLongitudinalStiffenerData), typeof(MemberCutPlateData), typeof(TimberGussetPlateData), typeof(TimberGussetMemberData), typeof(TimberConnectingPlateData), typeof(MemberAddedMemberData), typeof(MemberCutBeamData), typeof(MemberGeneralWeldData), typeof(LateralTorsionalRestraintData), typeof(MemberLatTorRestraintData), typeof(NegativeVolumeData), typeof(TemperatureCmdData), typeof(CutPlateData2), };
    /// <summary>
    /// Registers all connection types into application
    /// </summary>
    /// <param name="container">container</param>
    public static void RegisterAll( IUnityContainer container )
    {
      // Only RegisterAll checks for null. RegisterCommands and RegisterParamWrappers are public
      // and have no check of their own, so a caller that invokes them directly must pass a
      // container that is not null.
      if ( container == null ) throw new ArgumentNullException( nameof( container ) );
      // The two passes register different service types: ConnectionCmdData and IConnectionCommand
      // here, object in the wrapper pass. Because of that, their order does not change what any
      // name resolves to.
      RegisterCommands( container );
      RegisterParamWrappers( container );
      // A new list is built here instead of growing the existing array, since a .NET array cannot
      // change its length.
      List<Type> types = new List<Type>( CommandDataTypes.Length + 3 );
      types.AddRange( CommandDataTypes );
      // Each call to RegisterAll appends these two base types again. After two calls, for example,
      // the array holds each of them twice at its end.
      types.Add( typeof(ConnectionPartDataBase) );
      // The two base types go after every entry from the initializer, so indexes of the original
      // entries do not move.
      types.Add( typeof(PlateDataBase) );
      // The field now points to a new array and the old array is left unchanged. Code that read
      // and kept the old reference before this line still sees the list without the two base
      // types.
      CommandDataTypes = types.ToArray();
    }

    /// <summary>
    /// Registers each data type and its command under the same name, so that one ID resolves both
    /// halves. The name is built as typeof(SomeCommand).ConnectionTypeID().ToString(), and it is
    /// taken from the command type, never from the data type.
    /// </summary>
    public static void RegisterCommands( IUnityContainer container )
    {
      // With Unity, a later RegisterType for the same service type and name replaces the earlier
      // mapping. The data line and the command line therefore each need their own registration
      // under the same ID, because they use different service types and do not overwrite each
      // other.
      container.RegisterType<ConnectionCmdData, CreateSegmentCommandData>( typeof(CreateSegmentCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, CreateSegmentCommand>( typeof(CreateSegmentCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, PlateWidenerData>( typeof(PlateWidenerCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, PlateWidenerCommand>( typeof(PlateWidenerCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, ColumnWidenerData>( typeof(ColumnWidenerCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, ColumnWidenerCommand>( typeof(ColumnWidenerCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, GussetPlateData>( typeof(GussetPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, GussetPlateCommand>( typeof(GussetPlateCommand).ConnectionTypeID().ToString());
      // GussetData is registered here under GussetCommand's ID and again two lines down under
      // GussetCommand3's ID. One data class serves two commands, and each ID still resolves to its
      // own command class.
      container.RegisterType<ConnectionCmdData, GussetData>( typeof(GussetCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, GussetCommand>( typeof(GussetCommand).ConnectionTypeID().ToString());
      // The name comes from GussetCommand3, not GussetCommand. If these two commands returned the
      // same ID, this pair would replace the mappings made just above it.
      container.RegisterType<ConnectionCmdData, GussetData>( typeof(GussetCommand3).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, GussetCommand3>( typeof(GussetCommand3).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, PlateOpeningData>( typeof(PlateOpeningCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, PlateOpeningCommand>( typeof(PlateOpeningCommand).ConnectionTypeID().ToString());
      // The base plate and the base plate anchoring use separate command types, so they get
      // separate IDs and separate data classes: BasePlateData and BasePlateAnchoringData.
      container.RegisterType<ConnectionCmdData, BasePlateData>( typeof(CreateBasePlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, CreateBasePlateCommand>( typeof(CreateBasePlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, BasePlateAnchoringData>( typeof(CreateBasePlateAnchoring).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, CreateBasePlateAnchoring>( typeof(CreateBasePlateAnchoring).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, RibData>( typeof(CreateRibCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, CreateRibCommand>( typeof(CreateRibCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, StiffenerData>( typeof(StiffenerCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, StiffenerCommand>( typeof(StiffenerCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, Plate2PlateData>( typeof(Plate2PlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, Plate2PlateCommand>( typeof(Plate2PlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, BeamSegmentStubData>( typeof(BeamSegmentStubCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, BeamSegmentStubCommand>( typeof(BeamSegmentStubCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, EndPlateData>( typeof(EndPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, EndPlateCommand>( typeof(EndPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, EndPlateOnFlangesData>( typeof(EndPlateOnFlangesCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, EndPlateOnFlangesCommand>( typeof(EndPlateOnFlangesCommand).ConnectionTypeID().ToString());
      // FinPlateData is shared by FinPlateCommand and FinPlateCommand2 in the same way as the
      // gusset pair. Only the ID decides which command is created.
      container.RegisterType<ConnectionCmdData, FinPlateData>( typeof(FinPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, FinPlateCommand>( typeof(FinPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, FinPlateData>( typeof(FinPlateCommand2).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, FinPlateCommand2>( typeof(FinPlateCommand2).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, ConnectorGridData>( typeof(ConnectorGridCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, ConnectorGridCommand>( typeof(ConnectorGridCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, SpliceData>( typeof(CreateSpliceCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, CreateSpliceCommand>( typeof(CreateSpliceCommand).ConnectionTypeID().ToString());
      // TonguePlateData is also shared by two commands, TonguePlateCommand and
      // TonguePlateCommand2, each under its own ID.
      container.RegisterType<ConnectionCmdData, TonguePlateData>( typeof(TonguePlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, TonguePlateCommand>( typeof(TonguePlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, TonguePlateData>( typeof(TonguePlateCommand2).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, TonguePlateCommand2>( typeof(TonguePlateCommand2).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, CleatData>( typeof(CleatCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, CleatCommand>( typeof(CleatCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, GeneralPlateData>( typeof(GeneralPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, GeneralPlateCommand>( typeof(GeneralPlateCommand).ConnectionTypeID().ToString());
      // CutPlateData belongs to CutPlateCommand. CutPlateCommand2 at the end of this method uses
      // its own class, CutPlateData2.
      container.RegisterType<ConnectionCmdData, CutPlateData>( typeof(CutPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, CutPlateCommand>( typeof(CutPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, WorkPlaneData>( typeof(WorkPlaneCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, WorkPlaneCommand>( typeof(WorkPlaneCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, GeneralWeldData>( typeof(GeneralWeldCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, GeneralWeldCommand>( typeof(GeneralWeldCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, AddedMemberData>( typeof(AddedMemberCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, AddedMemberCommand>( typeof(AddedMemberCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, CutBeamByBeamData>( typeof(CutBeamByBeamCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, CutBeamByBeamCommand>( typeof(CutBeamByBeamCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, CutBeamData>( typeof(CutBeamCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, CutBeamCommand>( typeof(CutBeamCommand).ConnectionTypeID().ToString());
      // The data class name here, DissipativeItemCommandData, differs from the command name,
      // DissipativeZoneCommand. The pairing comes only from this registration line.
      container.RegisterType<ConnectionCmdData, DissipativeItemCommandData>( typeof(DissipativeZoneCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, DissipativeZoneCommand>( typeof(DissipativeZoneCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, SolidData>( typeof(SolidCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, SolidCommand>( typeof(SolidCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, MemberOpeningData>( typeof(MemberOpeningCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, MemberOpeningCommand>( typeof(MemberOpeningCommand).ConnectionTypeID().ToString());
      // The command type name is abbreviated (MemberTranStiffenerCommand), while the data type
      // spells out MemberTransversalStiffenerData. The ID always comes from the command type given
      // in typeof.
      container.RegisterType<ConnectionCmdData, MemberTransversalStiffenerData>( typeof(MemberTranStiffenerCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, MemberTranStiffenerCommand>( typeof(MemberTranStiffenerCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, MemberLongitudinalStiffenerData>( typeof(MemberLongStiffenerCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, MemberLongStiffenerCommand>( typeof(MemberLongStiffenerCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, MemberCutPlateData>( typeof(MemberCutPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, MemberCutPlateCommand>( typeof(MemberCutPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, TimberGussetPlateData>( typeof(TimberGussetPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, TimberGussetPlateCommand>( typeof(TimberGussetPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, TimberConnectingPlateData>( typeof(TimberConnectingPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, TimberConnectingPlateCommand>( typeof(TimberConnectingPlateCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, MemberAddedMemberData>( typeof(MemberAddedMemberCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, MemberAddedMemberCommand>( typeof(MemberAddedMemberCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, MemberCutBeamData>( typeof(MemberCutBeamCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, MemberCutBeamCommand>( typeof(MemberCutBeamCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, MemberGeneralWeldData>( typeof(MemberGeneralWeldCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, MemberGeneralWeldCommand>( typeof(MemberGeneralWeldCommand).ConnectionTypeID().ToString());
      // LateralTorsionalRestraint and MemberLatTorRestraint are separate commands with separate
      // data classes and IDs.
      container.RegisterType<ConnectionCmdData, LateralTorsionalRestraintData>( typeof(LateralTorsionalRestraintCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, LateralTorsionalRestraintCommand>( typeof(LateralTorsionalRestraintCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, MemberLatTorRestraintData>( typeof(MemberLatTorRestraintCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, MemberLatTorRestraintCommand>( typeof(MemberLatTorRestraintCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, NegativeVolumeData>( typeof(NegativeVolumeCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, NegativeVolumeCommand>( typeof(NegativeVolumeCommand).ConnectionTypeID().ToString());
      container.RegisterType<ConnectionCmdData, TemperatureCmdData>( typeof(TemperatureCommand).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, TemperatureCommand>( typeof(TemperatureCommand).ConnectionTypeID().ToString());
      // Last pair. Because each pair is independent, a new command is added by appending a
      // matching data line and command line that use the same typeof(...) ID.
      container.RegisterType<ConnectionCmdData, CutPlateData2>( typeof(CutPlateCommand2).ConnectionTypeID().ToString());
      container.RegisterType<IConnectionCommand, CutPlateCommand2>( typeof(CutPlateCommand2).ConnectionTypeID().ToString());
    }

    /// <summary>
    /// Maps text keys to wrapper classes under the object service type, so a resolve returns object
    /// and the caller has to cast it to the wrapper type it expects. These keys are fixed strings
    /// and do not depend on ConnectionTypeID.
    /// </summary>
    public static void RegisterParamWrappers( IUnityContainer container )
    {
      // Most names use the "SyneLinConnection." prefix. AddedMember, CutBeamByBeam and CutBeam
      // below use "BeamConnector." instead, and a lookup must use the prefix as written.
      container.RegisterType<object, WeldDataWrp>( "SyneLinConnection.Weld" );
      // RegisterType without a lifetime manager gives Unity's default transient lifetime, so each
      // resolve by one of these keys creates a new wrapper instance.
      container.RegisterType<object, RectPlateByPosOnBeamParamWrp>( "SyneLinConnection.RectPlateByPosOnBeam" );
      container.RegisterType<object, RectPlateByPlaneAndLineParamWrp>( "SyneLinConnection.RectPlateByPlaneAndLine" );
      container.RegisterType<object, RectPlateByReferencePointParamWrp>( "SyneLinConnection.RectPlateByReferencePoint" );
      container.RegisterType<object, CutCommandParamWrp>( "SyneLinConnection.Cut" );
      // The key text "Segment" is shorter than the class name CreateSegmentParamWrp. Lookups
      // depend on the key, not on the class name.
      container.RegisterType<object, CreateSegmentParamWrp>( "SyneLinConnection.Segment" );
      // The key is matched exactly as written here, and it does not have to match the wrapper's
      // class name.
      container.RegisterType<object, PlateWidenerParamWrp>( "SyneLinConnection.PlateWittener" );
      container.RegisterType<object, ColumnWidenerParamWrp>( "SyneLinConnection.ColumnWidener" );
      container.RegisterType<object, GussetPlateParamWrp>( "SyneLinConnection.GussetPlate" );
      // The key "SyneLinConnection.Gusset" is registered again on the next line with the same
      // type. The later registration replaces this one, and the key resolves to GussetParamWrp
      // either way.
      container.RegisterType<object, GussetParamWrp>( "SyneLinConnection.Gusset" );
      container.RegisterType<object, GussetParamWrp>( "SyneLinConnection.Gusset" );
      container.RegisterType<object, PlateOpeningParamWrp>( "SyneLinConnection.PlateOpening" );
      container.RegisterType<object, BasePlateParamWrp>( "SyneLinConnection.BasePlate" );
      // These three keys do not line up with the class names. "BasePlateAnchoring" maps to
      // AnchoringParamWrp, "BasePlateAnchorFastening" maps to FasteningParamWrp, and
      // "CreateBasePlateAnchoring" maps to BasePlateAnchoringParamWrp.
      container.RegisterType<object, AnchoringParamWrp>( "SyneLinConnection.BasePlateAnchoring" );
      container.RegisterType<object, FasteningParamWrp>( "SyneLinConnection.BasePlateAnchorFastening" );
      container.RegisterType<object, BasePlateAnchoringParamWrp>( "SyneLinConnection.CreateBasePlateAnchoring" );
      container.RegisterType<object, RibParamWrp>( "SyneLinConnection.Rib" );
      container.RegisterType<object, StiffenerParamWrp>( "SyneLinConnection.Stiffener" );
      container.RegisterType<object, Plate2PlateParamWrp>( "SyneLinConnection.Plate2Plate" );
      // The key "StubTube" maps to BeamSegmentStubParamWrp, so its text has to be used as written
      // and not derived from the class name.
      container.RegisterType<object, BeamSegmentStubParamWrp>( "SyneLinConnection.StubTube" );
      container.RegisterType<object, EndPlateParamWrp>( "SyneLinConnection.EndPlate" );
      container.RegisterType<object, EndPlateOnFlangesParamWrp>( "SyneLinConnection.EndPlateOnFlanges" );
      // The same key and type are registered on the next line as well. The second registration
      // replaces the first, and the result is still FinPlateParamWrp.
      container.RegisterType<object, FinPlateParamWrp>( "SyneLinConnection.FinPlate" );
      container.RegisterType<object, FinPlateParamWrp>( "SyneLinConnection.FinPlate" );
      // Concrete block has a wrapper and a data type in CommandDataTypes, but RegisterCommands
      // gives it no command pair.
      container.RegisterType<object, ConcreteBlockParamWrp>( "SyneLinConnection.ConcreteBlock" );
      container.RegisterType<object, ConnectorGridParamWrp>( "SyneLinConnection.ConnectorGrid" );
      container.RegisterType<object, SpliceParamWrp>( "SyneLinConnection.Splice" );
      // As with gusset and fin plate, the repeated key resolves to one wrapper class, and that
      // class serves both tongue plate commands.
      container.RegisterType<object, TonguePlateParamWrp>( "SyneLinConnection.TonguePlate" );
      container.RegisterType<object, TonguePlateParamWrp>( "SyneLinConnection.TonguePlate" );
      container.RegisterType<object, CleatParamWrp>( "SyneLinConnection.Cleat" );
      container.RegisterType<object, GeneralPlateParamWrp>( "SyneLinConnection.GeneralPlate" );
      container.RegisterType<object, CutPlateParamWrp>( "SyneLinConnection.CutPlate" );
      container.RegisterType<object, WorkPlaneParamWrp>( "SyneLinConnection.WorkPlane" );
      container.RegisterType<object, GeneralWeldParamWrp>( "SyneLinConnection.GeneralWeld" );
      // AddedMember and MemberAddedMember are separate keys with separate wrapper classes,
      // AddedMemberParamWrp and MemberAddedMemberWrp.
      container.RegisterType<object, AddedMemberParamWrp>( "BeamConnector.AddedMember" );
      container.RegisterType<object, CutBeamByBeamParamWrp>( "BeamConnector.CutBeamByBeam" );
      container.RegisterType<object, CutBeamParamWrp>( "BeamConnector.CutBeam" );
      container.RegisterType<object, DissipativeZoneParamWrp>( "SyneLinConnection.DissipativeZone" );
      container.RegisterType<object, SolidParamWrp>( "SyneLinConnection.Solid" );
      // From this line on, several Member and Timber wrapper classes end in Wrp rather than
      // ParamWrp. Only the key string matters for lookup.
      container.RegisterType<object, MemberOpeningWrp>( "SyneLinConnection.MemberOpening" );
      container.RegisterType<object, MemberTransversalStiffenerWrp>( "SyneLinConnection.MemberTransversalStiffener" );
      container.RegisterType<object, MemberLongitudinalStiffenerWrp>( "SyneLinConnection.MemberLongitudinalStiffener" );
      container.RegisterType<object, MemberCutPlateWrp>( "SyneLinConnection.MemberCutPlate" );
      container.RegisterType<object, TimberGussetPlateWrp>( "SyneLinConnection.TimberGussetPlate" );
      // TimberGussetMember has a wrapper and is listed in CommandDataTypes, but has no command
      // pair in RegisterCommands.
      container.RegisterType<object, TimberGussetMemberParamWrp>( "SyneLinConnection.TimberGussetMember" );
      container.RegisterType<object, TimberConnectingPlateWrp>( "SyneLinConnection.TimberConnectingPlate" );
      container.RegisterType<object, MemberAddedMemberWrp>( "SyneLinConnection.MemberAddedMember" );
      container.RegisterType<object, MemberCutBeamWrp>( "SyneLinConnection.MemberCutBeam" );
      container.RegisterType<object, MemberGeneralWeldWrp>( "SyneLinConnection.MemberGeneralWeld" );
      container.RegisterType<object, LateralTorsionalRestraintWrp>( "SyneLinConnection.LateralTorsionalRestraint" );
      container.RegisterType<object, MemberLatTorRestraintWrp>( "SyneLinConnection.MemberLatTorRestraint" );
      container.RegisterType<object, NegativeVolumeParamWrp>( "SyneLinConnection.NegativeVolume" );
      container.RegisterType<object, TemperatureParamWrp>( "SyneLinConnection.Temperature" );
      // CutPlate2 has its own key and wrapper class, so resolving "SyneLinConnection.CutPlate"
      // never returns CutPlateParamWrp2.
      container.RegisterType<object, CutPlateParamWrp2>( "SyneLinConnection.CutPlate2" );
    }
  }
}
