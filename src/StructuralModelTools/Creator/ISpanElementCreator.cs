/*
 * Contract returning span elements for a member; member elements are merged unless the caller
 * passes false.
 */
using System.Collections.Generic;
using CI.StructModel.Structure;

namespace StructuralModelTools.Creator
{
    public interface ISpanElementCreator
    {
        IList<ISpanElement> GetElements(IMember1D member, bool mergeMemberElements = true);
    }
}
