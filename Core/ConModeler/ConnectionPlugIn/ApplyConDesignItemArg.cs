using System;
using ConModeler.ConnectionPlugIn.DataContract;
using PrideZa.ConDesignProposer.Common;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A design item to apply to a connection: its template (Base64 text of the template's XML),
    /// the typologies of the template and of the connection, and the settings it is applied with.
    /// </summary>
    [Serializable]
    public class ApplyConDesignItemArg
    {
        public string Template { get; set; }

        public ConTypology TemplateTypology { get; set; }

        public ConTypology ConnectionTypology { get; set; }

        public TemplateSetting Setting { get; set; }
    }
}
