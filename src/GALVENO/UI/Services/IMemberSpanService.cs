/*
 * Edits a design member inside a storage container by adding or deleting spans or by setting its
 * tapered flag. Each call reports its outcome as a bool.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.StructModel.Structure;

namespace GALVENO.UI.Services
{
    public interface IMemberSpanService
    {
        bool AddSpan(IContainerStorage storage, IDesignMember designMember, ISpan span);
        bool DeleteSpan(IContainerStorage storage, IDesignMember designMember, ISpan span);
        bool SetIsTaperedMember(IContainerStorage storage, IDesignMember designMember, bool tapered);
    }
}
