/*
 * Edits a lateral-torsional restraint placed on one plate of a connected beam, through a property
 * bag keyed by the myID values. CreateMyDefine declares each property with its default.
 * InitializeOperation chooses a starting plate, and MyValidate narrows the plate selection and
 * sets UnVisibility flags. FromCM and ToCM copy the values between the bag and
 * LateralTorsionalRestraintData, encoding the plate as a composite beam-and-plate ID. A static
 * helper turns local axis vectors into rotation angles about the global axes, and two
 * data-contract classes carry the part-type descriptions that are serialized into the plate
 * property's definition.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using CI;
using CI.ApplicationSettings.PreDesign;
using CI.Geometry3D;
using CI.StructModel.Structure;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.WsLib;
using Microsoft.CSharp.RuntimeBinder;
using Resources = ConModeler.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
        /// LateralTorsionalRestraintCmd
        /// </summary>
        [Guid("87fecb47-20ec-4b2f-a8bd-f082fe932f9c")]
        public class LateralTorsionalRestraintLibCmd : LibCommandItem<LateralTorsionalRestraintData>
        {
            #region myID

            /// <summary>
            /// Each member is cast to int and used as the property key in every define, read, write
            /// and visibility call in this class, so the values must stay unique and match between
            /// those calls.
            /// </summary>
            public enum myID
            {
                MainGroup = 0,
                SupportedPlate = 1,
                FullPlateLength = 2,
                RestraintXposition = 3,
                RestraintLength = 4,
                RestraintType = 5,
                DiscreteSpacing = 6,
                TorsionalRestraintType = 7,
                TorsionalRestraintStiffness = 8,
                LateralRestraintType = 9,
                LateralRestraintStiffness = 10
            }

            #endregion myID

            public LateralTorsionalRestraintLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
            {
                // Assigns a units provider only when the inherited field is still null, so one
                // already set is kept.
                myUnitsProvider ??= new UnitsProvider();
            }

            public override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
            {
                // Main Group
                def.AddGroupe((int)myID.MainGroup, Resources.Cmd_LineSupport_Name, Resources.Cmd_LineSupport_TT);

                // The plate property starts as a Beam-type selection with no chosen ID. Its last
                // argument is the binary serialization of LibCmdDefines.BeamPlateLst as a
                // RequiredPartTypeDescritionArray, the wrapper class declared at the end of this
                // file.
                def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SupportedPlate, Resources.Cmd_PltCut_CuttingPlate, Resources.PartType_PlateOfBeam,
                    new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Beam },
                    true,0,
                    DataSerializer.WriteBIN(LibCmdDefines.BeamPlateLst,typeof(RequiredPartTypeDescritionArray))
                    );

                // Defaults: full plate length on, position 0.0 and length 0.6 in length units,
                // uniform full-span type, discrete spacing 0.15, and both restraint directions
                // Fixed with 0.0 stiffness.
                def.AddBool((int)myID.FullPlateLength, Resources.FullPlateLength, Resources.FullMemberLength_TT, true);
                def.AddDouble((int)myID.RestraintXposition, Resources.SupportXposition, Resources.SupportXposition_TT, 0.0, TypeUnit.Length);
                def.AddDouble((int)myID.RestraintLength, Resources.SupportLength, Resources.SupportLength_TT, 0.6, TypeUnit.Length);

                def.AddEnum((int)myID.RestraintType, Resources.Cmd_CuttingObjType, Resources.LineSupportType_TT,
                    RestraintType.UniformFullSpan, LibCmdDefines.LTRestraintTypeDefine);
                def.AddDouble((int)myID.DiscreteSpacing, Resources.DiscreteSpacing, Resources.DiscreteSpacing_TT, 0.15, TypeUnit.Length);
                def.AddEnum((int)myID.TorsionalRestraintType, Resources.TorsionalRestraint, Resources.TorsionalRestraint_TT,
                    SupportTypeInDirrection.Fixed, LibCmdDefines.LTRSupportTypeDirectionDefine);
                // The torsional stiffness is declared in angle units, while the lateral stiffness
                // below is declared in force units.
                def.AddDouble((int)myID.TorsionalRestraintStiffness, Resources.TorsionalRestraintStiffness, Resources.TorsionalRestraintStiffness_TT, 0.0, TypeUnit.Angle);
                def.AddEnum((int)myID.LateralRestraintType, Resources.LateralRestraint, Resources.LateralRestraint_TT,
                    SupportTypeInDirrection.Fixed, LibCmdDefines.LTRSupportTypeDirectionDefine);
                def.AddDouble((int)myID.LateralRestraintStiffness, Resources.LateralRestraintStiffness, Resources.LateralRestraintStiffness_TT, 0.0, TypeUnit.Force);
            }

            public override void CleanUpDefaultValues(SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
            {
            }

            public override void InitializeOperation(SyneLin.WsLib.LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
            {
                // Cleats and solid members are removed from the candidates. If nothing remains,
                // the method returns and the plate property keeps its defined default.
                var operationId = GetOperationID(libData);
                const BeamType cleat = BeamType.RElCleat;
                const BeamType solid = BeamType.RElSolidMember;
                var filteredEditableBeams = context.ConnectionModel.Beams.Values.Where(b => b.BeamType == cleat || b.BeamType == solid)
                    ;
                var filteredBeams = context.ConnectionModel.Beams.Values.Except(filteredEditableBeams);
               if (!filteredBeams.Any())
                    return;
                var beamAndPlateOfBeam = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SupportedPlate);
               // Prefers the first beam that is not continuous. For example, with a continuous
               // beam listed first and a non-continuous one second, the second is chosen; if every
               // beam is continuous, the first one is used.
               IConnectedBeam beam = filteredBeams.FirstOrDefault(b => !b.IsContinuous()) ?? filteredBeams.First();

               // Takes the beam's first MemberPlate, or else its first plate, so the chosen beam
               // must have at least one plate.
               IPlate plate = beam.Plates.Values.FirstOrDefault(p => p.PartType == ConnectionPartType.MemberPlate) ?? beam.Plates.Values.First();
               // The plate is stored as its position in the beam's Plates.Values list, packed with
               // the beam's OperationId into the composite ID that ToCM later unpacks.
               var partIndexPath = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, beam.Plates.Values.ToList().IndexOf(plate));
                libData.WriteObject((int)myID.SupportedPlate, new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.Beam, ActualId = partIndexPath });
            }

            public override bool MyValidate(bool initialize, SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context, SyneLin.WsLib.ValidateResult ret)
            {
                int operationId = GetOperationID(libData);
                // Added members and timber sections are kept out of the selection. When they are
                // the only beams, validation returns true without touching the filter or any
                // visibility flags.
                var addedMembers = context.ConnectionModel.Beams.Values.Where(m => m.IsAddedMember() || m.IsTimberSection());
                var filteredBeams = context.ConnectionModel.Beams.Values.Except(addedMembers);

                if (!filteredBeams.Any())
                    return true;

                // Main member selection
                var materialFilterProp = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SupportedPlate);
                // Each excluded member becomes a SelectOpCmdProp holding its OperationId, and that
                // list is passed to the filter helper as its exclusions.
                var excludedOperations = addedMembers.Select(m => new SelectOpCmdProp { ActualId = m.OperationId }).ToList();


                LibCmdTools.SetFilterForBeamAndPlateOfBeam(libData, context, operationId, ret, materialFilterProp, (int)myID.SupportedPlate,  excludeFromFilter: excludedOperations);
               
                
                // Only when full plate length is on are the position and length entries passed to
                // SetVisibilityFor together with the UnVisibility collection.
                if (libData.ReadBool((int)myID.FullPlateLength))
                {
                    LibCmdTools.SetVisibilityFor((int)myID.RestraintXposition, true, ret.UnVisibility);
                    LibCmdTools.SetVisibilityFor((int)myID.RestraintLength, true, ret.UnVisibility);
                }

                var valTorsionalRestr = libData.ReadEnum<SupportTypeInDirrection>((int)myID.TorsionalRestraintType);
                // The stiffness entry's UnVisibility flag is true unless the restraint type is
                // Flexible, which ties each stiffness input to its own type choice.
                var visTorsionalRestr = valTorsionalRestr != SupportTypeInDirrection.Flexible;
                ret.UnVisibility[(int)myID.TorsionalRestraintStiffness] = visTorsionalRestr;
                var valLTAxisRestr = libData.ReadEnum<SupportTypeInDirrection>((int)myID.LateralRestraintType);
                var visLTAxisRestr = valLTAxisRestr != SupportTypeInDirrection.Flexible;
                ret.UnVisibility[(int)myID.LateralRestraintStiffness] = visLTAxisRestr;

                var restraintType = libData.ReadEnum<RestraintType>((int)myID.RestraintType);
                // The spacing entry's UnVisibility flag is true for every restraint type except
                // Cantilever.
                var discreteVisibility = restraintType != RestraintType.Cantilever;
                ret.UnVisibility[(int)myID.DiscreteSpacing] = discreteVisibility;

                libData.ReadDouble((int)myID.TorsionalRestraintStiffness);
                libData.ReadDouble((int)myID.LateralRestraintStiffness);

                // The checked property bag is returned through ret, and every path through this
                // method reports success.
                ret.ResData = libData;
                return true;
            }


            public override void FromCM(LibItemData libData, LateralTorsionalRestraintData cmdData, IConnectionEditorContext context)
            {
                var beamAndPlateOfBeam = new SelectOpCmdWithFilterSwitchProp { ActualId = 0, PartType = RequiredPartType.Beam };
                // The model's plate reference is split into a beam operation ID and a plate index,
                // then repacked in the composite form that the SupportedPlate property stores.
                TemplatesTools.ParsePlateOfBeam(cmdData.SupportedPlate, out int operationId, out int subPlateInx);
                beamAndPlateOfBeam.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(operationId, subPlateInx);
                libData.WriteObject((int)myID.SupportedPlate, beamAndPlateOfBeam);
                // The remaining fields are copied one to one under their matching myID keys, which
                // mirrors the reads in ToCM.
                libData.WriteBool((int)myID.FullPlateLength, cmdData.FullPlateLength);
                libData.WriteDouble((int)myID.RestraintXposition, cmdData.RestraintXposition);
                libData.WriteDouble((int)myID.RestraintLength, cmdData.RestraintLength);
                libData.WriteEnum((int)myID.RestraintType, cmdData.RestraintType);
                libData.WriteDouble((int)myID.DiscreteSpacing, cmdData.DiscreteSpacing);
                libData.WriteEnum((int)myID.TorsionalRestraintType, cmdData.TorsionalRestraintType);
                libData.WriteDouble((int)myID.TorsionalRestraintStiffness, cmdData.TorsionalRestraintStiffness);
                libData.WriteEnum((int)myID.LateralRestraintType, cmdData.LateralRestraintType);
                libData.WriteDouble((int)myID.LateralRestraintStiffness, cmdData.LateralRestraintStiffness);
            }

            public override void ToCM(LateralTorsionalRestraintData cmdData, SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context)
            {
                var beamAndPlateOfBeam = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SupportedPlate);
                // Reverses the composite ID written by InitializeOperation or FromCM into a beam
                // operation ID and a plate index.
                LibCmdTools.ExtractBeamAndPlateOfBeamID(beamAndPlateOfBeam.ActualId, out int operationId, out int plateOfBeamInx);
                IConnectedBeam connectedBeam = context.ConnectionModel.BeamByOperationId(operationId);
                // The beam must exist and the index must fall inside its plate list; for example,
                // index 2 on a beam with two plates fails. On failure the method returns before
                // any field is copied, so cmdData keeps all of its previous values, including the
                // plate.
                if (connectedBeam != null && plateOfBeamInx >= 0 && LibCmdTools.GetPlatesOfBeam(connectedBeam).Count > plateOfBeamInx)
                {
                    // The index is turned back into the plate path form that FromCM parses with
                    // ParsePlateOfBeam.
                    var isolatedSlotPlatePath = LibCmdTools.GetPlateOfBeamByInxPath(operationId, plateOfBeamInx, context);
                    cmdData.SupportedPlate = isolatedSlotPlatePath;
                }
                else return;
                cmdData.FullPlateLength = libData.ReadBool((int)myID.FullPlateLength);
                cmdData.RestraintXposition = libData.ReadDouble((int)myID.RestraintXposition);
                cmdData.RestraintLength = libData.ReadDouble((int)myID.RestraintLength);
                cmdData.RestraintType = libData.ReadEnum<RestraintType>((int)myID.RestraintType);
                cmdData.DiscreteSpacing = libData.ReadDouble((int)myID.DiscreteSpacing);
                // Each restraint type is copied together with its stiffness, even when the
                // stiffness entry has been flagged in UnVisibility.
                var torTypeProp = libData.ReadEnum<SupportTypeInDirrection>((int)myID.TorsionalRestraintType);
                var torStiffness = libData.ReadDouble((int)myID.TorsionalRestraintStiffness);
                cmdData.TorsionalRestraintType = torTypeProp;
                cmdData.TorsionalRestraintStiffness = torStiffness;
                var LTAxisTypeProp = libData.ReadEnum<SupportTypeInDirrection>((int)myID.LateralRestraintType);
                var LTAxisStiffness = libData.ReadDouble((int)myID.LateralRestraintStiffness);
                cmdData.LateralRestraintType = LTAxisTypeProp;
                cmdData.LateralRestraintStiffness = LTAxisStiffness;
            }
        }
        /// <summary>
        /// Converts local coordinate system axes, given as OpenModel points, into three angles
        /// measured about the global axes, using CI.Geometry3D vectors and matrices.
        /// </summary>
        internal static class LcsTransformations
    {
       
        //returns plateLCS rotations about global axes in order x, y, z
        internal static (double, double, double) GetPlateRotations(SyneLin.OpenModel.Geometry3D.Point3D axisX, SyneLin.OpenModel.Geometry3D.Point3D axisY, SyneLin.OpenModel.Geometry3D.Point3D axisZ)
        {
            // The three axes are normalized and placed at the origin, so only their orientation
            // affects the angles.
            Matrix44 platePosition = new Matrix44(new CI.Geometry3D.Point3D(),
                new CI.Geometry3D.Vector3D(axisX.X, axisX.Y, axisX.Z).Normalize,
                new CI.Geometry3D.Vector3D(axisY.X, axisY.Y, axisY.Z).Normalize,
                new CI.Geometry3D.Vector3D(axisZ.X, axisZ.Y, axisZ.Z).Normalize);
            // Base axes
            CI.Geometry3D.Vector3D ax = new CI.Geometry3D.Vector3D(1, 0, 0);
            CI.Geometry3D.Vector3D ay = new CI.Geometry3D.Vector3D(0, 1, 0);
            CI.Geometry3D.Vector3D az = new CI.Geometry3D.Vector3D(0, 0, 1);
            // rotation matrix hacking by successive rotation about each axis
            CI.Geometry3D.Vector3D axisX_proj = platePosition.AxisZ;
            // Zeroing the X component projects the local Z axis onto the global YZ plane before
            // its angle about X is measured.
            axisX_proj.DirectionX = 0;
            double x = CI.Geometry3D.GeomOperation.GetClockwiseAngle(az, axisX_proj, ax);    // angle about X-axis, rotation of the main vector onto Z in YZ
            // Each angle is measured only after the earlier rotations have been applied in
            // reverse, so the order X, then Y, then Z matters; reordering these steps gives
            // different angles.
            platePosition.Rotate(-x, CI.Geometry3D.Axis.X);    // rotate negative to remove first rotation

            CI.Geometry3D.Vector3D axisY_proj = platePosition.AxisZ;
            // Zeroing the Y component projects the partly unrotated Z axis onto the XZ plane.
            axisY_proj.DirectionY = 0;
            double y = CI.Geometry3D.GeomOperation.GetClockwiseAngle(az, axisY_proj, ay);    // angle about Y-axis 
            platePosition.Rotate(-y, CI.Geometry3D.Axis.Y); 

            // The last angle is measured on the local Y axis, projected onto the XY plane by
            // zeroing its Z component, against global Y about global Z.
            CI.Geometry3D.Vector3D axisZ_proj = platePosition.AxisY;
            axisZ_proj.DirectionZ = 0;
            double z = CI.Geometry3D.GeomOperation.GetClockwiseAngle(ay, axisZ_proj, az);    // angle about Z-axis 
           

            return new ValueTuple<double, double, double>(x, y, z);
        }


        //returns plateLCS rotations about global axes in order x, y, z
        internal static (double, double, double) GetMemberRotations(SyneLin.OpenModel.Geometry3D.Point3D axisX, SyneLin.OpenModel.Geometry3D.Point3D axisY)
        {
            // The member's X axis is used both as the direction being classified and as the axis
            // for the roll of the Y axis; neither input is normalized here.
            CI.Geometry3D.Vector3D eigenAxis = new CI.Geometry3D.Vector3D(axisX.X, axisX.Y, axisX.Z);
            CI.Geometry3D.Vector3D suplAxis = new CI.Geometry3D.Vector3D(axisY.X, axisY.Y, axisY.Z);

            // Horizontal case: the member axis has no Z component, so there is no pitch and the
            // middle item is 0.
            if (axisX.Z.IsZero()) 
            {
                CI.Geometry3D.Vector3D x1 = new CI.Geometry3D.Vector3D(1, 0, 0);
                CI.Geometry3D.Vector3D z1 = new CI.Geometry3D.Vector3D(0, 0, 1);
                // Reference direction for the roll, built as the negated product of the member
                // axis and global Z.
                CI.Geometry3D.Vector3D y1 = -1 * (eigenAxis * z1);

                double b = -CI.Geometry3D.GeomOperation.GetClockwiseAngle(eigenAxis, x1, z1);    // angle about z

                double a = -CI.Geometry3D.GeomOperation.GetClockwiseAngle(suplAxis, y1, eigenAxis);    // angle about x


                // The first item holds the angle between the member axis and global X about global
                // Z, and the last holds the roll of the Y axis about the member axis.
                return new ValueTuple<double, double, double>(b, 0, a);
            }    //horizontal case

            else if (axisX.X.IsZero() && axisX.Y.IsZero())                            //vertical case
            {
                // Vertical case: global Y is the reference for the roll, because the member axis
                // has no horizontal part to build one from.
                CI.Geometry3D.Vector3D a1 = new CI.Geometry3D.Vector3D(0, 1, 0);                    // a - angle about X-axis
                double a = -CI.Geometry3D.GeomOperation.GetClockwiseAngle(suplAxis, a1, eigenAxis);
                // The pitch follows the axis sense; for example, (0,0,1) gives PI/2 and (0,0,-1)
                // gives -PI/2. A zero vector never reaches this branch because its Z component
                // already matched the horizontal case.
                return new ValueTuple<double, double, double>(0, Math.PI / 2 * Math.Sign(axisX.Z), a);
            }
            else                                                                             //inclined
            {
                // Inclined case: the axis projected onto the XY plane gives the angle about Z, and
                // the angle from that projection to the full axis, about y1, gives the pitch.
                CI.Geometry3D.Vector3D x1 = new CI.Geometry3D.Vector3D(axisX.X, axisX.Y, 0);       //normal projection onto XY plane
                CI.Geometry3D.Vector3D x2 = new CI.Geometry3D.Vector3D(1, 0, 0);
                CI.Geometry3D.Vector3D z1 = new CI.Geometry3D.Vector3D(0, 0, 1);
                CI.Geometry3D.Vector3D y1 = -1 * (eigenAxis * z1);

                double b = -CI.Geometry3D.GeomOperation.GetClockwiseAngle(x1, x2, z1);           // angle about z

                double c = CI.Geometry3D.GeomOperation.GetClockwiseAngle(eigenAxis, x1, y1);     // angle about y

                double a = -CI.Geometry3D.GeomOperation.GetClockwiseAngle(suplAxis, y1, eigenAxis); // angle about x


                return new ValueTuple<double, double, double>(b, c, a);
            }
        }
    }
    // API service Key value dummy class
    [DataContract]
    [KnownType(typeof(RequiredPartTypeDescrition[]))]
    public class RequiredPartTypeDescritionArray
    {
        /// <summary>
        /// Wraps the descriptions in a single data member so the array can be serialized as one
        /// object for the plate property definition; KnownType declares the element type.
        /// </summary>
        [DataMember()]
        public RequiredPartTypeDescrition[] Items { get; set; }
    }

    /// <summary>
    /// Pairs one RequiredPartType value with a description string; KnownType declares the enum type
    /// for serialization.
    /// </summary>
    [DataContract]
    [KnownType(typeof(RequiredPartType))]
    public class RequiredPartTypeDescrition
    {
        public RequiredPartTypeDescrition(RequiredPartType value, string description)
        {
            this.Value = value;
            this.Description = description;
        }
        [DataMember()]
        public RequiredPartType Value { get; set; }
        [DataMember()]
        public string Description { get; set; }
        /// <summary>
        /// This property is not marked DataMember, so data-contract serialization leaves it out and
        /// it is not carried through a serialized copy.
        /// </summary>
        public string AutomationId { get; set; }
    }
}
