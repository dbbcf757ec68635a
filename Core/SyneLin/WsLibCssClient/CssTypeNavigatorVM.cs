using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Commands;
using PrideZa.CssData.Conversion;
using PrideZa.CssData.Shapes;
using SyneLin.WsLibCssService;

namespace SyneLin.WsLibCssClient
{
  /// <summary>
  /// The cross-section type navigator's model (no file of the first commit holds this class): the
  /// kinds of cross-section the filter lets through, by their names; choosing one hands its id and
  /// name to the result.
  /// </summary>
  public class CssTypeNavigatorVM
  {
    private readonly Action<Guid, CssMprlData> onResult;

    public CssTypeNavigatorVM(MaterialType materialFilter, bool onlySimpleCss, bool compositeCss, bool drDesignCss, CodeType designCode, Action<Guid, CssMprlData> onResult)
    {
      this.onResult = onResult;
      DesignCode = designCode;
      Items = ShapeIdsLookup.Type2Guid
        .Where(x => x.Key != typeof(ShapeNull))
        .Where(x => Offered(x.Key, materialFilter, onlySimpleCss, compositeCss, drDesignCss))
        .Select(x => new Item(x.Value, (string)x.Key.GetField("TypeName").GetValue(null)))
        .OrderBy(x => x.Title)
        .ToList();
      SelectCommand = new DelegateCommand(Select, () => Selected != null);
    }

    public CodeType DesignCode { get; }

    public IList<Item> Items { get; }

    public Item Selected { get; set; }

    public DelegateCommand SelectCommand { get; }

    private void Select()
    {
      onResult?.Invoke(Selected.Id, new CssMprlData { Type = Selected.Title });
    }

    /// <summary>
    /// A kind is offered when its main material slot takes the filter's material; a general
    /// section only with drDesignCss; a composite (concrete on steel) only with compositeCss; a
    /// section of parts (pairs, boxes, general) not with onlySimpleCss.
    /// </summary>
    private static bool Offered(Type type, MaterialType material, bool onlySimpleCss, bool compositeCss, bool drDesignCss)
    {
      if (type == typeof(ShapeSteelGcss) || type == typeof(ShapeGeneralCrossSectionComponent))
      {
        return drDesignCss && !onlySimpleCss;
      }

      if (type.Name.StartsWith("ShapeConcreteComposite"))
      {
        return compositeCss && !onlySimpleCss;
      }

      if (onlySimpleCss && ShapeId.GetSubShapeId(type) != null)
      {
        return false;
      }

      return material == MaterialType.GENERAL || ShapeId.GetMaterialSlots(type)[0].ToMaterialType() == material;
    }

    public sealed record Item(Guid Id, string Title);
  }
}
