using System;
using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
    public interface IConDesignSetAuthorization
    {
        /// ID
        Guid Id { get; set; }

        /// ID of the user
        string UserId { get; set; }

        /// ID of the design
        Guid DesignSetId { get; set; }

        /// The User permissions for the ConnectionDesign
        List<Permission> Permissions { get; set; }
    }
}
