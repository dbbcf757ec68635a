using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;

namespace SyneLin.MprlClient.Editor.Commands
{
  /// <summary>
  /// Writes an edited element into its store: it takes the place of the element with its id in the
  /// store's index of its kind, and its header takes its name. Stores kept in a file (XML) take it;
  /// others are read only.
  /// </summary>
  public class UpdateMprlElementCmd
  {
    public void Execute(UpdateMprlElementCmdArg arg)
    {
      if (arg?.MprlElement == null || arg.Storage is not XamlStorage xamlStorage || xamlStorage.StorageData == null)
      {
        return;
      }
      IMprlElement element = arg.MprlElement;
      IMprlElementHeader header = xamlStorage.StorageData.GetTable(element.DatabaseTableUniqueId)?.FirstOrDefault(h => h.UniqueElementId == element.UniqueElementId);
      if (header == null)
      {
        return;
      }
      MprlElementTable index = xamlStorage.StorageData.GetIndex(header.ElementTableType);
      if (index.Contains(element.UniqueElementId))
      {
        index.Remove(element.UniqueElementId);
      }
      index.Add(element);
      header.Name = element.Name;
    }
  }
}
