/*
 * Replaces Telerik's built-in text for a fixed set of grid view filter keys with this
 * application's own resource strings. Every other key is delegated to the base
 * LocalizationManager.
 */
using Telerik.Windows.Controls;

namespace ZalveVan.Helpers {
  internal class TelerikCustomLocalizationManager : LocalizationManager {

    public override string GetStringOverride(string key) {
      string s = null;
      switch (key) {
        case "GridViewFilterSelectAll":
          s = ZalveVan.Properties.Resources.TelerikGridViewFilterSelectAll;
          break;
        case "GridViewFilterShowRowsWithValueThat":
          s = ZalveVan.Properties.Resources.TelerikGridViewFilterShowRowsWithValueThat;
          break;
        case "GridViewFilter":
          s = ZalveVan.Properties.Resources.TelerikGridViewFilter;
          break;
        case "GridViewClearFilter":
          s = ZalveVan.Properties.Resources.TelerikGridViewClearFilter;
          break;
        case "GridViewFilterMatchCase":
          s = ZalveVan.Properties.Resources.TelerikGridViewFilterMatchCase;
          break;
        case "GridViewFilterAnd":
          s = ZalveVan.Properties.Resources.TelerikGridViewFilterAnd;
          break;
        case "GridViewFilterOr":
          s = ZalveVan.Properties.Resources.TelerikGridViewFilterOr;
          break;
        case "GridViewFilterContains":
          s = ZalveVan.Properties.Resources.TelerikGridViewFilterContains;
          break;
        // This key maps to a resource whose name differs from the key, so the two names do not
        // follow the pattern of the other cases.
        case "GridViewAlwaysVisibleNewRow":
          s = ZalveVan.Properties.Resources.TelerikGridViewAddNewRowInfo;
          break;
      }
      // A mapped key whose resource is null or empty also falls back to the base, so an
      // untranslated entry shows Telerik's default text instead of a blank.
      if (!string.IsNullOrEmpty(s)) {
        return s;
      }
      return base.GetStringOverride(key);
    }
  }
}
