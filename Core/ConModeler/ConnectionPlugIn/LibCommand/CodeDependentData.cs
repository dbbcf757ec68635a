using System;
using SyneLin.Connections;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn.LibCommand
{
    /// <summary>
    /// Values of the library commands that depend on the connection's design code.
    /// </summary>
    public static class CodeDependentData
    {
        /// <summary>
        /// The weld material of a weld that names none: for the EN codes the material the connection
        /// templates store as their default weld material (TemplatesTools.DefaultWeldMaterialTag).
        /// No file gives another code's default weld material, so the other codes refuse with the reason.
        /// </summary>
        public static string GetDefaultWeldMaterial(CodeType designCode)
        {
            if (designCode != CodeType.EN && designCode != CodeType.EN2023 && designCode != CodeType.EC8)
            {
                throw new NotSupportedException($"No default weld material is known for the {designCode} code: choose the weld's material.");
            }

            string tag = TemplatesTools.DefaultWeldMaterialTag;
            int start = tag.IndexOf('>') + 1;
            return tag.Substring(start, tag.LastIndexOf('<') - start);
        }
    }
}
