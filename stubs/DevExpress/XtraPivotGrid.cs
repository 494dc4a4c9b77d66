// Stand-in for DevExpress XtraPivotGrid (not served by any registry): a cross table of the data source computed
// from the fields' areas (rows, columns, data: Count / Sum) and shown in a DataGridView. Written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.PivotGrid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraPivotGrid
{
    /// <summary>
    /// DevExpress also defines FilterArea. This stub has no filter area, so a field can only become
    /// a row, column or data field.
    /// </summary>
    public enum PivotArea { RowArea, ColumnArea, DataArea }
    public enum PivotSortOrder { Ascending, Descending }

    public class PivotGridFieldOptions
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class PivotGridField : Component
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public PivotArea Area { get; set; }
        public int AreaIndex { get; set; }
        public PivotSortOrder SortOrder { get; set; }
        public PivotSummaryType SummaryType { get; set; } = PivotSummaryType.Sum;
        public int Width { get; set; } = 100;
        public FormatInfo CellFormat { get; } = new FormatInfo();
        public PivotGridFieldOptions Options { get; } = new PivotGridFieldOptions();
        internal string Title => string.IsNullOrEmpty(Caption) ? FieldName : Caption;
    }

    public class PivotGridOptionsView
    {
        public bool ShowColumnTotals { get; set; } = true;
    }

    public delegate void PivotCellEventHandler(object sender, PivotCellEventArgs e);
    /// <summary>A cell of the pivot: RowField is the row field of its row's level (null on the grand total row).</summary>
    public class PivotCellEventArgs : EventArgs
    {
        public PivotCellEventArgs(PivotGridField rowField, int rowIndex) { RowField = rowField; RowIndex = rowIndex; }
        public PivotGridField RowField { get; }
        public int RowIndex { get; }
    }

    public class PivotGridCells
    {
        readonly PivotGridControl pivot;
        internal PivotGridCells(PivotGridControl pivot) { this.pivot = pivot; }
        public PivotCellEventArgs GetFocusedCellInfo() => pivot.FocusedCell();
    }

    public class PivotGridControl : Control, ISupportInitialize
    {
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false, AllowUserToDeleteRows = false,
            RowHeadersVisible = false, BackgroundColor = System.Drawing.SystemColors.Window, SelectionMode = DataGridViewSelectionMode.CellSelect,
        };
        object dataSource;
        Customization.PivotResult result = new Customization.PivotResult();

        public PivotGridControl()
        {
            Cells = new PivotGridCells(this);
            Controls.Add(grid);
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) CellDoubleClick?.Invoke(this, FocusedCell()); };
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.CellFormatting += (s, e) =>
            {
                if (e.ColumnIndex < result.RowFields.Count || e.Value == null || e.Value is DBNull) return;
                e.Value = result.ColumnFields[e.ColumnIndex].CellFormat.Format(e.Value);
                e.FormattingApplied = true;
            };
        }

        public ItemList<PivotGridField> Fields { get; } = new ItemList<PivotGridField>();
        public PivotGridOptionsView OptionsView { get; } = new PivotGridOptionsView();
        public PivotGridCells Cells { get; }
        public object DataSource { get => dataSource; set { dataSource = value; RefreshData(); } }
        public event PivotCellEventHandler CellDoubleClick;

        public void RefreshData()
        {
            result = Customization.PivotResult.Compute(this, dataSource);
            grid.DataSource = null;
            grid.Columns.Clear();
            foreach (DataColumn c in result.Table.Columns)
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = c.ColumnName, HeaderText = c.Caption, Width = result.ColumnFields[c.Ordinal].Width, SortMode = DataGridViewColumnSortMode.NotSortable });
            grid.DataSource = result.Table;
        }

        internal PivotCellEventArgs FocusedCell()
        {
            int row = grid.CurrentCell?.RowIndex ?? -1;
            bool dataRow = row >= 0 && row < result.RowKeys.Count;
            return new PivotCellEventArgs(dataRow && result.RowLevels[row] >= 0 ? result.RowFields[result.RowLevels[row]] : null, row);
        }

        /// <summary>The value of a row (or column) field for the given row (or column) index of the cross table.</summary>
        public object GetFieldValue(PivotGridField field, int lastLevelIndex)
        {
            int level = result.RowFields.IndexOf(field);
            if (level >= 0) return lastLevelIndex >= 0 && lastLevelIndex < result.RowKeys.Count ? result.RowKeys[lastLevelIndex][level] : null;
            level = result.ColumnKeyFields.IndexOf(field);
            return level >= 0 && lastLevelIndex >= 0 && lastLevelIndex < result.ColumnKeys.Count ? result.ColumnKeys[lastLevelIndex][level] : null;
        }

        /// <summary>Writes the cross table as shown to an Excel workbook.</summary>
        public void ExportToXlsx(string filePath)
        {
            var rows = new List<object[]> { result.Table.Columns.Cast<DataColumn>().Select(c => (object)c.Caption).ToArray() };
            rows.AddRange(result.Table.Rows.Cast<DataRow>().Select(r => r.ItemArray));
            XtraGrid.Export.GridExport.Save(filePath, "Pivot", rows, new HashSet<int> { 0, rows.Count - 1 });
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraPivotGrid.Customization
{
    /// <summary>The computed cross table: one row per combination of row-field values, after the rows of each value of an
    /// outer row field that value's total row, then the grand total row; one column per row field, then per combination
    /// of column-field values and data field, then the row totals.</summary>
    internal class PivotResult
    {
        public DataTable Table = new DataTable();
        public List<PivotGridField> RowFields = new List<PivotGridField>(), ColumnKeyFields = new List<PivotGridField>();
        public List<PivotGridField> ColumnFields = new List<PivotGridField>();   // field behind each table column
        public List<object[]> RowKeys = new List<object[]>(), ColumnKeys = new List<object[]>();
        public List<int> RowLevels = new List<int>();   // row field level of each row (of RowKeys): the innermost, or an outer total

        public static PivotResult Compute(PivotGridControl pivot, object source)
        {
            var p = new PivotResult();
            var fields = pivot.Fields.OrderBy(f => f.AreaIndex).ToList();
            p.RowFields = fields.Where(f => f.Area == PivotArea.RowArea).ToList();
            p.ColumnKeyFields = fields.Where(f => f.Area == PivotArea.ColumnArea).ToList();
            var dataFields = fields.Where(f => f.Area == PivotArea.DataArea).ToList();
            // The stub has no DataMember, so a DataSet always yields its first table, or no rows
            // when it has no tables. DevExpress instead binds to the table that DataMember names.
            if (source is DataSet ds) source = ds.Tables.Count > 0 ? ds.Tables[0] : null;
            var list = source == null ? new object[0] : (IList)ListBindingHelper.GetList(source);
            var props = ListBindingHelper.GetListItemProperties(list);
            object Get(object item, PivotGridField f) { var v = props.Find(f.FieldName ?? "", true)?.GetValue(item); return v is DBNull ? null : v; }
            string Id(object[] key) => string.Join("\u0001", key.Select(v => Convert.ToString(v)));

            var items = list.Cast<object>().ToList();
            var full = Keys(items, p.RowFields, Get);
            int last = p.RowFields.Count - 1;
            string Name(int level, object[] key) => level + "\u0002" + Id(key.Take(level + 1).ToArray());
            for (int i = 0; i < full.Count; i++)
            {
                p.RowKeys.Add(full[i]); p.RowLevels.Add(last);
                for (int l = last - 1; l >= 0; l--)
                    if (i + 1 == full.Count || Name(l, full[i]) != Name(l, full[i + 1]))
                    { p.RowKeys.Add(full[i].Take(l + 1).Concat(new object[last - l]).ToArray()); p.RowLevels.Add(l); }
            }
            p.ColumnKeys = Keys(items, p.ColumnKeyFields, Get);
            var rowIndex = p.RowKeys.Select((k, i) => (Name(p.RowLevels[i], k), i)).ToDictionary(x => x.Item1, x => x.i);
            var levels = p.RowLevels.Distinct().ToList();
            var colIndex = p.ColumnKeys.Select((k, i) => (Id(k), i)).ToDictionary(x => x.Item1, x => x.i);
            int nr = p.RowKeys.Count, nc = p.ColumnKeys.Count, nd = dataFields.Count;
            var values = new List<object>[nr + 1, nc + 1, nd];   // last row / column: totals
            foreach (var item in items)
            {
                var key = p.RowFields.Select(f => Get(item, f)).ToArray();
                var rows = levels.Select(l => rowIndex[Name(l, key)]).Concat(new[] { nr }).ToList();
                int c = colIndex[Id(p.ColumnKeyFields.Select(f => Get(item, f)).ToArray())];
                for (int d = 0; d < nd; d++)
                {
                    var v = Get(item, dataFields[d]);
                    if (v == null) continue;
                    foreach (int rr in rows)
                        foreach (int cc in new[] { c, nc })
                            (values[rr, cc, d] ?? (values[rr, cc, d] = new List<object>())).Add(v);
                }
            }
            // Only Count is handled on its own. Every other summary type gives the decimal sum of
            // the values, unlike DevExpress, which computes Average, Min, Max and the other types
            // as named.
            object Summary(int r, int c, int d)
            {
                var v = values[r, c, d];
                if (dataFields[d].SummaryType == PivotSummaryType.Count) return v?.Count ?? 0;
                return v == null ? (object)null : v.Sum(x => Convert.ToDecimal(x));
            }

            foreach (var f in p.RowFields) p.AddColumn(f.Title, f);
            bool totals = p.ColumnKeyFields.Count > 0;
            foreach (var key in p.ColumnKeys)
                foreach (var d in dataFields) p.AddColumn(string.Join(" | ", key.Select(v => Convert.ToString(v)).Concat(new[] { d.Title }).Where(s => s != "")), d);
            if (totals) foreach (var d in dataFields) p.AddColumn("Total | " + d.Title, d);
            for (int r = 0; r <= nr; r++)
            {
                var row = new List<object>();
                row.AddRange(r < nr ? p.RowKeys[r].Select((v, i) => (object)(Convert.ToString(v) + (i == p.RowLevels[r] && i < last ? " Total" : "")))
                    : p.RowFields.Select((f, i) => (object)(i == 0 ? "Total" : "")));
                for (int c = 0; c < nc; c++) for (int d = 0; d < nd; d++) row.Add(Summary(r, c, d));
                if (totals) for (int d = 0; d < nd; d++) row.Add(Summary(r, nc, d));
                p.Table.Rows.Add(row.ToArray());
            }
            return p;
        }

        void AddColumn(string caption, PivotGridField field)
        {
            Table.Columns.Add("c" + Table.Columns.Count, typeof(object)).Caption = caption;
            ColumnFields.Add(field);
        }

        /// <summary>Distinct value combinations of the fields, ordered level by level per each field's SortOrder.</summary>
        static List<object[]> Keys(List<object> items, List<PivotGridField> fields, Func<object, PivotGridField, object> get)
        {
            var keys = items.Select(i => fields.Select(f => get(i, f)).ToArray())
                .GroupBy(k => string.Join("\u0001", k.Select(v => Convert.ToString(v)))).Select(g => g.First());
            IOrderedEnumerable<object[]> sorted = null;
            for (int i = 0; i < fields.Count; i++)
            {
                int level = i;
                Func<object[], object> key = k => k[level];
                bool desc = fields[i].SortOrder == PivotSortOrder.Descending;
                sorted = sorted == null
                    ? (desc ? keys.OrderByDescending(key, ValueComparer.Instance) : keys.OrderBy(key, ValueComparer.Instance))
                    : (desc ? sorted.ThenByDescending(key, ValueComparer.Instance) : sorted.ThenBy(key, ValueComparer.Instance));
            }
            return (sorted ?? keys).ToList();
        }
    }
}
