// Stand-in for Microsoft.Office.Interop.Excel (the COM interop assembly of Microsoft Excel), which
// needs Excel installed and is not available here. Only the members ExcelHelper calls. Excel can't
// be started on this machine, so creating an Application throws, as the COM activation does where
// Excel is missing; ExcelHelper catches that.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>The Excel application.</summary>
    public class Application
    {
        /// <summary>Throws: Excel is not installed.</summary>
        public Application()
        {
            throw new PlatformNotSupportedException("Microsoft Excel is not installed");
        }

        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
    }

    /// <summary>The open workbooks.</summary>
    public class Workbooks
    {
        public Workbook Add(object Template) => new Workbook();
    }

    /// <summary>A workbook with its sheets.</summary>
    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();
        public Sheets Worksheets => Sheets;
    }

    /// <summary>The sheets of a workbook, by 1-based index or name.</summary>
    public class Sheets
    {
        private readonly Dictionary<object, Worksheet> _sheets = new Dictionary<object, Worksheet>();

        public Worksheet this[object index]
        {
            get
            {
                if (!_sheets.TryGetValue(index, out Worksheet sheet))
                    _sheets[index] = sheet = new Worksheet();
                return sheet;
            }
        }
    }

    /// <summary>A worksheet: its cells and ranges.</summary>
    public class Worksheet
    {
        public Range Cells { get; } = new Range();
        public Range Range => Cells;

        public void SaveAs(string Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            throw new PlatformNotSupportedException("Microsoft Excel is not installed");
        }
    }

    /// <summary>A range of cells: values by [row, column], sub-ranges by address.</summary>
    public class Range
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Range this[object Cell1] => new Range();
        public object this[object RowIndex, object ColumnIndex]
        {
            get { _values.TryGetValue(RowIndex + "," + ColumnIndex, out object value); return value; }
            set { _values[RowIndex + "," + ColumnIndex] = value; }
        }

        public Range EntireColumn => this;
        public object ColumnWidth { get; set; }
        public object NumberFormat { get; set; }
        public object HorizontalAlignment { get; set; }
        public Interior Interior { get; } = new Interior();
        public Font Font { get; } = new Font();
    }

    /// <summary>The fill of a range.</summary>
    public class Interior
    {
        public object Color { get; set; }
    }

    /// <summary>The font of a range.</summary>
    public class Font
    {
        public object Color { get; set; }
    }

    public enum XlFileFormat { xlOpenXMLWorkbook = 51 }

    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public enum XlSaveConflictResolution { xlLocalSessionChanges = 2 }

    public enum XlHAlign { xlHAlignLeft = -4131 }

    public enum XlRgbColor
    {
        rgbBlack = 0,
        rgbBlue = 16711680,
        rgbLightGray = 13882323,
        rgbGhostWhite = 16775416,
        rgbWhite = 16777215
    }
}
