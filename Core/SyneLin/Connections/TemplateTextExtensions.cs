using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
  /// <summary>
  /// Rewrites of a template's XML text: its operation and member ids renumbered, tags replaced,
  /// and the user's settings put in.
  /// </summary>
  public static class TemplateTextExtensions
  {
    private const string AdditionalSettingsTag = "AdditionalSettings";
    private const string EndpointSettingsTag = "EndpointSettings";
    private const string AttachedElementsTag = "AttachedElements";

    /// <summary>The members' references renumbered by the map, the other ids shifted past the highest id in use.</summary>
    public static StringBuilder ChangeOperationIdsInConnectionTemplate(this string template, Dictionary<int, int> map, int maxOperationId, bool isTemplateApplying = true)
    {
      return TemplatesTools.ReplaceOperationsId(template, map, maxOperationId, isTemplateApplying);
    }

    /// <summary>Each operation's id moved past the highest id in use.</summary>
    public static StringBuilder UpdateOperationIdWithActualId(this string template, int maxOperationId)
    {
      return new StringBuilder(Regex.Replace(template, "<OperationId>(\\d+)</OperationId>", m => "<OperationId>" + (int.Parse(m.Groups[1].Value) + maxOperationId) + "</OperationId>"));
    }

    public static StringBuilder ReplaceTagContent(this string template, string beginTag, string endTag, string newTag) => TemplatesTools.ReplaceXmlTags(template, beginTag, endTag, newTag);

    /// <summary>The members' references renumbered by the map (members not in it keep theirs).</summary>
    public static StringBuilder ReplaceToDefaultElement(this string template, Dictionary<int, int> map, int actualOperationId, bool isTemplateApplying) => TemplatesTools.ReplaceOperationsId(template, map, actualOperationId, isTemplateApplying);

    /// <summary>Each occurrence of the original tag given the default text (left as it is with no default).</summary>
    public static StringBuilder ReplaceGUID(this string template, string originalTag, string name, bool keepName, string defaultText)
    {
      return new StringBuilder(string.IsNullOrEmpty(defaultText) ? template : template.Replace(originalTag, defaultText));
    }

    public static StringBuilder InsertAdditionalSettings(this StringBuilder template, string settings) => Insert(template, AdditionalSettingsTag, settings);

    public static StringBuilder InsertEndpointSettings(this StringBuilder template, string settings) => Insert(template, EndpointSettingsTag, settings);

    public static StringBuilder AddEndpointSettings(this StringBuilder template, string settings) => Insert(template, EndpointSettingsTag, settings);

    public static StringBuilder RemoveEndpointSettings(this StringBuilder template)
    {
      return new StringBuilder(Regex.Replace(template.ToString(), "<" + EndpointSettingsTag + ">.*?</" + EndpointSettingsTag + ">", string.Empty, RegexOptions.Singleline));
    }

    /// <summary>Lists the members the template is applied to (the map's targets), when they are members of the model.</summary>
    public static StringBuilder AddAttachedElements(this StringBuilder template, Dictionary<int, int> map, IConnectionModel model)
    {
      var attached = map.Values.Where(id => model.Beams.ContainsKey(id)).ToList();
      return attached.Count == 0 ? template : Insert(template, AttachedElementsTag, string.Join(",", attached));
    }

    public static int GetMaxOperationId(this IEnumerable<ManufacturingOperationData> operations) => operations.Select(o => o.OperationId).DefaultIfEmpty(0).Max();

    /// <summary>The text put in its own element before the template's root element closes (an element there before is replaced).</summary>
    private static StringBuilder Insert(StringBuilder template, string tag, string text)
    {
      string xml = Regex.Replace(template.ToString(), "<" + tag + ">.*?</" + tag + ">", string.Empty, RegexOptions.Singleline);
      if (string.IsNullOrEmpty(text))
      {
        return new StringBuilder(xml);
      }
      int close = xml.LastIndexOf("</", System.StringComparison.Ordinal);
      string element = "<" + tag + ">" + System.Security.SecurityElement.Escape(text) + "</" + tag + ">";
      return new StringBuilder(close < 0 ? xml + element : xml.Insert(close, element));
    }
  }
}
