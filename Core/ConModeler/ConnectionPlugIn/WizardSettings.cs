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

        /// <summary>
        /// The settings a code starts with: the templates' default steel (the American steels'
        /// default for AISC) and concrete, welds of the plates' steel (the E70 electrode for AISC),
        /// and the code's default bolt assembly.
        /// </summary>
        public static WizardSettings Default(CodeType code)
        {
            string steel = code == CodeType.AISC ? "A36" : "S 355";
            return new WizardSettings
            {
                DesignCode = code,
                DefaultSteel = LibraryMaterial(code, MaterialType.Steel, steel),
                DefaultConcrete = LibraryMaterial(code, MaterialType.eCONCRETE, "C 30/37"),
                DefaultWeldingMaterial = LibraryMaterial(code, MaterialType.eWELD, code == CodeType.AISC ? "E70XX" : steel),
            };
        }

        private static MaterialData LibraryMaterial(CodeType code, MaterialType kind, string name)
        {
            MaterialMprlData mprl = MaterialMprlData.DefaultMaterial(code, kind);
            mprl.Name = name;
            return new MaterialData { IdMprl = mprl };
        }
    }
}
