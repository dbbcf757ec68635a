using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn.DataContract
{
    /// <summary>
    /// A connection model entity's properties as the editor gives them for a selected item: its kind, ids,
    /// name and description, and for a weld the parts it joins.
    /// </summary>
    public class CMEntityInfo
    {
        public EntityType EntityType { get; set; }

        public ConnectionPartType PartType { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Id { get; set; }

        public int UniqueID { get; set; }

        /// <summary>The operation that made the entity (-1 for supports, loads and fatigue items).</summary>
        public int OperationID { get; set; }

        public int OperationSubID { get; set; }

        /// <summary>The operation of the member that owns a plate.</summary>
        public int ParentEntityID { get; set; }

        /// <summary>The plate's index among its member's plates.</summary>
        public int PlateIndex { get; set; }

        /// <summary>The parts a weld joins.</summary>
        public List<CMEntityInfo> AssociatedEntities { get; set; }
    }
}
