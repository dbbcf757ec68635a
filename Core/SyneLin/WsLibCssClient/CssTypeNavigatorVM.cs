using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Commands;
using SyneLin.MprlClient.ViewModel;
using SyneLin.WsLibCssService;

namespace SyneLin.WsLibCssClient
{
  /// <summary>
  /// The cross-section type navigator's model: the
  /// buttons of the cross-section picker's catalogue (<see cref="CssDialogData"/>) on the tabs the
  /// filter lets through, by their captions; choosing one hands its id and caption to the result.
  /// </summary>
  public class CssTypeNavigatorVM
  {
    private readonly Action<Guid, CssMprlData> onResult;

    public CssTypeNavigatorVM(MaterialType materialFilter, bool onlySimpleCss, bool compositeCss, bool drDesignCss, CodeType designCode, Action<Guid, CssMprlData> onResult)
    {
      this.onResult = onResult;
      DesignCode = designCode;
      var tabs = Tabs(materialFilter, onlySimpleCss, compositeCss, drDesignCss);
      Items = CssDialogData.Buttons.Where(b => tabs.Contains(b.Tab)).Select(b => new Item(b.Id, b.Caption)).ToList();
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
    /// The tabs of the material (steel: rolled, welded and composed, cold-formed; concrete: basic
    /// and advanced; timber; any material: all of these); the composite tab with compositeCss and
    /// the general sections' tab with drDesignCss; onlySimpleCss leaves out the welded and composed,
    /// composite and general ones.
    /// </summary>
    private static HashSet<CssDialogTabs> Tabs(MaterialType material, bool onlySimpleCss, bool compositeCss, bool drDesignCss)
    {
      var steel = new[] { CssDialogTabs.SteelRolled, CssDialogTabs.SteelWeldedComposed, CssDialogTabs.ColdFormed };
      var concrete = new[] { CssDialogTabs.ConcreteBasic, CssDialogTabs.ConcreteAdvanced };
      var tabs = new HashSet<CssDialogTabs>(material switch
      {
        MaterialType.SteelMetal => steel,
        MaterialType.FinalConcrete => concrete,
        MaterialType.Wood => new[] { CssDialogTabs.Timber },
        _ => steel.Concat(concrete).Append(CssDialogTabs.Timber),
      });
      if (compositeCss)
      {
        tabs.Add(CssDialogTabs.Composite);
      }

      if (drDesignCss)
      {
        tabs.Add(CssDialogTabs.DRD);
      }

      if (onlySimpleCss)
      {
        tabs.ExceptWith(new[] { CssDialogTabs.SteelWeldedComposed, CssDialogTabs.Composite, CssDialogTabs.DRD });
      }

      return tabs;
    }

    public sealed record Item(Guid Id, string Title);
  }
}
