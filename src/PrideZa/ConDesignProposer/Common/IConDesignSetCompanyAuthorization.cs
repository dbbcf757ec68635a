/*
 * Grants one user a list of permissions tied to a license id instead of a design set id.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
    public interface IConDesignSetCompanyAuthorization
    {
        Guid Id { get; set; }

        string UserId { get; set; }

        string LicenseId { get; set; }

        List<Permission> Permissions { get; set; }
    }
}
