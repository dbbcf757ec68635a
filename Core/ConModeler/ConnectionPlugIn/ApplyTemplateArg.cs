using System;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn.DataContract;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A template to apply to a connection: its file and the settings it is applied with; for a
    /// simple template also the main member and the members attached to it.
    /// </summary>
    [Serializable]
    public class ApplyTemplateArg
    {
        public string TemplateFilePath { get; set; }

        public TemplateSetting Setting { get; set; }

        public int MainMember { get; set; }

        public List<int> AttachedMembers { get; set; }
    }
}
