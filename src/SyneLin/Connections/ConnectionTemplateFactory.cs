/*
 * Builds connection templates from connection data and a connection model. Each template gets the
 * data's manufacturing operations and properties plus parameters, and a typology and topology from
 * the two injected factories. It is then serialized to XML and rewritten as text by string
 * helpers. The two template methods share one pattern: fill the template, serialize it, rewrite
 * the text, then map member ids to sorted positions. CreateTemplate parses the rewritten XML back
 * into a template, while CreateTemplateAsString returns the text itself.
 */
using System.Text;

using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel;
using SyneLin.Common.Parameters;
using SyneLin.Connections.Data;
using ConnectionData = SyneLin.Connections.Data.ConnectionData;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;
using Unity;
using PrideZa.Diagnostics;
using SyneLin.Common;
using System.Collections.Generic;

namespace SyneLin.Connections

{
    public class ConnectionTemplateFactory : IConnectionTemplateFactory
    {

        /// <summary>
        /// Both factories are stored once here and used by every template method; on each path
        /// CreateTypology is called before the typology factory's OriginalID is read.
        /// </summary>
        public ConnectionTemplateFactory(IConTypologyFactory typologyFactory, IConnectionTopologyFactory topologyFactory)
        {
            TypologyFactory = typologyFactory;
            TopologyFactory = topologyFactory;
        }

        private IConTypologyFactory TypologyFactory { get; set; }
        private IConnectionTopologyFactory TopologyFactory { get; set; }

        /// <summary>
        /// Builds a reduced ConnectionData holding only the settings, the operations whose command
        /// is not OK and those commands, then templates it without the name replacements.
        /// </summary>
        public ConnectionTemplate CreateTemplateOnlyUserOperations(
            ConnectionData connectionData,
            IConnectionModel model,
            Dictionary<int, ParameterData> parameters = null,
            Dictionary<int, ParameterModelLink> paramModelLinks = null,
            bool sortMembers = true)
        {
            var conData = new ConnectionData();
            conData.Settings = connectionData.Settings;
            for (int i = 0; i < connectionData.Manufacturings.Operations.Count; i++)
            {
                var op = connectionData.Manufacturings.Operations[i];
                // The command is found from the operation's ParameterId and then fetched again by
                // its own Id; the second result is what is tested and stored.
                ConnectionCmdData cmd = connectionData.Properties.Commands.GetCommand(op.ParameterId);
                ConnectionCmdData cmdData = connectionData.Properties.Commands.GetCommand(cmd.Id);
                // Operations whose command reports IsOK are dropped, so an input where every
                // command is OK yields a template with no operations.
                if (!cmdData.IsOK)
                {
                    conData.Properties.Commands.Add(cmdData.Id, cmdData);
                    conData.Manufacturings.Operations.Add(connectionData.Manufacturings.Operations[i]);
                }
            }
            // Passing true for replaceOperationsOnly leaves plate material, anchor, fastener and
            // shear iron names in the XML untouched.
            return CreateTemplate(conData, model, parameters, paramModelLinks, sortMembers, true);
        }


        /// <summary>
        /// Fills a template from the data and model, serializes it, optionally resets named tags to
        /// defaults, applies the member id map and parses the result back into a new
        /// ConnectionTemplate.
        /// </summary>
        public ConnectionTemplate CreateTemplate(
            ConnectionData connectionData,
            IConnectionModel model,
            Dictionary<int, ParameterData> parameters = null,
            Dictionary<int, ParameterModelLink> paramModelLinks = null,
            bool sortMembers = true,
            bool replaceOperationsOnly = false)
        {
            var template = new ConnectionTemplate();
            template.TemplateVersion = ConnectionTemplate.DefaultTemplateVersion;
            template.Manufacturings = connectionData.Manufacturings;
            template.Properties = connectionData.Properties;
            template.Parameters = parameters;
            template.ParamModelLinks = paramModelLinks;


            PrideZa.ConDesignProposer.Common.ConTypology conTypology = TypologyFactory.CreateTypology(model, null);
            // OriginalID is read only after CreateTypology has run for this model, so these two
            // calls must stay in this order.
            template.Typology = TypologyFactory.OriginalID;

            IConnectionTopology topology = TopologyFactory.CreateTopology(model.GetTopologyModel());
            template.Topology = topology.ToConTopology();

            // From here on all changes are made to this XML text, so anything set on the template
            // object afterwards would not reach the result.
            string xml = template.ToXml().ToString();
            var setId = new Dictionary<int, int>();


            // sort members
            if (sortMembers && conTypology != null && conTypology.ColumnData != null)
            {
                // The column member is mapped to 1 and each connected member to its NodeId plus
                // one, e.g. a member on node 2 maps to 3; a later entry with the same MemberId
                // overwrites an earlier one.
                setId[conTypology.ColumnData.CrsMemberId] = 1;
                foreach (var par in conTypology.ConnectedMembers)
                {
                    setId[par.MemberId] = par.NodeId + 1;
                }
            }

            // replace material names etc.
            StringBuilder newXml = new StringBuilder(xml);
            // Each call swaps the content between a begin and end tag for a default value, one tag
            // kind at a time.
            if (!replaceOperationsOnly)
            {
                newXml = newXml.ToString().ReplaceTagContent(TemplatesTools.PltMaterialNameBeginTag,
                    TemplatesTools.PltMaterialNameEndTag, TemplatesTools.DefaultPltMaterialTag);
                newXml = newXml.ToString().ReplaceTagContent(TemplatesTools.ConPltMaterialNameBeginTag,
                    TemplatesTools.ConPltMaterialNameEndTag, TemplatesTools.DefaultConPltMaterialTag);
                newXml = newXml.ToString().ReplaceTagContent(TemplatesTools.AnchorNameBeginTag,
                    TemplatesTools.AnchorNameEndTag, TemplatesTools.DefaultAnchorNameTag);
                newXml = newXml.ToString().ReplaceTagContent(TemplatesTools.FastenerNameBeginTag,
                    TemplatesTools.FastenerNameEndTag, TemplatesTools.DefaultFastenerNameTag);
                // Unlike the four calls above, the shear iron replacement is built by wrapping the
                // default cross-section between its begin and end tags.
                newXml = newXml.ToString().ReplaceTagContent(TemplatesTools.ShearIronCssBeginTag,
                    TemplatesTools.ShearIronCssEndTag, TemplatesTools.ShearIronCssBeginTag + TemplatesTools.DefaultShearIronCss + TemplatesTools.ShearIronCssEndTag);
            }

            // This runs even when sorting is off or there is no column, in which case setId is
            // empty.
            newXml = newXml.ToString().ReplaceToDefaultElement(setId, 0, false);

            // The returned template is a fresh object parsed from the rewritten text, not the one
            // filled above.
            return ConnectionTemplate.FromXml(newXml.ToString());
        }

        /// <summary>
        /// Like CreateTemplate, but it also stamps the template version and generating version and
        /// rewrites material, section, bolt, anchor and concrete references through ReplaceGUID
        /// before returning the XML text itself.
        /// </summary>
        public string CreateTemplateAsString(ConnectionData connectionData, IConnectionModel conModelOnlyBeams,IConnectionModel fullConModel,
            int templateVersion, Dictionary<int, ParameterData> parameters = null, Dictionary<int, ParameterModelLink> paramModelLinks = null, bool sortMembers = true)
        {

            var template = new ConnectionTemplate();
            template.TemplateVersion = ConnectionTemplate.DefaultTemplateVersion;
            template.Manufacturings = connectionData.Manufacturings;
            template.Properties = connectionData.Properties;
            template.Parameters = parameters;
            template.ParamModelLinks = paramModelLinks;
            template.ConnectionTemplateVersion = templateVersion;
            // fullConModel supplies only this value; typology and topology below come from the
            // beams-only model.
            template.GeneratingIdeaConVersion = fullConModel.GeneratingIdeaConVersion;

            PrideZa.ConDesignProposer.Common.ConTypology conTypology = TypologyFactory.CreateTypology(conModelOnlyBeams, null);
            template.Typology = TypologyFactory.OriginalID;

            IConnectionTopology topology = TopologyFactory.CreateTopology(conModelOnlyBeams.GetTopologyModel());
            template.Topology = topology.ToConTopology();

            StringBuilder xml = template.ToXml();
            xml.ToString();
            //build back -> IDs -> Orig IDs
            xml = xml.ToString().ReplaceGUID(TemplatesTools.OrigPlateMatId, TemplatesTools.PlateMaterialName, true,"");
            xml = xml.ToString().ReplaceGUID(TemplatesTools.OrigPlateMatId, TemplatesTools.ConPltMaterialName, true, "");
            xml = xml.ToString().ReplaceGUID(TemplatesTools.OrigElectrodeId, TemplatesTools.WeldMaterialName, false, "");

            xml = xml.ToString().ReplaceGUID(TemplatesTools.OrigCssId, TemplatesTools.ProfileName, false, "");
            xml = xml.ToString().ReplaceGUID(TemplatesTools.OrigCssId, TemplatesTools.CrossSectionType, false, "");
            xml = xml.ToString().ReplaceGUID(TemplatesTools.OrigCssId, TemplatesTools.ShearIronCssName, false, "");
            // Fastener and anchor are the only calls given default names as the last argument; the
            // others pass an empty string.
            xml = xml.ToString().ReplaceGUID(TemplatesTools.OrigBoltAssemblyId, TemplatesTools.FastenerName, false, TemplatesTools.DefaultFastenerName);
            xml = xml.ToString().ReplaceGUID(TemplatesTools.OrigAnchorId, TemplatesTools.AnchorName, false, TemplatesTools.DefaultAnchorName);
            xml = xml.ToString().ReplaceGUID(TemplatesTools.OrigConcreteMatId, TemplatesTools.MatConcreteName, false, "");


            var setId = new Dictionary<int, int>();


            // sort members
            if (sortMembers && conTypology != null)
            {
                if (conTypology.ColumnData != null)
                { 
                    setId[conTypology.ColumnData.CrsMemberId] = 1;
                    foreach (var par in conTypology.ConnectedMembers)
                    {
                        setId[par.MemberId] = par.NodeId + 1;
                    }
                }
            }

            xml = xml.ToString().ReplaceToDefaultElement(setId, 0, false);

            // The rewritten XML is returned as text without being parsed back into a template.
            return xml.ToString();
        }
    }
}
