using System.Collections.Generic;
using System.Text;
using SyneLin.Common.Parameters;
using SyneLin.Connections.Topology;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A connection's template: its operations (sequence and data), parameters and their links to
  /// the model, the typology and topology of the members it was made on, and its versions. It is
  /// kept as XML (see <see cref="TemplatesTools"/>).
  /// </summary>
  public class ConnectionTemplate
  {
    /// <summary>A template's text holding this marker is matched by typology rather than by topology checksum.</summary>
    public const string _DOLLAR_USE_CONTYPOLOGY_DOLLAR = "$USE_CONTYPOLOGY$";

    public const int DefaultTemplateVersion = 1;

    public int TemplateVersion { get; set; }

    public int ConnectionTemplateVersion { get; set; }

    public int GeneratingIdeaConVersion { get; set; }

    public ManufacturingSequenceData Manufacturings { get; set; } = new ManufacturingSequenceData();

    public ConnectionPropData Properties { get; set; } = new ConnectionPropData();

    public ManufacturingSequenceData ManufacturingSequence { get => Manufacturings; set => Manufacturings = value; }

    public ConnectionPropData CommandsData { get => Properties; set => Properties = value; }

    public Dictionary<int, ParameterData> Parameters { get; set; }

    public Dictionary<int, ParameterModelLink> ParamModelLinks { get; set; }

    public Dictionary<int, ParameterModelLink> ParametersModelLinks => ParamModelLinks;

    /// <summary>The materials, cross-sections and members of the connection the template was made from.</summary>
    public SourceConnectionInfo SourceConnectionInfo { get; set; }

    /// <summary>The text of the typology of the members the template was made on.</summary>
    public string Typology { get; set; }

    public string ConTypology { get => Typology; set => Typology = value; }

    public ConnectionTopology Topology { get; set; }

    /// <summary>The checksum of the topology the template was made on.</summary>
    public ulong Checksum
    {
      get => Topology?.GetPartialTypologyChecksum() ?? 0;
      set { }
    }

    public StringBuilder ToXml() => TemplatesTools.TemplateToStringBuilder(this);

    public static ConnectionTemplate FromXml(string xml) => TemplatesTools.XmlToTemplate(xml);

    public static ConnectionTemplate LoadFromString(string xml) => TemplatesTools.XmlToTemplate(xml);

    /// <summary>The template's operations (sequence and data) as a connection's data.</summary>
    public static implicit operator ConnectionData(ConnectionTemplate template) => template == null ? null : new ConnectionData { ManufacturingSequence = template.Manufacturings, ConnectionProperties = template.Properties };
  }
}
