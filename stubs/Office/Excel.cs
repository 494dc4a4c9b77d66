// Stand-in for Microsoft.Office.Interop.Excel (Excel automation): the members the screens call
// (open a workbook, used range, cells, borders, bold, alignment, autofit, save as, close, quit),
// doing the work on the file through ClosedXML instead of a running Excel.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlMacintosh = 1, xlWindows = 2, xlMSDOS = 3 }
    public enum XlLineStyle { xlLineStyleNone = -4142, xlContinuous = 1 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

    public class Application
    {
        public Application() { Workbooks = new Workbooks(); }
        public Workbooks Workbooks { get; private set; }
        public bool Visible { get; set; }
        /// <summary>
        /// Only disposes the workbooks opened through Open, dropping their unsaved changes; there
        /// is no Excel process to end.
        /// </summary>
        public void Quit() { Workbooks.Close(); }
    }

    public class Workbooks
    {
        private readonly List<Workbook> m_Abiertos = new List<Workbook>();

        /// <summary>
        /// Only Filename is used here; ReadOnly, Password and the other arguments that Excel
        /// honours are ignored.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null,
            object Delimiter = null, object Editable = null, object Notify = null, object Converter = null,
            object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            var libro = new Workbook(new XLWorkbook(Filename));
            m_Abiertos.Add(libro);
            return libro;
        }

        public void Close()
        {
            foreach (var libro in m_Abiertos) libro.Libro.Dispose();
            m_Abiertos.Clear();
        }
    }

    public class Workbook
    {
        internal readonly XLWorkbook Libro;
        internal Workbook(XLWorkbook libro) { Libro = libro; }

        public object ActiveSheet
        {
            get { return new Worksheet(Libro.Worksheets.FirstOrDefault(w => w.TabActive) ?? Libro.Worksheet(1)); }
        }

        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            // FileFormat, Password, AccessMode and the other arguments are ignored here, while
            // Excel applies them.
            Libro.SaveAs(Filename.ToString());
        }
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet Hoja;
        internal Worksheet(IXLWorksheet hoja) { Hoja = hoja; }

        private Range Todo(Range.Tipo tipo) { return new Range(Hoja, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, tipo); }

        public Range Cells { get { return Todo(Range.Tipo.Celdas); } }
        public Range Rows { get { return Todo(Range.Tipo.Filas); } }
        public Range Columns { get { return Todo(Range.Tipo.Columnas); } }
        /// <summary>Range[celda1, celda2]: the block between two cells.</summary>
        public Range Range { get { return Todo(Range.Tipo.Celdas); } }

        public Range UsedRange
        {
            get
            {
                var usado = Hoja.RangeUsed();
                if (usado == null) return new Range(Hoja, 1, 1, 1, 1, Range.Tipo.Celdas);
                return new Range(Hoja, usado.FirstRow().RowNumber(), usado.FirstColumn().ColumnNumber(),
                    usado.LastRow().RowNumber(), usado.LastColumn().ColumnNumber(), Range.Tipo.Celdas);
            }
        }
    }

    /// <summary>A block of cells (r1,c1)-(r2,c2), seen as cells, rows or columns.</summary>
    public class Range
    {
        internal enum Tipo { Celdas, Filas, Columnas }
        private readonly IXLWorksheet m_Hoja;
        private readonly int r1, c1, r2, c2;
        private readonly Tipo m_Tipo;

        internal Range(IXLWorksheet hoja, int fila1, int col1, int fila2, int col2, Tipo tipo)
        {
            m_Hoja = hoja; r1 = Math.Min(fila1, fila2); r2 = Math.Max(fila1, fila2);
            c1 = Math.Min(col1, col2); c2 = Math.Max(col1, col2); m_Tipo = tipo;
        }

        public Range Cells { get { return new Range(m_Hoja, r1, c1, r2, c2, Tipo.Celdas); } }
        public Range Rows { get { return new Range(m_Hoja, r1, c1, r2, c2, Tipo.Filas); } }
        public Range Columns { get { return new Range(m_Hoja, r1, c1, r2, c2, Tipo.Columnas); } }

        public int Count
        {
            get
            {
                if (m_Tipo == Tipo.Filas) return r2 - r1 + 1;
                if (m_Tipo == Tipo.Columnas) return c2 - c1 + 1;
                return (r2 - r1 + 1) * (c2 - c1 + 1);
            }
        }

        /// <summary>[fila, col] of cells; [n, Missing] of rows or columns; [rango1, rango2] spans both.</summary>
        public Range this[object RowIndex, object ColumnIndex]
        {
            get
            {
                var a = RowIndex as Range;
                var b = ColumnIndex as Range;
                if (a != null && b != null)
                    return new Range(m_Hoja, Math.Min(a.r1, b.r1), Math.Min(a.c1, b.c1), Math.Max(a.r2, b.r2), Math.Max(a.c2, b.c2), Tipo.Celdas);
                // Address strings such as A1, which Excel accepts, reach Convert.ToInt32 in this
                // stub and throw.
                int n = Convert.ToInt32(RowIndex);
                bool sinCol = ColumnIndex == null || ColumnIndex == Type.Missing || ColumnIndex is Missing;
                if (m_Tipo == Tipo.Filas && sinCol) return new Range(m_Hoja, r1 + n - 1, c1, r1 + n - 1, c2, Tipo.Filas);
                if (m_Tipo == Tipo.Columnas && sinCol) return new Range(m_Hoja, r1, c1 + n - 1, r2, c1 + n - 1, Tipo.Columnas);
                int c = Convert.ToInt32(ColumnIndex);
                return new Range(m_Hoja, r1 + n - 1, c1 + c - 1, r1 + n - 1, c1 + c - 1, Tipo.Celdas);
            }
        }

        /// <summary>The style of the block; whole rows or columns go through the row or column style.</summary>
        internal void Estilo(Action<IXLStyle> aplicar)
        {
            // Full-width blocks are styled only up to the last used row, unlike Excel, which
            // formats every row of the range.
            if (c1 == 1 && c2 == XLHelper.MaxColumnNumber)
                for (int r = r1; r <= Math.Min(r2, UltimaFila()); r++) aplicar(m_Hoja.Row(r).Style);
            else if (r1 == 1 && r2 == XLHelper.MaxRowNumber)
                for (int c = c1; c <= c2; c++) aplicar(m_Hoja.Column(c).Style);
            else
                aplicar(m_Hoja.Range(r1, c1, r2, c2).Style);
        }

        private int UltimaFila()
        {
            var ultima = m_Hoja.LastRowUsed();
            return ultima == null ? 1 : ultima.RowNumber();
        }

        public Borders Borders { get { return new Borders(this); } }
        public Font Font { get { return new Font(this); } }

        /// <summary>Horizontal alignment: 3 or -4108 centre, -4131 left, -4152 right, others general.</summary>
        public object HorizontalAlignment
        {
            set
            {
                int v = Convert.ToInt32(value);
                // Alignment constants that Excel supports beyond these become general in this
                // stub.
                var al = v == 3 || v == -4108 ? XLAlignmentHorizontalValues.Center
                    : v == -4131 ? XLAlignmentHorizontalValues.Left
                    : v == -4152 ? XLAlignmentHorizontalValues.Right : XLAlignmentHorizontalValues.General;
                Estilo(s => s.Alignment.Horizontal = al);
            }
        }

        /// <summary>
        /// Always widens columns here, even on a Rows range, where Excel adjusts row heights
        /// instead.
        /// </summary>
        public object AutoFit()
        {
            int ultimaCol = c2;
            if (c2 == XLHelper.MaxColumnNumber)
            {
                var usada = m_Hoja.LastColumnUsed();
                ultimaCol = usada == null ? c1 : usada.ColumnNumber();
            }
            for (int c = c1; c <= ultimaCol; c++) m_Hoja.Column(c).AdjustToContents();
            return true;
        }
    }

    public class Borders
    {
        private readonly Range m_Rango;
        internal Borders(Range rango) { m_Rango = rango; }

        public object LineStyle
        {
            set
            {
                // Any style other than none becomes a thin line here, while Excel draws the style
                // asked for.
                var linea = Convert.ToInt32(value) == (int)XlLineStyle.xlLineStyleNone ? XLBorderStyleValues.None : XLBorderStyleValues.Thin;
                m_Rango.Estilo(s => { s.Border.OutsideBorder = linea; s.Border.InsideBorder = linea; });
            }
        }
    }

    public class Font
    {
        private readonly Range m_Rango;
        internal Font(Range rango) { m_Rango = rango; }

        public object Bold
        {
            set { bool b = Convert.ToBoolean(value); m_Rango.Estilo(s => s.Font.Bold = b); }
        }
    }
}
