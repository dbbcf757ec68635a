/*
 * Converts objects of the Open model into objects of the structural model held by a
 * StructuralModelCreator. Each Creator method looks up an existing target object by the source
 * object's Guid and asks the creator for a new one only when none is found, so every Guid maps to
 * one target. Each Convert method then fills an already created target from its source. Links to
 * other objects are resolved through GetReference, which is passed the creator, the open model,
 * the ReferenceElementMap and the OpenMessages.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CI.Geometry3D;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Message;
using CI.StructModel;

namespace StructuralModelTools.Creator
{
    /// <summary>
    /// Class for converting objects from the Open model to new objects for a specific Structural model conform CI.StructModel
    /// </summary>
    public partial class ObjectsFactory
    {
        #region Loading

        /// <summary>
        /// Fills a structural Eurocode combination from its Open model counterpart. Base data goes
        /// through Convert, then the scalar fields are copied, then one new CombiItem is built per
        /// source item and appended to the target's CombiItems.
        /// </summary>
        private bool ConvertCombiInputEC(StructuralModelCreator creator, object openObj, object smObj,
            OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            // A mismatched pair still returns true, so it counts as handled and nothing is
            // changed.
            if (!(smObj is CI.StructModel.Loading.CombiInputEC newObjectEC))
            {
                return true;
            }

            if (!(openObj is SyneLin.OpenModel.Loading.CombiInputEC combination))
            {
                return true;
            }

            Convert(combination, newObjectEC);
            newObjectEC.Description = combination.Description;
            newObjectEC.TypeOfCombiEC = combination.TypeOfCombiEC;
            // The source limit state enum is stored as its integer value.
            newObjectEC.LimitState = (int)combination.LimitStateEC;
            newObjectEC.TypeOfCalculation = combination.TypeOfCalculation;

            foreach (SyneLin.OpenModel.Loading.CombiItem combiItem in combination.CombiItems)
            {
                var newItem = new CI.StructModel.Loading.CombiItem();
                newItem.Factor = combiItem.Factor;

                // An item may reference a load case, another combination, both or neither; a null
                // reference leaves that field unset.
                if (combiItem.LoadCaseReference != null)
                {
                    // This is a direct cast, so a resolved object that is not a LoadCase throws
                    // here, whereas the combination reference below uses as and yields null
                    // instead.
                    newItem.LoadCase =
                        (CI.StructModel.Loading.LoadCase)GetReference(this, creator, combiItem, "LoadCaseReference",
                            combiItem.LoadCaseReference, openModel, refMap, messages);
                }

                if (combiItem.CombiReference != null)
                {
                    newItem.CombiInputEC = GetReference(this, creator, combiItem, "CombiReference",
                        combiItem.CombiReference, openModel, refMap, messages) as CI.StructModel.Loading.CombiInputEC;
                }

                newObjectEC.CombiItems.Add(newItem);
            }

            return true;
        }
        #endregion

        #region Model
        /// <summary>
        /// Find-or-create for a substructure keyed by Guid; openObj must be a SubStructure, because
        /// its Guid is read without a null check.
        /// </summary>
        private object CreatorSubStructure(StructuralModelCreator creator, object openObj,
            OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            var substructure = openObj as SyneLin.OpenModel.Model.SubStructure;

            var newSubstructure = creator.SubStructures.AsEnumerable().FirstOrDefault(x => x.Id.Guid == substructure.Guid);
            if (newSubstructure == null)
            {
                // Create
                newSubstructure = creator.CreateSubStructure(substructure.Guid);
            }

            return newSubstructure;
        }
        #endregion

        #region Geometry

        private object CreatorConnectionPoint(StructuralModelCreator creator, object openObj,
            OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            var connectionPointMap = openObj as SyneLin.OpenModel.Connection.ConnectionPoint;

            // The lookup keeps one connection point per source Guid, so repeated calls return the
            // same instance.
            var connectionPoint = creator.ConnectionPoints.FirstOrDefault(x => x.Id.Guid == connectionPointMap.Guid);
            if (connectionPoint == null)
            {
                connectionPoint = creator.CreateConnectionPoint(connectionPointMap.Guid);
                // The lever arm is switched off only on newly created points; an existing point
                // keeps its current setting.
                connectionPoint.SetLeverArm(false);
            }
            return connectionPoint;
        }

        private object CreatorPolyLine3D(StructuralModelCreator creator, object openObj,
            OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            var openObject = openObj as SyneLin.OpenModel.Geometry3D.PolyLine3D;

            var polyLine3D = creator.PolyLine3Ds.FirstOrDefault(x => x.Id.Guid == openObject.Guid);
            if (polyLine3D == null)
            {
                polyLine3D = creator.CreatePolyLine3D(openObject.Guid);
            }

            return polyLine3D;
        }

        private object CreatorSegment3D(StructuralModelCreator creator, object openObj,
            OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            var openObject = openObj as SyneLin.OpenModel.Geometry3D.Segment3D;

            var segment3D = creator.Segment3Ds.AsEnumerable().FirstOrDefault(x => x.Id.Guid == openObject.Guid);
            if (segment3D == null)
            {
                // The concrete segment type picks the factory call; a segment that is neither a
                // line nor an arc leaves segment3D null, and null is returned.
                if (openObject is SyneLin.OpenModel.Geometry3D.LineSegment3D)
                {
                    segment3D = creator.CreateLineSegment3D(openObject.Guid);
                }
                if (openObject is SyneLin.OpenModel.Geometry3D.ArcSegment3D)
                {
                    segment3D = creator.CreateArcSegment3D(openObject.Guid);
                }
            }

            return segment3D;
        }

        #endregion

        #region Model


        /// <summary>
        /// Rebuilds a design member's member list. It merges the members it already has with the
        /// ones referenced by the Open model design member, passes the merged list through
        /// RemoveMembersWithDuplicatedEndNodes, and re-adds the result before registering the
        /// design member with the creator.
        /// </summary>
        private bool ConvertDesignMember(StructuralModelCreator creator, object openObj, object smObj,
            OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            if (smObj is CI.Common.CheckMember.DesignMember async)
            {
                if (openObj is SyneLin.OpenModel.Model.DesignMember newObject)
                {
                    Convert(async, newObject);
                    async.Name = newObject.Name;

                    System.Collections.Generic.IList<CI.StructModel.Structure.IMember1D> smMembers =
                        new List<CI.StructModel.Structure.IMember1D>();

                    // Existing members are copied out first so they survive the Reset below.
                    foreach (var item in async.Members)
                    {
                        // Members that do not implement IMember1D become null entries here.
                        smMembers.Add(item as CI.StructModel.Structure.IMember1D);
                    }

                    foreach (var member1D in newObject.Members)
                    {
                        // The open model element found for the member's id is passed as the
                        // referencing object, and "member1D" is passed as the property name.
                        var newMember =
                            GetReference(this, creator, (OpenElementId) openModel.Get(member1D), nameof(member1D),
                                    member1D, openModel, refMap,
                                    messages) as
                                CI.StructModel.Structure.Member1D;
                        smMembers.Add(newMember);
                    }

                    // The list is cleared because every kept member is added back below.
                    async.Members.Reset();

                    RemoveMembersWithDuplicatedEndNodes(smMembers, true, true, out var distinctMembers);
                    // The list returned through the out parameter replaces the merged list.
                    smMembers = distinctMembers;

                    foreach (var member1D in smMembers)
                    {
                        async.AddMember(member1D, creator.StructuralModel.DataModel);
                    }

                    // Adds the design member to the creator's collection, or updates the entry it
                    // already has there.
                    creator.DesignMembers.AttachOrUpdate(async);
                }
            }
            return true;
        }

        #endregion
    }
}
