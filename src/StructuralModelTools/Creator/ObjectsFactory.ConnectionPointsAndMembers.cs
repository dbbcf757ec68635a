/*
 * Converts open-model connection points and 1D members into their structural-model counterparts.
 * Both converters hand nested objects (nodes, hinges, cross sections, elements, tapered data) to
 * ConvertObject, passing along the same creator, refMap and messages. ConvertConnectionPoint
 * resolves the point, then rebuilds the member links and drops design-member links absent from the
 * input. ConvertMember1D copies member properties, attaches elements with a shared cross section,
 * and then builds geometry. Both return true on every path, so problems surface only through
 * messages or logger warnings.
 */
namespace StructuralModelTools.Creator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CI.Geometry3D;
    using CI.StructElements;
    using PrideZa.Diagnostics;
    using static ExtenderBase;

    /// <summary>
    /// Factory class for creating structural objects.
    /// </summary>
    public partial class ObjectsFactory
    {
        private static readonly IIdeaLogger ideaLogger;

        /// <summary>
        /// Fills an existing structural connection point from its open-model counterpart. A type
        /// mismatch on either object is not treated as failure: the method returns true and leaves
        /// everything untouched.
        /// </summary>
        private bool ConvertConnectionPoint(StructuralModelCreator creator, object openObj, object smObj,
           SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            if (!(smObj is CI.StructModel.Structure.ConnectionPoint cp))
                return true;

            if (!(openObj is SyneLin.OpenModel.Connection.ConnectionPoint ocp))
                return true;

            // Members is cleared and refilled on each call, but ConnectedMembers is not, which is
            // why existing connected-member entries are looked up before new ones are created
            // below.
            cp.Members.Clear();

            if (ocp.Node == null)
            {
                // Without a node object, the id is resolved against points already in the model;
                // if it is not found, an error is recorded and cp.Point keeps whatever value it
                // had before.
                if (creator.Project.StructModel.GetContainer<CI.Geometry3D.IPoint3D>().Items.TryGetItem(ocp.NodeId, out CI.Geometry3D.IPoint3D point3D1))
                {
                    cp.Point = point3D1;
                }
                else
                {
                    messages.AddError(SyneLin.OpenModel.Message.MessageNumber.ModelRulesChecker_Connections_ConnectionPointWithNoNodeAssigned.GetErrorMessage(ocp, EN.IDGen(48040), string.Empty));
                }
            }
            else
                cp.Point = ConvertObject(creator, openObj, EN.IDGen(13526), ocp.Node, openModel, refMap, messages) as CI.Geometry3D.IPoint3D;

            // Collects the design-member entries seen in this pass, keyed by design member id. If
            // two entries share a key, the first one is kept. The collection drives the pruning
            // after the loop.
            var members = new Dictionary<int, CI.StructModel.Structure.SteelStructure.ConnectedMember>();
            foreach (var item in ocp.ConnectedMembers)
            {
                object checkMemberObj = ConvertObject(creator, item, EN.IDGen(47495), item.Node, openModel, refMap, messages);

                CI.StructModel.Structure.Member1D mb = null;
                CI.Common.CheckMember.IDesignMember dm = null;

                if (checkMemberObj is CI.StructModel.Structure.Member1D)
                {
                    mb = checkMemberObj as CI.StructModel.Structure.Member1D;
                    cp.Members.Add(mb);
                    dm = creator.Project.StructModel.GetDesignMember(mb);
                    // A Member1D that belongs to a design member still goes into Members. Its
                    // connected-member entry, however, is attached to the design member: nulling
                    // mb skips the plain-member branch and lets the dm branch handle it.
                    if (dm != null)
                    {
                        mb = null;
                    }
                }
                else if (checkMemberObj is CI.Common.CheckMember.IDesignMember)
                {
                    dm = checkMemberObj as CI.Common.CheckMember.IDesignMember;
                }

                if (mb != null)
                {
                    bool created = false;
                    // Reuses the entry already pointing at this member. IsContinuous and
                    // MemberReference are copied only when a new entry is created, so reconverting
                    // does not overwrite them.
                    CI.StructModel.Structure.SteelStructure.ConnectedMember connectedMember = cp.ConnectedMembers.FirstOrDefault(x => (x as
                      CI.StructModel.Structure.SteelStructure.ConnectedMember).Member == mb) as CI.StructModel.Structure.SteelStructure.ConnectedMember;
                    if (connectedMember == null)
                    {
                        connectedMember = new CI.StructModel.Structure.SteelStructure.ConnectedMember(cp);
                        created = true;
                        connectedMember.IsContinuous = item.IsContinuous;
                        connectedMember.MemberReference = item.MemberReference;
                    }

                    connectedMember.Member = mb;

                    if (created)
                    {
                        cp.ConnectedMembers.Add(connectedMember);
                        if (connectedMember.Member is CI.StructModel.Structure.IMember1D)
                        {
                            // countedMember starts at 1 and drops to 0 when the point is the start
                            // of the first element or the end of the last one, matched by id or
                            // within a distance of 1e-6. Example: for a member from (0,0,0) to
                            // (4,0,0) and a point at (2,0,0), it stays 1, meaning the member
                            // passes through the point. Elements must be non-empty here, because
                            // index 0 and count-1 are both read.
                            int countedMember = 1;
                            if (((connectedMember.Member as CI.StructModel.Structure.IMember1D).Elements[0].Segment.StartPoint as CI.DataModel.IModelItem).Id == (cp.Point as CI.DataModel.IModelItem).Id)
                            {
                                countedMember = 0;
                            }
                            else if (GeomOperation.IsEqual(cp.Point, (connectedMember.Member as CI.StructModel.Structure.IMember1D).Elements[0].Segment.StartPoint, 0.000001))
                            {
                                countedMember = 0;
                            }
                            int count = (connectedMember.Member as CI.StructModel.Structure.IMember1D).Elements.Count();
                            if (((connectedMember.Member as CI.StructModel.Structure.IMember1D).Elements[count - 1].Segment.EndPoint as CI.DataModel.IModelItem).Id == (cp.Point as CI.DataModel.IModelItem).Id)
                            {
                                countedMember = 0;
                            }
                            else if (GeomOperation.IsEqual(cp.Point, (connectedMember.Member as CI.StructModel.Structure.IMember1D).Elements[count - 1].Segment.EndPoint, 0.000001))
                            {
                                countedMember = 0;
                            }
                            if (countedMember == 1)
                            {
                                // For an interior point, when there are no calculation options or
                                // FigureJointStyle is 0, the member is forced continuous,
                                // overriding the IsContinuous value copied from the input.
                                if (openModel.CalculationOptions == null || openModel.CalculationOptions.FigureJointStyle == 0)
                                {
                                    connectedMember.IsContinuous = true;
                                    cp.AdjustMemberEndLCSOrigin();
                                }
                            }
                        }
                    }
                }

                if (dm != null)
                {
                    bool created = false;
                    CI.StructModel.Structure.SteelStructure.ConnectedMember connectedMember = cp.ConnectedMembers.FirstOrDefault(x => (x as
                      CI.StructModel.Structure.SteelStructure.ConnectedMember).Member == dm) as CI.StructModel.Structure.SteelStructure.ConnectedMember;
                    if (connectedMember == null)
                    {
                        connectedMember = new CI.StructModel.Structure.SteelStructure.ConnectedMember(cp);
                        created = true;
                        connectedMember.IsContinuous = item.IsContinuous;
                        connectedMember.MemberReference = item.MemberReference;
                    }

                    // Key is refreshed from the design member id on every pass, so reused entries
                    // match the dictionary used for pruning.
                    connectedMember.Key = dm.Id;
                    connectedMember.Member = dm;

                    if (created)
                    {
                        cp.ConnectedMembers.Add(connectedMember);
                    }

                    if (!members.ContainsKey(connectedMember.Key))
                    {
                        members.Add(connectedMember.Key, connectedMember);
                    }
                }
            }

            // Pruning runs only if at least one design member arrived in this pass; otherwise
            // existing design-member entries are all kept. Entries whose member is not a design
            // member are never removed here. Removals are gathered first because ConnectedMembers
            // cannot be modified while it is being enumerated.
            if (members.Any())
            {
                var membersToDelete = new List<CI.StructModel.Structure.IConnectedMember>();
                foreach (var m in cp.ConnectedMembers)
                {
                    if (m.Member is CI.Common.CheckMember.IDesignMember)
                    {
                        if (!members.ContainsKey((m as CI.StructModel.Structure.SteelStructure.ConnectedMember).Key))
                            membersToDelete.Add(m);
                    }
                }
                foreach (var item in membersToDelete)
                {
                    var removed = cp.ConnectedMembers.Remove(item);
                    cp.AdjustMemberEndLCSOrigin();
                }
            }

            // Id and label are copied last. The final AdjustMemberEndLCSOrigin call runs after all
            // membership changes, including the case where nothing was removed.
            cp.Id = ocp.Id;
            cp.Label = ocp.Name;
            cp.AdjustMemberEndLCSOrigin();

            return true;
        }

        /// <summary>
        /// Converts a member in the open model to a structural member.
        /// </summary>
        /// <param name="creator">The structural model creator.</param>
        /// <param name="openObj">The open model object.</param>
        /// <param name="smObj">The structural model object.</param>
        /// <param name="openModel">The open model.</param>
        /// <param name="refMap">The reference element map.</param>
        /// <param name="messages">The open messages for logging.</param>
        /// <returns>Always true.</returns>
        private bool ConvertMember1D(StructuralModelCreator creator, object openObj, object smObj,
            SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
        {
            if (!(smObj is CI.StructModel.Structure.Member1D strMember))
                return true;

            if (!(openObj is SyneLin.OpenModel.Model.Member1D mb))
                return true;

            strMember.Id = mb.Id;
            strMember.Label = mb.Name;

            strMember.Member1DType = mb.Member1DType;

            //Member hinges.
            strMember.StartRelease = ConvertObject(creator, mb, EN.IDGen(48053), mb.Hinge1, openModel, refMap, messages) as CI.StructModel.Structure.IHingeElement1D;
            // Each hinge is converted separately; a result that is not an IHingeElement1D leaves
            // the release null.
            strMember.EndRelease = ConvertObject(creator, mb, EN.IDGen(48074), mb.Hinge2, openModel, refMap, messages) as CI.StructModel.Structure.IHingeElement1D;
            strMember.Alignment = mb.MemberAlignment;
            strMember.VirtualMember = mb.VirtualMember;
            strMember.LineElement = mb.LineElement;

            // The tapered reference is stored whenever it converts, but IsTaperedMember is set
            // only when there is at least one span. With zero or null spans, the flag is left
            // unchanged and a warning is logged.
            if (ConvertObject(creator, mb, EN.IDGen(48091), mb.MemberTaperedReference, openModel, refMap, messages) is CI.StructModel.Structure.IMemberTapered smt)
            {
                strMember.MemberTapered = smt;
                if (smt.Spans?.Count > 0)
                {
                    strMember.IsTaperedMember = true;
                }
                else
                {
                    ideaLogger.Warning(string.Format("MemberTapered {0} without Spans", mb.Id));
                }
            }

            var memberElements = strMember.Elements;
            Converter.RenumberElement1DList(memberElements);

            // When the open member has a cross section, it overrides whatever each converted
            // element carried. When it has none, elements keep the result of their own conversion.
            CI.StructModel.Libraries.CrossSection.ICrossSection crossSection = null; // Common cross section for all elements
            if (mb.CrossSection != null)
                crossSection = ConvertObject(creator, mb, EN.IDGen(15242), mb.CrossSection, openModel, refMap, messages) as CI.StructModel.Libraries.CrossSection.ICrossSection;

            foreach (var item in mb?.Elements)
            {
                // Elements whose conversion does not yield an Element1D are skipped silently, so
                // the element list can end up shorter than the input.
                if (ConvertObject(creator, mb, EN.IDGen(48223), item, openModel, refMap, messages) is CI.StructModel.Structure.Element1D structureElement)
                {
                    strMember.Elements.Add(structureElement);
                    if (crossSection != null)
                    {
                        structureElement.CrossSection = crossSection;
                        structureElement.SetProperty(crossSection);
                    }
                }
            }

            // Geometry is built only after the element list has been filled, and the result
            // replaces any previous geometry.
            var geometry = ConvertMemberGeometry(creator, messages, strMember, mb);
            strMember.Geometry = geometry;

            var lineStructureElements = strMember.Geometry.Segments;

            // A mismatch between geometry segments and elements is only logged; conversion still
            // reports success.
            if (lineStructureElements.Count() != strMember.Elements.Count)
            {
                ideaLogger.Warning(string.Format("Structural Member has different elements count in Member's geometry and in element list"));
            }

            return true;
        }
    }
}
