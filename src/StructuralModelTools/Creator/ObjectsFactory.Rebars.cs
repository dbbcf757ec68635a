/*
 * These converters fill an already-created structural-model object from its open-model
 * counterpart. Each method that takes creator, openObj and smObj casts both objects to the kind it
 * handles and returns true without changes if either cast fails. It then copies plain values and
 * resolves referenced objects (material, bending shape, member, cross-section, point) through
 * GetObject, which receives the owning open object, a label and the referenced value. Small
 * helpers build new structural-model points, hooks and stirrup patterns from open-model data, and
 * the concrete check-section and EC2 member-data methods only forward to other converters.
 */
using CI.CrossSection;
using CI.DataModel;
using CI.Geometry3D;
using CI.Material;
using CI.RCApplication.Creator;
using CI.ReinforcedSection;
using CI.ServiceTypes;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Structure;
using CI.StructuralElements;
using SyneLin.OpenModel;
using System;
using CI.ReinforcedSection.WallCalculationOptions;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Sets the point and vector only when both casts succeed, and reports true in every case,
		/// so a type mismatch is never signalled to the caller. The point is resolved through
		/// GetObject with the label "Point", and the accidental imperfection is rebuilt component
		/// by component as a new Vector3D.
		/// </summary>
		private bool ConvertInitialImperfectionOfPoint(StructuralModelCreator creator, object openObj,
				object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			InitialImperfectionOfPoint op = smObj as InitialImperfectionOfPoint;
			if (op != null)
			{
				SyneLin.OpenModel.Model.InitialImperfectionOfPoint imp = openObj as SyneLin.OpenModel.Model.InitialImperfectionOfPoint;
				if (imp != null)
				{
					op.InitialImperfectionPoint = this.GetObject(creator, imp, "Point", imp.Point3D, openModel, refMap, messages) as IPoint3D;
					op.AccidentalImperfection = new Vector3D(imp.AccidentalImperfection.X, imp.AccidentalImperfection.Y, imp.AccidentalImperfection.Z);
				}
			}
			return true;
		}

		/// <summary>
		/// A null hook gives null. Only bend hooks are supported, and any other subclass of the
		/// open-model hook base throws a plain Exception with no message. For a bend hook, its
		/// start position, bend diameter, extension length, hook type and angle are copied one to
		/// one.
		/// </summary>
		private IRebarHookBase ConvertRebarHook(SyneLin.OpenModel.Model.RebarHookBase hook)
		{
			if (hook == null)
				return null;

			IRebarHookBase ssthook = null;
			if (hook is SyneLin.OpenModel.Model.RebarHookBend)
			{
				ssthook = new RebarHookBend();
				// omhook is the same instance as ssthook, viewed as the concrete type so its
				// properties can be set.
				RebarHookBend omhook = (RebarHookBend)ssthook;
				SyneLin.OpenModel.Model.RebarHookBend osthook = (SyneLin.OpenModel.Model.RebarHookBend)hook;

				omhook.StartPosition = new Vector3D(osthook.StartPosition.X, osthook.StartPosition.Y, osthook.StartPosition.Z);
				omhook.BendDiameter = osthook.BendDiameter;
				omhook.ExtensionLength = osthook.ExtensionLength;
				omhook.HookType = osthook.HookType;
				omhook.Angle = osthook.Angle;
			}
			else
				throw new Exception();

			return ssthook;
		}

		/// <summary>
		/// The point must not be null, since its coordinates are read directly.
		/// </summary>
		private IPoint3D ConvertPoint3D(SyneLin.OpenModel.Geometry3D.Point3D point)
		{
			return new Point3D(point.X, point.Y, point.Z);
		}

		/// <summary>
		/// The bar diameter travels with the coordinates, so each converted point keeps its own
		/// diameter.
		/// </summary>
		private IRebarPoint3D ConvertRebarPoint3D(SyneLin.OpenModel.Model.RebarPoint3D rebarPoint3D)
		{
			return new RebarPoint3D(rebarPoint3D.X, rebarPoint3D.Y, rebarPoint3D.Z, rebarPoint3D.Diameter);
		}

		/// <summary>
		/// The source pattern and its StirrupSpacingVector must not be null. Counts, spacing,
		/// lengths and type are copied as they are, and the vector is rebuilt as a new Vector3D.
		/// </summary>
		private IRebarStirrupPattern ConvertRebarStirrupPattern(SyneLin.OpenModel.Model.RebarStirrupPattern rebarStirrupPattern)
		{
			RebarStirrupPattern result = new RebarStirrupPattern();
			result.LengthXDirection = rebarStirrupPattern.LengthXDirection;
			result.LengthYDirection = rebarStirrupPattern.LengthYDirection;
			result.StirrupCount = rebarStirrupPattern.StirrupCount;
			result.StirrupSpacing = rebarStirrupPattern.StirrupSpacing;
			result.StirrupSpacingVector = new Vector3D(rebarStirrupPattern.StirrupSpacingVector.X,
				rebarStirrupPattern.StirrupSpacingVector.Y, rebarStirrupPattern.StirrupSpacingVector.Z);
			result.StirrupType = rebarStirrupPattern.StirrupType;
			return result;
		}

		/// <summary>
		/// Builds a new rebar polyline from the source start point and then its segments, and
		/// assigns it to the shape only after every segment has converted. Segment types other than
		/// line and three-point arc throw a plain Exception, which leaves shape.Geometry untouched.
		/// </summary>
		private bool ConvertRebarShape(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			SyneLin.OpenModel.Model.RebarShape rebarShape = openObj as SyneLin.OpenModel.Model.RebarShape;
			RebarShape shape = smObj as RebarShape;
			if (shape == null || rebarShape == null)
				return true;

			RebarPolyLine3D rebarPoly = new RebarPolyLine3D();
			rebarPoly.StartPoint = ConvertPoint3D(rebarShape.Geometry.StartPoint);

			RebarPolyLine3D geom = rebarPoly;
			foreach (SyneLin.OpenModel.Model.RebarSegment3DBase seg in rebarShape.Geometry.Segments3D)
			{
				IRebarSegment3DBase newSeg = null;
				if (seg is SyneLin.OpenModel.Model.RebarSegment3DLine)
				{
					// A line segment keeps only its StartPosition.
					newSeg = new RebarSegment3DLine(ConvertPoint3D(seg.StartPosition));
				}
				else if (seg is SyneLin.OpenModel.Model.RebarSegment3DArc3Pts)
				{
					// An arc keeps its StartPosition and, in addition, its ConnectedPosition.
					SyneLin.OpenModel.Model.RebarSegment3DArc3Pts arcSeg = seg as SyneLin.OpenModel.Model.RebarSegment3DArc3Pts;
					newSeg = new RebarSegment3DArc3Pts(ConvertPoint3D(seg.StartPosition),
						ConvertPoint3D(arcSeg.ConnectedPosition));
				}
				else
					throw new Exception();
				// Segments are appended in source order, so the polyline path follows the
				// open-model sequence.
				geom.AddSegment(newSeg);
			}

			shape.Geometry = geom;
			// LengthDimLines is set from the source LengthDimPoint, with its diameter carried
			// over.
			shape.LengthDimLines = ConvertRebarPoint3D(rebarShape.LengthDimPoint);
			shape.LengthDimTextPosition = ConvertRebarPoint3D(rebarShape.LengthDimTextPosition);

			return true;
		}

		/// <summary>
		/// Converts a general bar. The auxiliary stirrup pattern is always cleared, and a missing
		/// collision-free vector becomes (0, 0, 0). Bending shape, member and cross-section are
		/// resolved through GetObject. The member and the cross-section are attached as base items
		/// only when they resolve to a model item, so unresolved references are skipped without
		/// error.
		/// </summary>
		private bool ConvertRebarGeneral(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			SyneLin.OpenModel.Model.RebarGeneral rebarGeneral = openObj as SyneLin.OpenModel.Model.RebarGeneral;
			RebarGeneral general = smObj as RebarGeneral;

			if (general == null || rebarGeneral == null)
				return true;

			general.MaterialReinforcement = this.GetObject(creator, rebarGeneral, "Material",
					rebarGeneral.MaterialReinforcement, openModel, refMap, messages) as IMatReinforcement;
			general.Diameter = rebarGeneral.Diameter;
			general.AuxiliaryStirrupPattern = null;
			if (rebarGeneral.ColisionFreePositionVector != null)
				general.ColisionFreePositionVector = new Vector3D(rebarGeneral.ColisionFreePositionVector.X,
					rebarGeneral.ColisionFreePositionVector.Y, rebarGeneral.ColisionFreePositionVector.Z);
			else
				general.ColisionFreePositionVector = new Vector3D(0, 0, 0);
			// The bar direction comes from the source Type property.
			general.Dir = rebarGeneral.Type;
			general.RShape = this.GetObject(creator, rebarGeneral, "BendingShape",
				rebarGeneral.BendingShape, openModel, refMap, messages) as IRebarShape;
			IModelItem memberItem = this.GetObject(creator, rebarGeneral, "Member",
					rebarGeneral.Member, openModel, refMap, messages) as IModelItem;
			// The member is attached with the two-argument AddBaseItem overload and a null second
			// argument, before the cross-section, which uses the one-argument overload.
			if (memberItem != null)
				general.AddBaseItem(memberItem, null);

			IModelItem sectionItem = this.GetObject(creator, rebarGeneral, "Cross-section",
					rebarGeneral.CrossSection, openModel, refMap, messages) as IModelItem;
			if (sectionItem != null)
				general.AddBaseItem(sectionItem);

			return true;
		}

		/// <summary>
		/// Converts a single bar the same way as a general bar, except that BarCountMultiplicator
		/// is copied and no direction is set.
		/// </summary>
		private bool ConvertRebarSingle(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			SyneLin.OpenModel.Model.RebarSingle rebarSingle = openObj as SyneLin.OpenModel.Model.RebarSingle;
			RebarSingle single = smObj as RebarSingle;
			if (single == null || rebarSingle == null)
				return true;

			single.MaterialReinforcement = this.GetObject(creator, rebarSingle, "Material",
				rebarSingle.MaterialReinforcement, openModel, refMap, messages) as IMatReinforcement;
			single.Diameter = rebarSingle.Diameter;
			single.AuxiliaryStirrupPattern = null;
			// As for the general bar, a missing vector becomes the zero vector.
			if (rebarSingle.ColisionFreePositionVector != null)
				single.ColisionFreePositionVector = new Vector3D(rebarSingle.ColisionFreePositionVector.X,
					rebarSingle.ColisionFreePositionVector.Y, rebarSingle.ColisionFreePositionVector.Z);
			else
				single.ColisionFreePositionVector = new Vector3D(0, 0, 0);
			single.BarCountMultiplicator = rebarSingle.BarCountMultiplicator;
			single.RShape = this.GetObject(creator, rebarSingle, "BendingShape",
				rebarSingle.BendingShape, openModel, refMap, messages) as IRebarShape;
			IModelItem memberItem = this.GetObject(creator, rebarSingle, "Member",
					rebarSingle.Member, openModel, refMap, messages) as IModelItem;
			if (memberItem != null)
				single.AddBaseItem(memberItem, null);

			IModelItem sectionItem = this.GetObject(creator, rebarSingle, "Cross-section",
					rebarSingle.CrossSection, openModel, refMap, messages) as IModelItem;
			if (sectionItem != null)
				single.AddBaseItem(sectionItem);

			return true;
		}

		/// <summary>
		/// Converts stirrups through the IRebarStirrups interface. The bending shape goes to
		/// BendingShape rather than RShape, and there is no collision-free vector to copy.
		/// </summary>
		private bool ConvertRebarStirrups(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			SyneLin.OpenModel.Model.RebarStirrups rebarStirrups = openObj as SyneLin.OpenModel.Model.RebarStirrups;
			IRebarStirrups stirrups = smObj as IRebarStirrups;
			if (stirrups == null || rebarStirrups == null)
				return true;

			stirrups.MaterialReinforcement = this.GetObject(creator, rebarStirrups, "Material",
				rebarStirrups.MaterialReinforcement, openModel, refMap, messages) as IMatReinforcement;
			stirrups.Diameter = rebarStirrups.Diameter;
			stirrups.AuxiliaryStirrupPattern = null;
			stirrups.BendingShape = this.GetObject(creator, rebarStirrups, "BendingShape",
				rebarStirrups.BendingShape, openModel, refMap, messages) as IRebarShape;
			IModelItem memberItem = this.GetObject(creator, rebarStirrups, "Member",
					rebarStirrups.Member, openModel, refMap, messages) as IModelItem;
			if (memberItem != null)
				stirrups.AddBaseItem(memberItem, null);

			// Each source pattern is converted and appended in order after any entries
			// StirrupPatterns already holds. This happens between attaching the member and
			// attaching the cross-section.
			for (int i = 0; i < rebarStirrups.StirrupPatterns.Count; i++)
				stirrups.StirrupPatterns.Add(this.ConvertRebarStirrupPattern(rebarStirrups.StirrupPatterns[i]));

			IModelItem sectionItem = this.GetObject(creator, rebarStirrups, "Cross-section",
					rebarStirrups.CrossSection, openModel, refMap, messages) as IModelItem;
			if (sectionItem != null)
				stirrups.AddBaseItem(sectionItem);
			return true;
		}

		private bool ConvertConcreteStandardCheckSection(StructuralModelCreator creator, object openObj,
			object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			// A standard check section is handled entirely by the stress-strain result converter,
			// whose result is passed back unchanged.
			return
			   this.ConvertSectionStressStrainResults(creator, openObj, smObj, openModel, refMap, messages);
		}

		private bool ConvertConcreteStagedCheckSection(StructuralModelCreator creator, object openObj,
			object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			// Forwards to the standard converter, so a staged section also ends up in
			// ConvertSectionStressStrainResults.
			return
			   this.ConvertConcreteStandardCheckSection(creator, openObj, smObj, openModel, refMap, messages);
		}

		private bool ConvertConcreteMemberDataEc2(StructuralModelCreator creator, object openObj,
			object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			// EC2 member data is handled entirely by ConvertConcreteStandardMemberData.
			return
			   this.ConvertConcreteStandardMemberData(creator, openObj, smObj, openModel, refMap, messages);
		}
	}
}
