/*
 * Converts objects of an open model into structural-model objects by looking up handlers keyed on
 * the open object's exact runtime type. The three delegate dictionaries hold three kinds of
 * handler. Creators return a new, mostly empty target object, or a library material. Conversions
 * fill an existing target and call creator.UserCreatorConversion for each child object, such as
 * points, segments, members and joints. Checks validate a converted pair. All the creator and
 * conversion methods shown here test both of their arguments with pattern casts and do nothing for
 * other types, so one handler can be registered under several types without harm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using CI.StructModel.Structure;
using StructuralModelTools.Creator.ConvertHelper;
using PrideZa.Diagnostics;
using Singletons;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        /// <summary>
        /// Each lookup uses GetType(), so an entry keyed on a base type never matches an instance
        /// of a derived type; every concrete open type needs its own entry.
        /// </summary>
        readonly IDictionary<Type, UserCreatorFunc> userCreators;
        readonly IDictionary<Type, UserConversionFunc> userConversions;
        readonly IDictionary<Type, CheckDataFunc> checkData;

        /// <summary>
        /// Rebuilds an existing SubStructure from an open sub-structure: connection points first,
        /// then members linked to those points, then joints. It returns true even when either cast
        /// fails and nothing is copied.
        /// </summary>
        bool ConvertSubStructure(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            var smSubStructure = smObj as SubStructure;
            if (smSubStructure != null)
            {
                var openSubStructure = openObj as SyneLin.OpenModel.Model.SubStructure;
                if (openSubStructure != null)
                {
                    smSubStructure.Name = openSubStructure.Name;
                    smSubStructure.CalculatedName = openSubStructure.CalculatedName;
                    // The model is created here so that the Clear calls that follow have a target;
                    // an existing model is reused and emptied rather than replaced.
                    if (smSubStructure.Structure == null)
                        smSubStructure.Structure = new SubStructureModel();
                    // Clearing before refilling means a repeated conversion replaces the previous
                    // connection points instead of adding to them.
                    smSubStructure.Structure.ConnectionPoints.Clear();

                    foreach (var refId in openSubStructure.Structure.ConnectionPoints)
                    {
                        // Each stored reference is turned into an open id, and
                        // CreateReferencedObject then resolves it, using refMap, into a structural
                        // ConnectionPoint keyed by its Id.
                        var openId = openModel.RefToOpenId(refId);
                        var smObj2 = CreateReferencedObject(creator, openId, ParameterKeys.GetParameterKey(47512), refId, openModel, refMap, messages) as CI.StructModel.Structure.ConnectionPoint;
                        if (smSubStructure.Structure == null)
                        {
                            ideaLogger.Debug(ParameterKeys.GetParameterKey(47543), null);
                            smSubStructure.Structure = new SubStructureModel();
                        }
                        smSubStructure.Structure.ConnectionPoints.Add(smObj2.Id, smObj2);
                    }

                    // These collections are emptied only after the connection points are rebuilt,
                    // because the member loop below looks up connection points in
                    // smSubStructure.Structure.ConnectionPoints.
                    smSubStructure.ConnPointsCalcParams.Points.Clear();
                    smSubStructure.Structure.Members.Clear();
                    smSubStructure.Structure.Joints.Clear();

                    // Each member is converted with the third argument true, named after its own
                    // Id, and stored under that same Id string. For example, a member with Id 7
                    // gets the name "7" and the key "7".
                    foreach (var design in openSubStructure.Structure.Members)
                    {
                        // Only smMemeberDesign is used afterwards; openDesign just travels
                        // alongside it.
                        var tuple = new
                        {
                            openDesign = design,
                            smMemeberDesign = (CI.StructModel.Structure.DesignMemberInSubStructure)creator.UserCreatorConversion(design, openModel, true, refMap, messages)
                        };
                        tuple.smMemeberDesign.Name = tuple.smMemeberDesign.Id.ToString();
                        tuple.smMemeberDesign.ConnectedMemberType = ConnectedMemberType.Member;
                        smSubStructure.Structure.Members.Add(tuple.smMemeberDesign.Id.ToString(), tuple.smMemeberDesign);
                        // A member is linked back to a connection point only when that point's
                        // ConnectedMembers already holds this exact converted member (compared
                        // with ==). The inner Any check stops the same point from being added
                        // twice.
                        foreach (var con in smSubStructure.Structure.ConnectionPoints)
                        {
                            if (con.ConnectedMembers.Any(c => c == tuple.smMemeberDesign))
                            {
                                if (!tuple.smMemeberDesign.ConnectionPoints.Any(cp => cp == con))
                                    tuple.smMemeberDesign.AddConnectionPoint(con);
                            }
                        }
                    }

                    // Joints follow the member path, with the same naming and keying by Id but
                    // typed as Joint, and without the connection-point linking step.
                    foreach (var design in openSubStructure.Structure.Joints)
                    {
                        var tupleJ = new
                        {
                            openDesign = design,
                            smMemeberDesign = (CI.StructModel.Structure.DesignMemberInSubStructure)creator.UserCreatorConversion(design, openModel, true, refMap, messages)
                        };
                        tupleJ.smMemeberDesign.Name = tupleJ.smMemeberDesign.Id.ToString();
                        tupleJ.smMemeberDesign.ConnectedMemberType = ConnectedMemberType.Joint;
                        smSubStructure.Structure.Joints.Add(tupleJ.smMemeberDesign.Id.ToString(), tupleJ.smMemeberDesign);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns null when no creator is registered for the exact runtime type, so the caller can
        /// tell that no handler exists from a created object.
        /// </summary>
        internal object UserCreator(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            Type objType = openObj.GetType();
            if (userCreators.TryGetValue(objType, out var func))
                return func(creator, openObj, openModel, refMap, messages);
            else
                return null;
        }

        /// <summary>
        /// Returns false when no conversion is registered; otherwise it returns whatever the
        /// handler reports.
        /// </summary>
        internal bool UserConversion(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            Type objType = openObj.GetType();
            if (userConversions.TryGetValue(objType, out var func))
                return func(creator, openObj, smObj, openModel, refMap, messages);
            else
                return false;
        }

        /// <summary>
        /// Unlike the other dispatchers, checks receive no ReferenceElementMap, so they cannot
        /// resolve references.
        /// </summary>
        internal bool CheckData(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, OpenMessages messages)
        {
            Type objType = openObj.GetType();
            if (checkData.TryGetValue(objType, out var func))
                return func(creator, openObj, smObj, openModel, messages);
            else
                return false;
        }

        /// <summary>
        /// Returns a boxed default System.Windows.Point at (0, 0) for a Point2D; the coordinates
        /// are not read here.
        /// </summary>
        object CreatorPoint(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (openObj is SyneLin.OpenModel.Geometry2D.Point2D)
                return new Point();
            return null;
        }

        /// <summary>
        /// Returns a boxed zero System.Windows.Vector for a Vector2D and null for anything else.
        /// </summary>
        object CreatorVector(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (openObj is SyneLin.OpenModel.Geometry2D.Vector2D)
                return new Vector();

            return null;
        }

        /// <summary>
        /// The target class is chosen from the OpenModelClassAttribute on the runtime type, with
        /// inherited attributes included because of the true argument. Its TypeName is resolved
        /// with Type.GetType, and the class is created through its parameterless constructor. A
        /// type without the attribute yields null.
        /// </summary>
        object CreatorElement1D(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (openObj is SyneLin.OpenModel.Model.Element1D)
            {
                var shape = openObj.GetType().GetCustomAttributes(typeof(OpenModelClassAttribute), true).FirstOrDefault();
                if (shape == null)
                    return null;

                return Activator.CreateInstance(Type.GetType((shape as OpenModelClassAttribute).TypeName));
            }

            return null;
        }

        /// <summary>
        /// All the work is delegated to ConversionBarCrossSection.Conversion, which receives this
        /// factory so it can dispatch further.
        /// </summary>
        object CreatorCrossSection(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (openObj is CrossSectionParameter)
                return ConversionBarCrossSection.Conversion(this, creator, openObj, openModel, refMap, messages);

            return null;
        }

        /// <summary>
        /// Only materials flagged LoadFromLibrary are created, by looking them up on the standard
        /// and name. A failed lookup adds a Mat_1002 message and still returns null. Materials that
        /// are not from the library return null here.
        /// </summary>
        object CreatorSteelMaterial(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (openObj is MatSteel mat)
            {
                if (mat.LoadFromLibrary)
                {
                    var codeSteel = creator.Creator.MaterialLibraryManager.GetSteelMaterial(mat.Standard, mat.Name);
                    if (codeSteel == null)
                    {
                        messages.AddMessage(new OpenMessage(MessageNumber.Mat_1002, mat, ResMessage.msg_NotDefinedMaterial, string.Empty));
                    }
                    return codeSteel;
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the same library-lookup rule as the steel creator, using the concrete lookup.
        /// </summary>
        object CreatorConcreteMaterial(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (openObj is MatConcrete mat)
            {
                if (mat.LoadFromLibrary)
                {
                    var codeConcrete = creator.Creator.MaterialLibraryManager.GetConcreteMaterial(mat.Standard, mat.Name);
                    if (codeConcrete == null)
                    {
                        messages.AddMessage(new OpenMessage(MessageNumber.Mat_1002, mat, ResMessage.msg_NotDefinedMaterial, string.Empty));
                    }
                    return codeConcrete;
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the same library-lookup rule as the steel creator, using the reinforcement
        /// lookup.
        /// </summary>
        object CreatorReinforcementMaterial(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (openObj is MatReinforcement mat)
            {
                 if (mat.LoadFromLibrary)
                {
                    var codeReinforceMaterial = creator.Creator.MaterialLibraryManager.GetReinforcementMaterial(mat.Standard, mat.Name);
                    if (codeReinforceMaterial == null)
                    {
                        messages.AddMessage(new OpenMessage(MessageNumber.Mat_1002, mat, ResMessage.msg_NotDefinedMaterial, string.Empty));
                    }
                    return codeReinforceMaterial;
                }
            }
            return null;
        }

        /// <summary>
        /// Resets the active geometry index to 0, converts the start point with the third argument
        /// false, and calls UpdateGeometry on the segment list. Each open segment is then converted
        /// and appended in its original order. Nothing is cleared first, so existing segments stay.
        /// </summary>
        bool ConvertPolyline2D(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            var smPolyLine2d = smObj as CI.Geometry2D.PolyLine2D;
            if (smPolyLine2d != null)
            {
                var openPolyline2D = openObj as PolyLine2D;
                if (openPolyline2D != null)
                {
                    smPolyLine2d.IndexOfActiveGeometry = 0;
                    smPolyLine2d.StartPoint = (Point)creator.UserCreatorConversion(openPolyline2D.StartPoint, openModel, false, refMap, messages);
                    smPolyLine2d.SegmentList.UpdateGeometry();
                    foreach (var openLine in openPolyline2D.Segments)
                    {
                        var smLine = creator.UserCreatorConversion(openLine, openModel, false, refMap, messages) as CI.Geometry2D.Segment2D;
                        smPolyLine2d.SegmentList.Append(smLine);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The polygon is cleared first, so a repeated conversion replaces its points; the points
        /// are then added in the order the open polygon lists them.
        /// </summary>
        bool ConvertPolygon2D(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            var smPolygon2d = smObj as CI.Geometry2D.Polygon2D;
            if (smPolygon2d != null)
            {
                var openPoly2d = openObj as Polygon2D;
                if (openPoly2d != null)
                {
                    smPolygon2d.Clear();
                    foreach (var p in openPoly2d.Points)
                    {
                        var smPoint = (Point)creator.UserCreatorConversion(p, openModel, false, refMap, messages);
                        smPolygon2d.AddPoint(smPoint);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only the end point is copied onto the segment; no start point is set in this method.
        /// </summary>
        bool ConvertLineSegment2D(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            var smLine2d = smObj as CI.Geometry2D.LineSegment2D;
            if (smLine2d != null)
            {
                var openLine2d = openObj as LineSegment2D;
                if (openLine2d != null)
                {
                    smLine2d.PointEnd = (Point)creator.UserCreatorConversion(openLine2d.EndPoint, openModel, false, refMap, messages);
                }
            }

            return true;
        }

        /// <summary>
        /// The centre and end points are converted one after another through the shared local pt;
        /// no start point is set in this method.
        /// </summary>
        bool ConvertArcSegment2D(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            var smArc2d = smObj as CI.Geometry2D.CircularArcSegment2D;
            if (smArc2d != null)
            {
                var openArc2d = openObj as ArcSegment2D;
                if (openArc2d != null)
                {
                    Point pt = (Point)creator.UserCreatorConversion(openArc2d.CenterPoint, openModel, false, refMap, messages);
                    smArc2d.CenterPoint = pt;
                    pt = (Point)creator.UserCreatorConversion(openArc2d.EndPoint, openModel, false, refMap, messages);
                    smArc2d.PointEnd = pt;

                }
            }

            return true;
        }

        /// <summary>
        /// Components are tested before parameters. Only the component update receives this
        /// factory. Any other type returns false, so no update is reported.
        /// </summary>
        bool ConvertCrossSection(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (openObj is CrossSectionComponent)
                return ConversionBarCrossSection.UpdateCrossSection(this, creator, openObj, smObj, openModel, refMap, messages);
            else if (openObj is CrossSectionParameter)
                return ConversionBarCrossSection.UpdateCrossSectionParameter(creator, openObj, smObj, openModel, refMap, messages);
            return false;
        }
    }
}
