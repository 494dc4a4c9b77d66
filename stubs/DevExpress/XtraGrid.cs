// Stand-in for DevExpress XtraGrid and XtraPrinting (not served by any registry): a grid view over a DataTable,
// DataView, DataSet (first table, with its relations as detail lists) or any list, shown in a DataGridView, with
// grouping, summaries, row handles, check-box selection, print preview and export to Excel through ClosedXML.
// Written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraPrinting
{
    public class XtraPageSettings
    {
        float bottom, left, right, top;
        public bool Landscape { get; set; }
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;
        public int BottomMargin { get => (int)bottom; set => bottom = value; }
        public float BottomMarginF { get => bottom; set => bottom = value; }
        public int LeftMargin { get => (int)left; set => left = value; }
        public float LeftMarginF { get => left; set => left = value; }
        public int RightMargin { get => (int)right; set => right = value; }
        public float RightMarginF { get => right; set => right = value; }
        public int TopMargin { get => (int)top; set => top = value; }
        public float TopMarginF { get => top; set => top = value; }
    }

    /// <summary>Page settings handed to PrintInitialize; the print preview prints with them (margins in 1/100 inch).</summary>
    public class PrintingSystemBase
    {
        public XtraPageSettings PageSettings { get; } = new XtraPageSettings { BottomMargin = 100, LeftMargin = 100, RightMargin = 100, TopMargin = 100 };
    }

    public class XlsxExportOptionsEx
    {
        public DevExpress.Export.ExportType ExportType { get; set; }
    }
}

namespace DevExpress.XtraGrid
{
    public abstract class GridSummaryItem
    {
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; }
        public string DisplayFormat { get; set; }
        internal string Text(IEnumerable<object> values)
        {
            // In this stub every summary type other than Count gives the sum of the non-null
            // values, so Average, Min, Max and None all show a sum. DevExpress computes each type
            // as named and shows nothing for None.
            object v = SummaryType == SummaryItemType.Count ? values.Count()
                : (object)values.Where(x => x != null && !(x is DBNull)).Sum(x => Convert.ToDecimal(x));
            return string.Format(string.IsNullOrEmpty(DisplayFormat) ? "{0}" : DisplayFormat, v);
        }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat;
        }
    }

    public class GridGroupSummaryItem : GridSummaryItem { }

    /// <summary>Hosts its MainView over DataSource.</summary>
    public class GridControl : Panel, ISupportInitialize
    {
        BaseView mainView;
        object dataSource;
        public BaseView MainView { get => mainView; set { mainView = value; if (value != null) value.GridControl = this; } }
        public ItemList<BaseView> ViewCollection { get; } = new ItemList<BaseView>();
        public object DataSource { get => dataSource; set { dataSource = value; RefreshDataSource(); } }
        GridView View => MainView as GridView;

        public void RefreshDataSource() => View?.Build();
        /// <summary>
        /// The preview in this stub is a window of page images with no print, export or zoom
        /// commands. The DevExpress print preview has a toolbar that prints and exports the
        /// document.
        /// </summary>
        public void ShowPrintPreview() => View?.ShowPrintPreview();
        public void ExportToXlsx(string filePath) => View?.ExportToXlsx(filePath);
        /// <summary>
        /// This stub ignores the options and always writes a table of the shown values. DevExpress
        /// applies them; for example, their ExportType chooses between a data-aware and a WYSIWYG
        /// export.
        /// </summary>
        public void ExportToXlsx(string filePath, XlsxExportOptionsEx options) => View?.ExportToXlsx(filePath);
        /// <summary>
        /// In this stub ExportToXls writes an XLSX workbook under the given file name. DevExpress
        /// writes the older binary XLS format here.
        /// </summary>
        public void ExportToXls(string filePath) => View?.ExportToXlsx(filePath);
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class GridColumn : Component
    {
        internal GridView View;
        internal PropertyDescriptor Property;
        string caption, fieldName;
        bool visible;
        int visibleIndex = -1, groupIndex = -1, width = 75;

        public GridColumn()
        {
            DisplayFormat.Changed = Changed;
            Summary.Changed = Changed;
        }
        void Changed() => View?.Changed();

        public string Name { get; set; }
        public string Caption { get => string.IsNullOrEmpty(caption) ? fieldName : caption; set { caption = value; Changed(); } }
        public string FieldName { get => fieldName; set { fieldName = value; Changed(); } }
        public bool Visible { get => visible; set { visible = value; Changed(); } }
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; visible = value >= 0; Changed(); } }
        public int GroupIndex { get => groupIndex; set { groupIndex = value; Changed(); } }
        public int Width { get => width; set { width = value; Changed(); } }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public ItemList<GridSummaryItem> Summary { get; } = new ItemList<GridSummaryItem>();
    }

    public class GridColumnCollection : ItemList<GridColumn>
    {
        /// <summary>The column bound to the field, or null.</summary>
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        /// <summary>Adds a visible column for the field, after the visible ones.</summary>
        public GridColumn AddVisible(string fieldName)
        {
            var c = new GridColumn { FieldName = fieldName, VisibleIndex = this.Count(x => x.Visible) };
            Add(c);
            return c;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public virtual GridControl GridControl { get; set; }
        public string Name { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    public delegate void PrintInitializeEventHandler(object sender, PrintInitializeEventArgs e);
    public class PrintInitializeEventArgs : EventArgs
    {
        public PrintInitializeEventArgs(PrintingSystemBase printingSystem) { PrintingSystem = printingSystem; }
        public PrintingSystemBase PrintingSystem { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DetailMode { Default, Embedded }
    public enum GridMultiSelectMode { RowSelect, CheckBoxRowSelect }

    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowFooter { get; set; }
    }
    public class GridOptionsPrint
    {
        public bool PrintFooter { get; set; } = true;
        public bool UsePrintStyles { get; set; }
        public bool AutoWidth { get; set; } = true;
        public bool ExpandAllDetails { get; set; }
        public bool ExpandAllGroups { get; set; } = true;
        public bool PrintDetails { get; set; }
    }
    public class GridOptionsBehavior
    {
        public bool AutoPopulateColumns { get; set; } = true;
    }
    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public DetailMode DetailMode { get; set; }
        public bool AllowZoomDetail { get; set; }
        public bool AutoZoomDetail { get; set; }
    }
    /// <summary>CheckBoxRowSelect adds a check-box column; the checked rows are the selection.</summary>
    public class GridOptionsSelection
    {
        internal Action Changed;
        GridMultiSelectMode mode;
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get => mode; set { mode = value; Changed?.Invoke(); } }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>
    /// Rows of the data source, grouped by the columns with a GroupIndex. Row handles: data rows are 0..DataRowCount-1
    /// in display order; group rows are -1, -2, … Columns that are Visible and not grouped are shown, by VisibleIndex.
    /// </summary>
    public class GridView : BaseView
    {
        // Its own BindingContext: binding the detail lists creates the form's one on the first selection change, which
        // would otherwise rebind this grid and move its current cell mid-click, losing that click's check.
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersWidth = 24, BackgroundColor = SystemColors.Window,
            BindingContext = new BindingContext(),
        };
        readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Height = 22, Visible = false };
        readonly TabControl details = new TabControl { Dock = DockStyle.Bottom, Height = 160, Visible = false };
        readonly HashSet<int> marked = new HashSet<int>();   // checked rows, by list index
        IList list;
        int[] order = new int[0];                 // data row handle -> list index
        internal readonly List<Views.Grid.ViewInfo.GroupRow> Groups = new List<Views.Grid.ViewInfo.GroupRow>();
        Views.Grid.ViewInfo.GroupRow root = new Views.Grid.ViewInfo.GroupRow();
        List<int> shown = new List<int>();        // handles of the grid's rows
        int sortLock;
        bool filling, pending;
        object boundSource;
        IBindingList watched;                     // the bound list, whose added and removed rows the view follows

        public GridView()
        {
            Columns.Changed = Changed;
            GroupSummary.Changed = Changed;
            OptionsSelection.Changed = Changed;
            grid.CellFormatting += OnCellFormatting;
            grid.CellValueChanged += OnCellValueChanged;
            grid.CurrentCellDirtyStateChanged += (s, e) => { if (grid.CurrentCell is DataGridViewCheckBoxCell) grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            grid.RowPostPaint += (s, e) => { if (e.RowIndex < shown.Count && shown[e.RowIndex] < 0) Views.Grid.ViewInfo.GroupRow.Paint(this, Group(shown[e.RowIndex]), grid.Font, e); };
            grid.CellClick += (s, e) => { if (e.RowIndex >= 0 && shown[e.RowIndex] < 0) { var g = Group(shown[e.RowIndex]); g.Expanded = !g.Expanded; Show(); } };
            grid.SelectionChanged += (s, e) => ShowDetails();
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.Scroll += (s, e) => footer.Invalidate();
            grid.ColumnWidthChanged += (s, e) => footer.Invalidate();
            footer.Paint += PaintFooter;
            grid.HandleCreated += (s, e) => Rebuild();
        }

        public override void BeginInit() => BeginSort();
        public override void EndInit() => EndSort();

        public override GridControl GridControl
        {
            get => base.GridControl;
            set
            {
                base.GridControl = value;
                if (value == null || grid.Parent == value) return;
                value.Controls.Add(grid);
                value.Controls.Add(details);
                value.Controls.Add(footer);
                Build();
            }
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public ItemList<GridSummaryItem> GroupSummary { get; } = new ItemList<GridSummaryItem>();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public BorderStyles BorderStyle { get => grid.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Flat; set => grid.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        public event RowStyleEventHandler RowStyle;
        public event PrintInitializeEventHandler PrintInitialize;

        bool CheckMode => OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect;
        internal List<GridColumn> VisibleColumns => Columns.Where(c => c.Visible && c.GroupIndex < 0)
            .OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ThenBy(c => Columns.IndexOf(c)).ToList();
        internal Views.Grid.ViewInfo.GroupRow Group(int handle) => Groups[-handle - 1];

        #region Data and grouping

        internal void Changed() { if (sortLock == 0) Build(); }
        public void BeginSort() => sortLock++;
        public void EndSort() { if (--sortLock == 0) Build(); }
        public void ClearGrouping()
        {
            BeginSort();
            foreach (var c in Columns) c.GroupIndex = -1;
            EndSort();
        }

        internal void Build()
        {
            if (sortLock > 0) return;
            object source = GridControl?.DataSource;
            if (source is DataSet ds) source = ds.Tables.Count > 0 ? ds.Tables[0] : null;
            bool rebound = source != boundSource;  // columns are populated when a source is bound, not when they are cleared
            if (rebound) marked.Clear();
            boundSource = source;
            list = source == null ? null : ListBindingHelper.GetList(source) as IList;
            pending = false;
            if (!ReferenceEquals(watched, list))
            {
                if (watched != null) watched.ListChanged -= ListChanged;
                watched = list as IBindingList;
                if (watched != null) watched.ListChanged += ListChanged;
            }
            var props = list == null ? new PropertyDescriptorCollection(null) : ListBindingHelper.GetListItemProperties(list);
            sortLock++;
            if (rebound && Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns)
                foreach (PropertyDescriptor p in props)
                    if (!typeof(IList).IsAssignableFrom(p.PropertyType)) Columns.Add(new GridColumn { FieldName = p.Name, Visible = true });
            foreach (var c in Columns) { c.View = this; c.Property = c.FieldName == null ? null : props.Find(c.FieldName, true); }
            sortLock--;

            var grouping = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList();
            IEnumerable<int> rows = Enumerable.Range(0, list?.Count ?? 0);
            if (grouping.Count > 0)
            {
                var sorted = rows.OrderBy(i => Value(i, grouping[0]), ValueComparer.Instance);
                foreach (var c in grouping.Skip(1)) { var col = c; sorted = sorted.ThenBy(i => Value(i, col), ValueComparer.Instance); }
                rows = sorted;
            }
            order = rows.ToArray();
            var expanded = new HashSet<string>(Groups.Where(g => g.Expanded).Select(g => g.Key));
            Groups.Clear();
            root = new Views.Grid.ViewInfo.GroupRow();
            AddGroups(root, grouping, 0, 0, order.Length, "", expanded);
            Show();
        }

        /// <summary>Rows added to, removed from or moved in the bound list show at the next pass of the message loop.</summary>
        void ListChanged(object sender, ListChangedEventArgs e)
        {
            // In this stub a value changed inside an existing item (ItemChanged) or a property
            // descriptor change does not refresh the grid. Only added, removed and moved rows and
            // Reset do. The DevExpress grid also follows item changes and redraws the edited row.
            if (pending || e.ListChangedType >= ListChangedType.ItemChanged) return;
            pending = true;
            if (grid.IsHandleCreated) grid.BeginInvoke((Action)Rebuild);
        }

        void Rebuild() { if (pending) Build(); }

        void AddGroups(Views.Grid.ViewInfo.GroupRow parent, List<GridColumn> grouping, int level, int from, int to, string key, HashSet<string> expanded)
        {
            if (level == grouping.Count) { for (int h = from; h < to; h++) parent.Children.Add(h); return; }
            var col = grouping[level];
            for (int start = from; start < to;)
            {
                object v = Value(order[start], col);
                int end = start + 1;
                while (end < to && ValueComparer.Instance.Compare(Value(order[end], col), v) == 0) end++;
                var g = new Views.Grid.ViewInfo.GroupRow { Column = col, Value = v, Level = level, FirstData = start, DataCount = end - start, Key = key + "\u0001" + v };
                g.Expanded = expanded.Contains(g.Key);
                Groups.Add(g);
                parent.Children.Add(-Groups.Count);
                AddGroups(g, grouping, level + 1, start, end, g.Key, expanded);
                start = end;
            }
        }

        object Value(int listIndex, GridColumn c) => c.Property?.GetValue(list[listIndex]);

        /// <summary>Handles in display order; with all set, group rows are treated as expanded.</summary>
        internal List<int> Rows(bool all)
        {
            var result = new List<int>();
            void Walk(Views.Grid.ViewInfo.GroupRow g)
            {
                foreach (int h in g.Children)
                {
                    result.Add(h);
                    if (h < 0 && (all || Group(h).Expanded)) Walk(Group(h));
                }
            }
            Walk(root);
            return result;
        }

        internal string GroupText(Views.Grid.ViewInfo.GroupRow g)
        {
            var text = g.Column.Caption + ": " + g.Column.DisplayFormat.Format(g.Value);
            var sums = GroupSummary.Select(s => s.Text(Enumerable.Range(g.FirstData, g.DataCount).Select(h => GetRowCellValue(h, s.FieldName)))).ToList();
            return sums.Count == 0 ? text : text + " (" + string.Join(", ", sums) + ")";
        }

        internal string DisplayText(int handle, GridColumn c) => c.DisplayFormat.Format(GetRowCellValue(handle, c));

        #endregion

        #region Showing

        void Show()
        {
            if (GridControl == null) return;
            filling = true;
            grid.SuspendLayout();
            grid.Rows.Clear();
            grid.Columns.Clear();
            // OptionsSelection.MultiSelect is never read in this stub, so several rows can always
            // be selected. In DevExpress MultiSelect is false by default, and the view then keeps
            // only one row selected.
            grid.MultiSelect = true;
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if (CheckMode) grid.Columns.Add(new DataGridViewCheckBoxColumn { Width = 30, FillWeight = 30, Frozen = true, HeaderText = "" });
            foreach (var c in VisibleColumns)
            {
                var type = Nullable.GetUnderlyingType(c.Property?.PropertyType ?? typeof(object)) ?? c.Property?.PropertyType ?? typeof(object);
                DataGridViewColumn col = type == typeof(bool) ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                col.HeaderText = c.Caption;
                col.Width = c.Width;
                col.FillWeight = Math.Max(c.Width, 1);
                col.ValueType = type;
                col.Tag = c;
                // Header clicks never sort in this stub; rows keep the list's order, or the
                // grouping order. A DevExpress grid sorts on a header click by default.
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                col.ReadOnly = !c.OptionsColumn.AllowEdit || c.Property == null || c.Property.IsReadOnly;
                grid.Columns.Add(col);
            }
            shown = grid.Columns.Count == 0 ? new List<int>() : Rows(false);   // a grid with no columns shows no rows
            var rows = new List<DataGridViewRow>();
            foreach (int h in shown)
            {
                var row = new DataGridViewRow();
                row.CreateCells(grid);
                for (int i = 0; i < grid.Columns.Count; i++)
                    row.Cells[i].Value = h < 0 ? null : grid.Columns[i].Tag is GridColumn c ? ToCell(GetRowCellValue(h, c)) : marked.Contains(order[h]);
                if (h < 0) row.ReadOnly = true;
                rows.Add(row);
            }
            grid.Rows.AddRange(rows.ToArray());
            grid.ResumeLayout();
            grid.ClearSelection();
            filling = false;
            footer.Visible = OptionsView.ShowFooter;
            footer.Invalidate();
            ShowDetails();
        }

        static object ToCell(object v) => v is DBNull ? null : v;

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= shown.Count) return;
            int h = shown[e.RowIndex];
            if (h >= 0 && RowStyle != null)
            {
                var args = new RowStyleEventArgs(h);
                RowStyle(this, args);
                if (!args.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = args.Appearance.BackColor;
            }
            if (h >= 0 && grid.Columns[e.ColumnIndex].Tag is GridColumn c && !string.IsNullOrEmpty(c.DisplayFormat.FormatString) && !(grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn))
            {
                e.Value = c.DisplayFormat.Format(e.Value);
                e.FormattingApplied = true;
            }
        }

        void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (filling || e.RowIndex < 0 || shown[e.RowIndex] < 0) return;
            int h = shown[e.RowIndex];
            object v = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (grid.Columns[e.ColumnIndex].Tag is GridColumn c) Store(h, c, v);
            else if (true.Equals(v)) marked.Add(order[h]);
            else marked.Remove(order[h]);
        }

        void Store(int handle, GridColumn c, object value)
        {
            var item = list[order[handle]];
            c.Property?.SetValue(item, value ?? DBNull.Value);
            (item as IEditableObject)?.EndEdit();
        }

        void PaintFooter(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Control);
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                if (!(grid.Columns[i].Tag is GridColumn c) || c.Summary.Count == 0) continue;
                var r = grid.GetColumnDisplayRectangle(i, false);
                if (r.Width == 0) continue;
                TextRenderer.DrawText(e.Graphics, FooterText(c), grid.Font, new Rectangle(r.X, 3, r.Width, footer.Height - 3), SystemColors.ControlText, TextFormatFlags.EndEllipsis);
            }
        }

        internal string FooterText(GridColumn c) => string.Join(" ", c.Summary.Select(s => s.Text(Enumerable.Range(0, order.Length).Select(h => GetRowCellValue(h, s.FieldName ?? c.FieldName)))));

        /// <summary>Master–detail: under the grid, a tab per relation of the bound table lists the focused row's child rows.</summary>
        void ShowDetails()
        {
            var row = grid.CurrentRow == null || grid.CurrentRow.Index >= shown.Count ? null : GetRow(shown[grid.CurrentRow.Index]) as DataRowView;
            var relations = (list as DataView)?.Table.ChildRelations.Cast<DataRelation>().ToList() ?? new List<DataRelation>();
            // In this stub detail rows appear in tabs under the grid for the focused row only.
            // DetailMode, AllowZoomDetail and AutoZoomDetail are ignored. DevExpress shows a
            // master row's details inside the grid, under that row, opened with its expand button.
            details.Visible = OptionsDetail.EnableMasterViewMode && relations.Count > 0;
            if (!details.Visible) return;
            if (details.TabPages.Count != relations.Count)
            {
                details.TabPages.Clear();
                foreach (var rel in relations)
                {
                    var page = new TabPage(rel.ChildTable.TableName);
                    page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false });
                    details.TabPages.Add(page);
                }
            }
            for (int i = 0; i < relations.Count; i++)
                ((DataGridView)details.TabPages[i].Controls[0]).DataSource = row?.CreateChildView(relations[i]);
        }

        #endregion

        #region Row handles and values

        public int DataRowCount => order.Length;
        public int RowCount => Rows(false).Count;
        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < order.Length;
        public object GetRow(int rowHandle) => IsDataRow(rowHandle) ? list[order[rowHandle]] : null;
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;
        public int GetChildRowHandle(int rowHandle, int childIndex) => Group(rowHandle).Children[childIndex];
        public int GetChildRowCount(int rowHandle) => rowHandle < 0 ? Group(rowHandle).Children.Count : 0;
        public bool IsValidRowHandle(int rowHandle) => IsDataRow(rowHandle) || (rowHandle < 0 && -rowHandle <= Groups.Count);

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var c = Columns[fieldName];
            if (c != null) return GetRowCellValue(rowHandle, c);
            return IsDataRow(rowHandle) ? ListBindingHelper.GetListItemProperties(list).Find(fieldName, true)?.GetValue(GetRow(rowHandle)) : null;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (IsDataRow(rowHandle)) return column?.Property?.GetValue(list[order[rowHandle]]);
            return rowHandle < 0 && -rowHandle <= Groups.Count && Group(rowHandle).Column == column ? Group(rowHandle).Value : null;
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (!IsDataRow(rowHandle) || column == null) return;
            Store(rowHandle, column, value);
            int r = shown.IndexOf(rowHandle);
            int i = grid.Columns.Cast<DataGridViewColumn>().ToList().FindIndex(x => x.Tag == column);
            if (r < 0 || i < 0) return;
            filling = true;
            grid.Rows[r].Cells[i].Value = ToCell(GetRowCellValue(rowHandle, column));
            filling = false;
        }

        public void PostEditor() => grid.EndEdit();

        public void ExpandAllGroups()
        {
            foreach (var g in Groups) g.Expanded = true;
            Show();
        }

        public void BestFitColumns()
        {
            if (OptionsView.ColumnAutoWidth) return;
            grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            BeginSort();
            foreach (DataGridViewColumn col in grid.Columns)
                if (col.Tag is GridColumn c) c.Width = col.Width;
            EndSort();
        }

        #endregion

        #region Selection and clipboard

        /// <summary>The selected data rows (with CheckBoxRowSelect: the checked ones), in display order.</summary>
        public int[] GetSelectedRows()
        {
            if (CheckMode) return Enumerable.Range(0, order.Length).Where(h => marked.Contains(order[h])).ToArray();
            return grid.SelectedRows.Cast<DataGridViewRow>().Select(r => shown[r.Index]).Where(IsDataRow).OrderBy(h => h).ToArray();
        }

        public void SelectAll()
        {
            if (CheckMode) { foreach (int i in order) marked.Add(i); Show(); }
            else grid.SelectAll();
        }

        public void ClearSelection()
        {
            if (CheckMode && marked.Count > 0) { marked.Clear(); Show(); }
            grid.ClearSelection();
        }

        /// <summary>Copies the selected rows as tab-separated text, with the column captions first.</summary>
        public void CopyToClipboard()
        {
            var rows = GetSelectedRows();
            if (rows.Length == 0) return;
            var cols = VisibleColumns;
            var text = new StringBuilder(string.Join("\t", cols.Select(c => c.Caption))).AppendLine();
            foreach (int h in rows) text.AppendLine(string.Join("\t", cols.Select(c => DisplayText(h, c))));
            Clipboard.SetText(text.ToString());
        }

        #endregion

        #region Print and export

        public void ShowPrintPreview()
        {
            var ps = new PrintingSystemBase();
            PrintInitialize?.Invoke(this, new PrintInitializeEventArgs(ps));
            Views.Layout.GridPrintPreview.Show(this, ps.PageSettings);
        }

        public void ExportToXlsx(string filePath) => Export.GridExport.Save(this, filePath);

        #endregion
    }

    /// <summary>Orders grid values: nulls first, then by the values' own ordering, else by text.</summary>
    internal class ValueComparer : IComparer<object>
    {
        public static readonly ValueComparer Instance = new ValueComparer();
        public int Compare(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb) return na == nb ? 0 : na ? -1 : 1;
            if (a.GetType() == b.GetType() && a is IComparable ca) return ca.CompareTo(b);
            return string.CompareOrdinal(a.ToString(), b.ToString());
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>A group row of the view: its column and value, its children (row handles) and expanded state.</summary>
    internal class GroupRow
    {
        public GridColumn Column;
        public object Value;
        public int Level, FirstData, DataCount;
        public string Key;
        public bool Expanded;
        public readonly List<int> Children = new List<int>();

        /// <summary>Draws a group row across the grid: [+]/[-], indentation by level, caption and group summaries.</summary>
        public static void Paint(GridView view, GroupRow g, Font font, DataGridViewRowPostPaintEventArgs e)
        {
            var r = e.RowBounds;
            using (var back = new SolidBrush(Color.FromArgb(230, 234, 240))) e.Graphics.FillRectangle(back, r);
            var text = (g.Expanded ? "[-] " : "[+] ") + view.GroupText(g);
            using (var bold = new Font(font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, text, bold, new Rectangle(r.X + 4 + g.Level * 16, r.Y, r.Width, r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>Lays the view out on pages (1/100 inch a pixel) as a table: captions, then its rows (groups expanded
    /// per OptionsPrint), then the footer; and shows the pages in a preview window (no printer needed).</summary>
    internal static class GridPrintPreview
    {
        static readonly Dictionary<PaperKind, Size> Papers = new Dictionary<PaperKind, Size>
        { { PaperKind.Letter, new Size(850, 1100) }, { PaperKind.Legal, new Size(850, 1400) }, { PaperKind.Ledger, new Size(1700, 1100) }, { PaperKind.A4, new Size(827, 1169) } };

        public static void Show(GridView view, XtraPageSettings settings)
        {
            // This stub knows only four paper sizes, and any other PaperKind is laid out as
            // Letter. DevExpress uses the size of the chosen paper kind.
            var size = Papers.TryGetValue(settings.PaperKind, out var paper) ? paper : Papers[PaperKind.Letter];
            if (settings.Landscape) size = new Size(size.Height, size.Width);
            var margins = Rectangle.FromLTRB(settings.LeftMargin, settings.TopMargin, size.Width - settings.RightMargin, size.Height - settings.BottomMargin);
            // The preview in this stub prints no detail rows, whatever PrintDetails or
            // ExpandAllDetails say, and ignores UsePrintStyles. DevExpress prints the details when
            // those options ask for them.
            var rows = view.Rows(view.OptionsPrint.ExpandAllGroups);
            var pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
            int next = 0;
            do
            {
                var page = new Bitmap(size.Width, size.Height);
                using (var g = Graphics.FromImage(page)) { g.Clear(Color.White); next = Print(view, g, margins, rows, next); }
                pages.Controls.Add(new PictureBox { Image = page, Size = page.Size, Margin = new System.Windows.Forms.Padding(10) });
            } while (next < rows.Count);
            using (var form = new Form { Text = "Vista preliminar", Width = 900, Height = 700, StartPosition = FormStartPosition.CenterScreen })
            {
                form.Controls.Add(pages);
                form.ShowDialog();
            }
        }

        /// <summary>Prints rows from next on one page; returns the first row left for the next page.</summary>
        static int Print(GridView view, Graphics g, Rectangle m, List<int> rows, int next)
        {
            var cols = view.VisibleColumns;
            var font = SystemFonts.DefaultFont;
            float lh = font.GetHeight(g) + 4, y = m.Top;
            float total = Math.Max(cols.Sum(c => c.Width), 1), scale = view.OptionsPrint.AutoWidth ? m.Width / total : 1;
            using (var bold = new Font(font, FontStyle.Bold))
            {
                void Line(IEnumerable<string> cells, Font f)
                {
                    float x = m.Left;
                    foreach (var (c, text) in cols.Zip(cells, (c, t) => (c, t)))
                    {
                        g.DrawString(text, f, Brushes.Black, new RectangleF(x, y, c.Width * scale, lh));
                        x += c.Width * scale;
                    }
                    g.DrawLine(Pens.Gray, m.Left, y + lh - 1, m.Left + total * scale, y + lh - 1);
                    y += lh;
                }
                Line(cols.Select(c => c.Caption), bold);
                for (; next < rows.Count && y + lh <= m.Bottom; next++)
                {
                    int h = rows[next];
                    if (h < 0) { g.DrawString(view.GroupText(view.Group(h)), bold, Brushes.Black, m.Left + view.Group(h).Level * 12, y); y += lh; }
                    else Line(cols.Select(c => view.DisplayText(h, c)), font);
                }
                if (next == rows.Count && view.OptionsView.ShowFooter && view.OptionsPrint.PrintFooter) Line(cols.Select(view.FooterText), bold);
            }
            return next;
        }
    }
}

namespace DevExpress.XtraGrid.Export
{
    /// <summary>Writes what a view shows to an Excel workbook through ClosedXML (also under an .xls name).</summary>
    internal static class GridExport
    {
        public static void Save(GridView view, string path)
        {
            var cols = view.VisibleColumns;
            var sheet = new List<object[]> { cols.Select(c => (object)c.Caption).ToArray() };
            var bold = new HashSet<int> { 0 };
            foreach (int h in view.Rows(view.OptionsPrint.ExpandAllGroups))
            {
                if (h < 0) { bold.Add(sheet.Count); sheet.Add(new object[] { new string(' ', view.Group(h).Level * 2) + view.GroupText(view.Group(h)) }); continue; }
                sheet.Add(cols.Select(c => string.IsNullOrEmpty(c.DisplayFormat.FormatString) ? view.GetRowCellValue(h, c) : view.DisplayText(h, c)).ToArray());
                if (view.OptionsPrint.PrintDetails && view.GetRow(h) is DataRowView row)
                    foreach (DataRelation rel in row.Row.Table.ChildRelations)
                    {
                        var children = row.CreateChildView(rel);
                        if (children.Count == 0) continue;
                        bold.Add(sheet.Count);
                        sheet.Add(new object[] { null }.Concat(rel.ChildTable.Columns.Cast<DataColumn>().Select(c => (object)c.ColumnName)).ToArray());
                        foreach (DataRowView child in children) sheet.Add(new object[] { null }.Concat(child.Row.ItemArray).ToArray());
                    }
            }
            if (view.OptionsView.ShowFooter && view.OptionsPrint.PrintFooter) { bold.Add(sheet.Count); sheet.Add(cols.Select(c => (object)view.FooterText(c)).ToArray()); }
            Save(path, "Sheet", sheet, bold);
        }

        public static void Save(string path, string sheetName, List<object[]> rows, HashSet<int> boldRows)
        {
            using (var book = new XLWorkbook())
            {
                var ws = book.Worksheets.Add(sheetName);
                for (int r = 0; r < rows.Count; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                    {
                        var cell = ws.Cell(r + 1, c + 1);
                        var v = rows[r][c];
                        if (v is string s) cell.SetValue(s);
                        else if (v != null && !(v is DBNull)) cell.Value = v;
                        if (v is DateTime d) cell.Style.DateFormat.Format = d.TimeOfDay == TimeSpan.Zero ? "dd/MM/yyyy" : "dd/MM/yyyy HH:mm:ss";
                        if (boldRows.Contains(r)) cell.Style.Font.Bold = true;
                    }
                ws.Columns().AdjustToContents();
                using (var file = File.Create(path)) book.SaveAs(file);
            }
        }
    }
}
