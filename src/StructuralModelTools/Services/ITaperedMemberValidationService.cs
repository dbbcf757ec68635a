/*
 * Contract for checking one design member or a sequence of them, with each call returning an
 * enumerable of non-conformity issues.
 */
using CI.Common.CheckMember;
using GALVENO.Services.NonConformity;
using System.Collections.Generic;

namespace StructuralModelTools.Services
{
    public interface ITaperedMemberValidationService
    {
        IEnumerable<INonConformityIssue> ValidateDesignMember(IDesignMember designMember);

        IEnumerable<INonConformityIssue> ValidateDesignMembers(
            IEnumerable<IDesignMember> designMember);
    }
}
