using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Win32;
using PrideZa.DataAccess;
using PrideZa.Mvvm.Command;
using SyneLin.MprlClient.Properties;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.Material;
using SyneLin.MprlModel.PlateThickness;

namespace SyneLin.MprlClient.Editor.Commands
{
  /// <summary>
  /// Writes the table of the selected element to a CSV table file (version 3.0, which the CSV
  /// importer reads back): its name, group and kind, the kind's header values, the value columns of
  /// its elements with empty unit coefficients (the library's units), then a row for each element.
  /// Fields are separated and numbers written as the user settings say.
  /// </summary>
  public class ExportMprlTableCommand : CommandBaseWithValidation
  {
    private readonly IStorage storage;
    private readonly MprlEditor.ViewModel.MainViewModel mainVM;
    private readonly bool enableConfirmation;

    public ExportMprlTableCommand(IStorage storage, MprlEditor.ViewModel.MainViewModel mainVM, bool enableConfirmation)
    {
      this.storage = storage;
      this.mainVM = mainVM;
      this.enableConfirmation = enableConfirmation;
    }

    public override bool CanExecute(object parameter) => mainVM.SelectedElementHeader is IMprlElementHeader;

    public override void Execute(object parameter)
    {
      if (mainVM.SelectedElementHeader is not IMprlElementHeader header)
      {
        return;
      }
      var dialog = new SaveFileDialog { Filter = "CSV file (*.csv)|*.csv", OverwritePrompt = enableConfirmation, Title = Resources.ExportTable };
      if (dialog.ShowDialog() == true)
      {
        ExportTable(storage, header.DatabaseTableUniqueId, dialog.FileName);
      }
    }

    /// <summary>
    /// Writes the table with that id to the file; false, writing nothing, when the store has no such table.
    /// </summary>
    public static bool ExportTable(IStorage storage, Guid tableId, string fileName)
    {
      DatabaseTableDescription description = storage.GetDatabaseTree(new MprlFilter())?.FirstOrDefault(d => d.TableUniqueID == tableId);
      IList<IMprlElementHeader> headers = storage.GetTable(tableId);
      if (description == null || headers == null)
      {
        return false;
      }
      List<IMprlElement> elements = headers.Select(storage.GetElement).Where(e => e != null).ToList();
      string d = Settings.Default.FieldsDelimiter;
      NumberFormatInfo format = CSVParser.NumberFormat();
      IMprlElement first = elements.FirstOrDefault();
      List<string> columns = first == null ? new List<string>() : CSVParser.ValueColumns(first).Select(c => c.Name).Distinct().ToList();
      (string props1, string props2, string props3, string props4) = HeaderValues(description, first);

      var lines = new List<string>
      {
        Quote("MPRL table v3.0"),
        d + d + Quote(description.TableName),
        d + Quote(description.TableGroupID.ToString()),
        d + Quote(description.ContainerType.ToString()),
        d + Quote(props1),
        d + Quote(props2),
        d + Quote(props3),
        d + Quote(props4),
        string.Empty,
        string.Join(d, new[] { "Name", "UniqueElementId" }.Concat(columns)),
        string.Empty,
        string.Join(d, Enumerable.Repeat(string.Empty, columns.Count + 2)),
        Quote("Data"),
      };
      foreach (IMprlElement element in elements)
      {
        var values = CSVParser.ValueColumns(element).GroupBy(c => c.Name).ToDictionary(g => g.Key, g => g.First());
        lines.Add(string.Join(d, new[] { element.Name, element.UniqueElementId.ToString() }.Concat(columns.Select(c => values.TryGetValue(c, out var v) ? Format(v.Property.GetValue(v.Owner), format) : string.Empty))));
      }
      File.WriteAllLines(fileName, lines, Encoding.UTF8);
      return true;
    }

    private static (string, string, string, string) HeaderValues(DatabaseTableDescription description, IMprlElement first)
    {
      switch (first)
      {
        case MprlCrossSection css:
          return (description.GroupName, css.CrossSectionType.ToString(), string.Empty, string.Empty);
        case IMprlFastener fastener:
          return (description.GroupName, description.GroupName, fastener.TypeOfFastener.ToString(), fastener.CountryCode.ToString());
        case MprlMaterialBase material:
          return (description.GroupName, material.MaterialType.ToString(), material.CountryCode.ToString(), string.Empty);
        case SteelPlateThickness:
          return (description.GroupName, CI.Units.EUnitSystem.Metric.ToString(), string.Empty, string.Empty);
      }
      return (description.GroupName, string.Empty, description.CountryCode.ToString(), string.Empty);
    }

    private static string Format(object value, NumberFormatInfo format)
    {
      return value switch
      {
        null => string.Empty,
        double number => number.ToString("R", format),
        int number => number.ToString(format),
        _ => value.ToString(),
      };
    }

    private static string Quote(string text) => "\"" + text + "\"";
  }
}
