/*
 * Stand-in for unvell.ReoGrid (not served here): a memory workbook of worksheets whose cells hold
 * values, with text-format ranges, CSV export and Save as xlsx (written by ClosedXML).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using unvell.ReoGrid.DataFormat;
using unvell.ReoGrid.IO;

namespace unvell.ReoGrid.DataFormat
{
    /// <summary>
    /// A workbook kept in memory. Each worksheet holds its cells in a sorted dictionary keyed by
    /// zero-based (row, column), so Save and ExportAsCSV walk them in row order. On save, cells
    /// inside ranges marked by SetRangeDataFormat, and all string values, get the text number
    /// format.
    /// </summary>
    public enum CellDataFormatFlag
    {
        General,
        Number,
        Text,
    }
}

namespace unvell.ReoGrid.IO
{
    public enum FileFormat
    {
        ReoGridFormat,
        Excel2007,
        CSV,
    }
}

namespace unvell.ReoGrid
{
    public interface IWorkbook
    {
        Worksheet CreateWorksheet(string name);
        IList<Worksheet> Worksheets { get; }
        void AddWorksheet(Worksheet sheet);
        void RemoveWorksheet(int index);
        void Save(string path, FileFormat format);
    }

    public static class ReoGridControl
    {
        public static IWorkbook CreateMemoryWorkbook() => new MemoryWorkbook();
    }

    class MemoryWorkbook : IWorkbook
    {
        readonly List<Worksheet> sheets = new List<Worksheet> { new Worksheet("Sheet1") };

        public Worksheet CreateWorksheet(string name) => new Worksheet(name);

        public IList<Worksheet> Worksheets => sheets;

        public void AddWorksheet(Worksheet sheet) => sheets.Add(sheet);

        public void RemoveWorksheet(int index) => sheets.RemoveAt(index);

        public void Save(string path, FileFormat format)
        {
            // Only Excel2007 is written and every other format throws, while ReoGrid's Save also
            // writes its own format and CSV.
            if (format != FileFormat.Excel2007)
            {
                throw new NotSupportedException(format.ToString());
            }
            using (var book = new ClosedXML.Excel.XLWorkbook())
            {
                foreach (var sheet in sheets)
                {
                    var xl = book.Worksheets.Add(sheet.Name);
                    foreach (var cell in sheet.Cells)
                    {
                        var target = xl.Cell(cell.Key.Item1 + 1, cell.Key.Item2 + 1);
                        if (sheet.IsText(cell.Key.Item1, cell.Key.Item2) || cell.Value is string)
                        {
                            target.Style.NumberFormat.Format = "@";
                            target.SetValue(Convert.ToString(cell.Value));
                        }
                        else
                        {
                            target.SetValue(ClosedXML.Excel.XLCellValue.FromObject(cell.Value));
                        }
                    }
                }
                book.SaveAs(path);
            }
        }
    }

    public class Worksheet
    {
        internal readonly SortedDictionary<Tuple<int, int>, object> Cells = new SortedDictionary<Tuple<int, int>, object>();
        readonly List<Tuple<int, int, int, int>> textRanges = new List<Tuple<int, int, int, int>>();
        int rows = 200;

        internal Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public void SetRows(int count) => rows = count;

        public object this[int row, int col]
        {
            get => Cells.TryGetValue(Tuple.Create(row, col), out var v) ? v : null;
            set
            {
                if (row >= rows)
                {
                    rows = row + 1;
                }
                Cells[Tuple.Create(row, col)] = value;
            }
        }

        public object this[string address]
        {
            get { var a = Parse(address); return this[a.Item1, a.Item2]; }
            set { var a = Parse(address); this[a.Item1, a.Item2] = value; }
        }

        /// <summary>"A1" or "A1:C5": the cells to keep as text.</summary>
        public void SetRangeDataFormat(string address, CellDataFormatFlag format, object dataFormatArgs = null)
        {
            // Formats other than Text, and all dataFormatArgs, are ignored here, while ReoGrid
            // applies them to the range.
            if (format != CellDataFormatFlag.Text)
            {
                return;
            }
            var parts = address.Split(':');
            var from = Parse(parts[0]);
            var to = parts.Length > 1 ? Parse(parts[1]) : from;
            textRanges.Add(Tuple.Create(from.Item1, from.Item2, to.Item1, to.Item2));
        }

        internal bool IsText(int row, int col) => textRanges.Any(r => row >= r.Item1 && row <= r.Item3 && col >= r.Item2 && col <= r.Item4);

        /// <summary>Writes the used cells from startRow on as CSV (fields quoted where needed).</summary>
        public void ExportAsCSV(string path, int startRow = 0, Encoding encoding = null)
        {
            var lastRow = Cells.Keys.Select(k => k.Item1).DefaultIfEmpty(-1).Max();
            var lastCol = Cells.Keys.Select(k => k.Item2).DefaultIfEmpty(-1).Max();
            using (var writer = new StreamWriter(path, false, encoding ?? new UTF8Encoding(false)))
            {
                for (var r = startRow; r <= lastRow; r++)
                {
                    var fields = Enumerable.Range(0, lastCol + 1).Select(c => Convert.ToString(this[r, c]) ?? "");
                    writer.Write(string.Join(",", fields.Select(f => f.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + f.Replace("\"", "\"\"") + "\"" : f)) + "\r\n");
                }
            }
        }

        static Tuple<int, int> Parse(string address)
        {
            var m = Regex.Match(address.Trim().ToUpperInvariant(), @"^([A-Z]+)(\d+)$");
            if (!m.Success)
            {
                throw new ArgumentException("bad cell address: " + address);
            }
            var col = m.Groups[1].Value.Aggregate(0, (n, ch) => n * 26 + (ch - 'A' + 1)) - 1;
            return Tuple.Create(int.Parse(m.Groups[2].Value) - 1, col);
        }
    }
}
