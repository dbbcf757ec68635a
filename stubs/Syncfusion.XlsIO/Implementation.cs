// Stand-in for Syncfusion XlsIO (Syncfusion.XlsIO): the workbook, worksheet and range of XlsIO.cs,
// kept in a DocumentFormat.OpenXml SpreadsheetDocument that lives in memory until it is saved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Syncfusion.XlsIO.Implementation
{
    public class XlsApplication : IApplication, IWorkbooks
    {
        public IWorkbooks Workbooks => this;

        public IWorkbook Open(string fileName, ExcelOpenType openType, ExcelParseOptions options)
        {
            return new XlsWorkbook(fileName);
        }
    }

    public class XlsWorkbook : IWorkbook, IWorksheets
    {
        private const string RelationshipNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        private readonly string fileName;
        private readonly MemoryStream stream = new MemoryStream();
        private readonly List<XlsWorksheet> sheets = new List<XlsWorksheet>();
        private SpreadsheetDocument document;
        private string[] sharedStrings;

        public XlsWorkbook(string fileName)
        {
            this.fileName = fileName;
            using (FileStream file = File.OpenRead(fileName))
            {
                file.CopyTo(stream);
            }

            document = SpreadsheetDocument.Open(stream, true);
            WorkbookPart = document.WorkbookPart;
            foreach (Sheet sheet in WorkbookPart.Workbook.Sheets.Elements<Sheet>())
            {
                if (WorkbookPart.GetPartById(sheet.Id) is WorksheetPart part)
                {
                    sheets.Add(new XlsWorksheet(sheet, part, this));
                }
            }
        }

        internal WorkbookPart WorkbookPart { get; }

        public IWorksheets Worksheets => this;

        public IWorksheet this[string name] => sheets.FirstOrDefault(s => s.Name == name);

        public IEnumerator<IWorksheet> GetEnumerator() => sheets.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IWorksheet AddCopy(int index, ExcelWorksheetCopyFlags flags)
        {
            XlsWorksheet source = sheets[index];
            var copy = (Worksheet)source.Part.Worksheet.CloneNode(true);
            // What points at the source sheet's own parts (drawings, notes, tables, links) stays behind.
            foreach (OpenXmlElement element in copy.Descendants().Where(e => e.GetAttributes().Any(a => a.NamespaceUri == RelationshipNamespace)).ToList())
            {
                element.Remove();
            }

            foreach (SheetView view in copy.Descendants<SheetView>())
            {
                view.TabSelected = null;
            }

            WorksheetPart part = WorkbookPart.AddNewPart<WorksheetPart>();
            part.Worksheet = copy;
            Sheets sheetList = WorkbookPart.Workbook.Sheets;
            int number = sheets.Count + 1;
            while (sheets.Any(s => s.Name == "Sheet" + number))
            {
                number++;
            }

            var sheet = new Sheet
            {
                Id = WorkbookPart.GetIdOfPart(part),
                SheetId = sheetList.Elements<Sheet>().Max(s => s.SheetId.Value) + 1,
                Name = "Sheet" + number,
            };
            sheetList.Append(sheet);
            var worksheet = new XlsWorksheet(sheet, part, this);
            sheets.Add(worksheet);
            return worksheet;
        }

        internal string SharedString(int index)
        {
            sharedStrings ??= WorkbookPart.SharedStringTablePart?.SharedStringTable.Elements<SharedStringItem>().Select(i => i.InnerText).ToArray()
                ?? Array.Empty<string>();
            return index < sharedStrings.Length ? sharedStrings[index] : string.Empty;
        }

        public void Save()
        {
            // Formula results stored in the file may be stale now: Excel recalculates them on opening,
            // and rebuilds the calculation chain that is dropped here.
            Workbook workbook = WorkbookPart.Workbook;
            workbook.CalculationProperties ??= new CalculationProperties();
            workbook.CalculationProperties.FullCalculationOnLoad = true;
            if (WorkbookPart.CalculationChainPart != null)
            {
                WorkbookPart.DeletePart(WorkbookPart.CalculationChainPart);
            }

            using (OpenXmlPackage saved = document.Clone(fileName))
            {
            }
        }

        public void Close()
        {
            Close(false);
        }

        public void Close(bool saveChanges)
        {
            if (document == null)
            {
                return;
            }

            if (saveChanges)
            {
                Save();
            }

            document.Dispose();
            document = null;
        }
    }

    public class XlsWorksheet : IWorksheet
    {
        private const int MaxRow = 1048576;
        private const int MaxColumn = 16384;

        private readonly Sheet sheet;

        internal XlsWorksheet(Sheet sheet, WorksheetPart part, XlsWorkbook workbook)
        {
            this.sheet = sheet;
            Part = part;
            Workbook = workbook;
        }

        internal WorksheetPart Part { get; }

        internal XlsWorkbook Workbook { get; }

        internal SheetData Data => Part.Worksheet.GetFirstChild<SheetData>();

        public string Name
        {
            get => sheet.Name;
            set => sheet.Name = value;
        }

        public IRange Range => new XlsRange(this, 1, 1, MaxRow, MaxColumn);

        public IRange UsedRange
        {
            get
            {
                var used = Data.Elements<Row>().SelectMany(r => r.Elements<Cell>())
                    .Where(c => c.CellValue != null || c.CellFormula != null || c.InlineString != null)
                    .Select(c => CellReference(c.CellReference)).ToList();
                return used.Count == 0
                    ? new XlsRange(this, 1, 1, 0, 0)
                    : new XlsRange(this, used.Min(u => u.Row), used.Min(u => u.Column), used.Max(u => u.Row), used.Max(u => u.Column));
            }
        }

        public IRange this[int row, int column] => new XlsRange(this, row, column, row, column);

        public void SetNumber(int row, int column, double value)
        {
            Cell cell = GetCell(row, column);
            ClearContent(cell);
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                cell.DataType = CellValues.Error;
                cell.CellValue = new CellValue("#NUM!");
            }
            else
            {
                cell.CellValue = new CellValue(value.ToString("R", CultureInfo.InvariantCulture));
            }
        }

        public void SetText(int row, int column, string text)
        {
            Cell cell = GetCell(row, column);
            ClearContent(cell);
            cell.DataType = CellValues.InlineString;
            cell.InlineString = new InlineString(new Text(text ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve });
        }

        public void SetValue(int row, int column, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                Cell cell = FindCell(row, column);
                if (cell != null)
                {
                    ClearContent(cell);
                }
            }
            else if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out double number) && double.IsFinite(number))
            {
                SetNumber(row, column, number);
            }
            else
            {
                SetText(row, column, value);
            }
        }

        public double GetNumber(int row, int column)
        {
            Cell cell = FindCell(row, column);
            if (cell?.CellValue != null && (cell.DataType == null || cell.DataType.Value == CellValues.Number)
                && double.TryParse(cell.CellValue.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
            {
                return number;
            }

            return double.NaN;
        }

        /// <summary>Nothing to switch: formulas are not evaluated here (see XlsIO.cs).</summary>
        public void EnableSheetCalculations()
        {
        }

        public void DisableSheetCalculations()
        {
        }

        /// <summary>The text of the cell; with <paramref name="formula"/>, a formula as "=" and its text.</summary>
        internal string Text(Cell cell, bool formula)
        {
            if (cell == null)
            {
                return string.Empty;
            }

            if (formula && !string.IsNullOrEmpty(cell.CellFormula?.Text))
            {
                return "=" + cell.CellFormula.Text;
            }

            CellValues? type = cell.DataType?.Value;
            if (type == CellValues.InlineString)
            {
                return cell.InlineString?.InnerText ?? string.Empty;
            }

            string raw = cell.CellValue?.Text;
            if (raw == null)
            {
                return string.Empty;
            }

            if (type == CellValues.SharedString)
            {
                return Workbook.SharedString(int.Parse(raw, CultureInfo.InvariantCulture));
            }

            if (type == CellValues.Boolean)
            {
                return raw == "1" ? "TRUE" : "FALSE";
            }

            if ((type == null || type == CellValues.Number) && double.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
            {
                return number.ToString(CultureInfo.CurrentCulture);
            }

            return raw;
        }

        internal Cell FindCell(int row, int column)
        {
            return Data.Elements<Row>().FirstOrDefault(r => r.RowIndex?.Value == row)?
                .Elements<Cell>().FirstOrDefault(c => CellReference(c.CellReference).Column == column);
        }

        internal Cell GetCell(int row, int column)
        {
            SheetData data = Data;
            Row rowElement = data.Elements<Row>().FirstOrDefault(r => r.RowIndex.Value >= row);
            if (rowElement == null)
            {
                rowElement = data.AppendChild(new Row { RowIndex = (uint)row });
            }
            else if (rowElement.RowIndex.Value != row)
            {
                rowElement = data.InsertBefore(new Row { RowIndex = (uint)row }, rowElement);
            }

            // The row's span of columns is only a hint, and may no longer hold.
            rowElement.Spans = null;
            Cell next = rowElement.Elements<Cell>().FirstOrDefault(c => CellReference(c.CellReference).Column >= column);
            if (next != null && CellReference(next.CellReference).Column == column)
            {
                return next;
            }

            var cell = new Cell { CellReference = CellName(row, column) };
            return next == null ? rowElement.AppendChild(cell) : rowElement.InsertBefore(cell, next);
        }

        internal void ClearContent(Cell cell)
        {
            CellFormula formula = cell.CellFormula;
            if (formula?.FormulaType?.Value == CellFormulaValues.Shared && formula.Reference != null)
            {
                // The cells sharing this cell's formula lose it with it, and keep their last values.
                foreach (CellFormula shared in Data.Descendants<CellFormula>().Where(f => f.FormulaType?.Value == CellFormulaValues.Shared
                    && f.SharedIndex?.Value == formula.SharedIndex?.Value).ToList())
                {
                    shared.Remove();
                }
            }

            cell.CellFormula = null;
            cell.CellValue = null;
            cell.InlineString = null;
            cell.DataType = null;
        }

        internal static string CellName(int row, int column)
        {
            string name = string.Empty;
            for (int rest = column; rest > 0; rest = (rest - 1) / 26)
            {
                name = (char)('A' + (rest - 1) % 26) + name;
            }

            return name + row.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Row and column of a reference such as "B12" (the row is 0 when it has none).</summary>
        internal static (int Row, int Column) CellReference(string name)
        {
            int column = 0;
            int i = 0;
            for (; i < name.Length && char.IsLetter(name[i]); i++)
            {
                column = column * 26 + char.ToUpperInvariant(name[i]) - 'A' + 1;
            }

            int.TryParse(name.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out int row);
            return (row, column);
        }
    }

    public class XlsRange : IRange
    {
        private readonly XlsWorksheet sheet;

        internal XlsRange(XlsWorksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            LastRow = lastRow;
            LastColumn = lastColumn;
        }

        public int Row { get; }

        public int Column { get; }

        public int LastRow { get; }

        public int LastColumn { get; }

        public IRange this[int row, int column] => new XlsRange(sheet, row, column, row, column);

        public IRange this[int row, int column, int lastRow, int lastColumn] => new XlsRange(sheet, row, column, lastRow, lastColumn);

        public IRange this[string name]
        {
            get
            {
                string[] corners = name.Split(':');
                var first = XlsWorksheet.CellReference(corners[0].Replace("$", string.Empty));
                var last = XlsWorksheet.CellReference(corners[corners.Length - 1].Replace("$", string.Empty));
                return new XlsRange(sheet, first.Row, first.Column, last.Row, last.Column);
            }
        }

        public IRange[] Rows => Enumerable.Range(Row, Math.Max(0, LastRow - Row + 1))
            .Select(r => (IRange)new XlsRange(sheet, r, Column, r, LastColumn)).ToArray();

        public string Value
        {
            get => sheet.Text(sheet.FindCell(Row, Column), true);
            set => sheet.SetValue(Row, Column, value);
        }

        public string CalculatedValue => sheet.Text(sheet.FindCell(Row, Column), false);

        public void Clear()
        {
            Clear(ExcelClearOptions.ClearAll);
        }

        public void Clear(ExcelClearOptions option)
        {
            foreach (Cell cell in Cells().ToList())
            {
                sheet.ClearContent(cell);
                if (option == ExcelClearOptions.ClearAll)
                {
                    cell.Remove();
                }
            }
        }

        /// <summary>Merges the area into one cell; with <paramref name="clearCells"/>, only the first cell keeps its content.</summary>
        public void Merge(bool clearCells)
        {
            if (clearCells)
            {
                foreach (Cell cell in Cells().Where(c => XlsWorksheet.CellReference(c.CellReference) != (Row, Column)).ToList())
                {
                    sheet.ClearContent(cell);
                }
            }

            Worksheet worksheet = sheet.Part.Worksheet;
            MergeCells merges = worksheet.GetFirstChild<MergeCells>();
            if (merges == null)
            {
                merges = new MergeCells();
                worksheet.AddChild(merges);
            }

            merges.Append(new MergeCell { Reference = XlsWorksheet.CellName(Row, Column) + ":" + XlsWorksheet.CellName(LastRow, LastColumn) });
            merges.Count = (uint)merges.Elements<MergeCell>().Count();
        }

        public ICommentShape AddComment()
        {
            WorksheetPart part = sheet.Part;
            WorksheetCommentsPart commentsPart = part.WorksheetCommentsPart ?? part.AddNewPart<WorksheetCommentsPart>();
            commentsPart.Comments ??= new Comments(new Authors(new Author(string.Empty)), new CommentList());
            var comment = new Comment { Reference = XlsWorksheet.CellName(Row, Column), AuthorId = 0, CommentText = new CommentText(new Text(string.Empty)) };
            commentsPart.Comments.CommentList.Append(comment);
            AddNoteShape(part);
            return new XlsComment(comment);
        }

        /// <summary>Excel shows a note through a hidden VML shape beside its cell.</summary>
        private void AddNoteShape(WorksheetPart part)
        {
            XNamespace v = "urn:schemas-microsoft-com:vml";
            XNamespace o = "urn:schemas-microsoft-com:office:office";
            XNamespace x = "urn:schemas-microsoft-com:office:excel";
            LegacyDrawing legacy = part.Worksheet.GetFirstChild<LegacyDrawing>();
            VmlDrawingPart vml;
            XDocument drawing;
            if (legacy == null)
            {
                vml = part.AddNewPart<VmlDrawingPart>();
                drawing = new XDocument(new XElement("xml", new XAttribute(XNamespace.Xmlns + "v", v), new XAttribute(XNamespace.Xmlns + "o", o), new XAttribute(XNamespace.Xmlns + "x", x),
                    new XElement(v + "shapetype", new XAttribute("id", "_x0000_t202"), new XAttribute("coordsize", "21600,21600"), new XAttribute(o + "spt", "202"),
                        new XAttribute("path", "m,l,21600r21600,l21600,xe"), new XElement(v + "stroke", new XAttribute("joinstyle", "miter")),
                        new XElement(v + "path", new XAttribute("gradientshapeok", "t"), new XAttribute(o + "connecttype", "rect")))));
                part.Worksheet.AddChild(new LegacyDrawing { Id = part.GetIdOfPart(vml) });
            }
            else
            {
                vml = (VmlDrawingPart)part.GetPartById(legacy.Id);
                using (Stream read = vml.GetStream())
                {
                    drawing = XDocument.Load(read);
                }
            }

            int shapes = drawing.Root.Elements(v + "shape").Count();
            drawing.Root.Add(new XElement(v + "shape", new XAttribute("id", "_x0000_s" + (1025 + shapes)), new XAttribute("type", "#_x0000_t202"),
                new XAttribute("style", "position:absolute;width:108pt;height:60pt;z-index:" + (shapes + 1) + ";visibility:hidden"), new XAttribute("fillcolor", "#ffffe1"),
                new XElement(v + "fill", new XAttribute("color2", "#ffffe1")), new XElement(v + "textbox"),
                new XElement(x + "ClientData", new XAttribute("ObjectType", "Note"), new XElement(x + "MoveWithCells"), new XElement(x + "SizeWithCells"),
                    new XElement(x + "Anchor", $"{Column}, 15, {Row - 1}, 2, {Column + 2}, 15, {Row + 3}, 16"), new XElement(x + "AutoFill", "False"),
                    new XElement(x + "Row", Row - 1), new XElement(x + "Column", Column - 1))));
            using (Stream write = vml.GetStream(FileMode.Create, FileAccess.Write))
            {
                drawing.Save(write);
            }
        }

        private IEnumerable<Cell> Cells()
        {
            return sheet.Data.Elements<Row>().Where(r => r.RowIndex.Value >= Row && r.RowIndex.Value <= LastRow)
                .SelectMany(r => r.Elements<Cell>())
                .Where(c => XlsWorksheet.CellReference(c.CellReference).Column >= Column && XlsWorksheet.CellReference(c.CellReference).Column <= LastColumn);
        }
    }

    public class XlsComment : ICommentShape
    {
        private readonly Comment comment;

        internal XlsComment(Comment comment)
        {
            this.comment = comment;
        }

        public string Text
        {
            get => comment.CommentText.InnerText;
            set => comment.CommentText = new CommentText(new DocumentFormat.OpenXml.Spreadsheet.Text(value ?? string.Empty));
        }
    }
}

namespace Syncfusion.XlsIO.Base
{
    /// <summary>Names the namespace that the program imports; nothing in it is called.</summary>
    internal static class NamespaceMarker
    {
    }
}
