using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Tables;

namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// A library element as the editor shows it: the element as its store gave it (Element) and as the
  /// library's typed element (MprlElement: a data contract is turned into its element; null when no
  /// converter takes it).
  /// </summary>
  public class ElementVM
  {
    public ElementVM(IMprlElement element, IStorage storage)
    {
      Element = element;
      Storage = storage;
      MprlElement = element is MprlElementData data ? MprlElementDataConverter.ConvertMprlElementData(data) : element;
    }

    public object Element { get; }

    public IMprlElement MprlElement { get; }

    public IStorage Storage { get; }
  }
}
