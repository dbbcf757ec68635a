using System;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The user's choices for a connection added from a template: its name and description, the
    /// design code, and the default steel, concrete, weld material and bolt assembly that replace
    /// the template's.
    /// </summary>
    [Serializable]
    public class WizardSettings
    {
        public string ConnectionName { get; set; }

        public string Description { get; set; }

        public CodeType DesignCode { get; set; }

        public MaterialData DefaultSteel { get; set; }

        public MaterialData DefaultConcrete { get; set; }

        public MaterialData DefaultWeldingMaterial { get; set; }

        /// <summary>The default bolt assembly; null takes the design code's default assembly.</summary>
        public FastenerMprlData DefaultBoltAssembly { get; set; }
    }
}
