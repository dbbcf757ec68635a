using System;
using ConModeler.Data;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A connection to add from a template project: the project, the id of its connection, and the
    /// user's settings for the copy.
    /// </summary>
    [Serializable]
    public class AddConnectionArg
    {
        public ConDataContract Project { get; set; }

        public int ProjectItemID { get; set; }

        public WizardSettings Setting { get; set; }
    }
}
