// Stand-in for DevExpress XtraLayout and XtraTab (not served by any registry), on System.Windows.Forms.
// Written from the project's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    /// <summary>
    /// Only two of the library's visibility values exist here, while DevExpress also has
    /// OnlyInCustomization and OnlyInRuntime. In this stub any value other than Never shows both
    /// the item's control and its caption label.
    /// </summary>
    public enum LayoutVisibility { Always, Never }
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left, Right, Top, Bottom;
    }
}

namespace DevExpress.XtraLayout
{
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        LayoutVisibility visibility;
        internal LayoutControl Owner;
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public string Text { get; set; }
        public bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        public LayoutVisibility Visibility { get => visibility; set { visibility = value; Owner?.PerformLayout(); } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Holds one control, with its caption (Text) on the left when TextVisible.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        internal Label Label;
        public Control Control { get; set; }
    }

    public class EmptySpaceItem : BaseLayoutItem { }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public ItemList<BaseLayoutItem> Items { get; } = new ItemList<BaseLayoutItem>();
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        /// <summary>
        /// This stub draws no group frame or caption, so GroupBordersVisible and
        /// EnableIndentsWithoutBorders change nothing. In DevExpress, a group with visible borders
        /// shows a frame and caption around its items. Here a nested group only shifts its items by
        /// its Location plus its Padding.
        /// </summary>
        public bool GroupBordersVisible { get; set; } = true;
        public Utils.Padding Padding { get; set; }
    }

    public class OptionsView
    {
        public bool UseDefaultDragAndDropRendering { get; set; }
    }

    /// <summary>Places each item's control at the item's bounds, scaled to the control's size: widths grow
    /// in proportion, and the extra height goes to the items taller than one line (grids, lists).</summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        public LayoutControlGroup Root { get; set; }
        public OptionsView OptionsView { get; } = new OptionsView();
        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }

        IEnumerable<(BaseLayoutItem item, Rectangle bounds)> Flatten(LayoutControlGroup group, Point offset)
        {
            foreach (var item in group.Items)
            {
                item.Owner = this;
                var r = new Rectangle(item.Location + (Size)offset, item.Size);
                if (item is LayoutControlGroup g)
                    foreach (var inner in Flatten(g, new Point(r.X + g.Padding.Left, r.Y + g.Padding.Top))) yield return inner;
                else yield return (item, r);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (Root == null) return;
            var items = Flatten(Root, new Point(Root.Padding.Left, Root.Padding.Top)).ToList();
            if (items.Count == 0) return;
            var root = Root.Size.IsEmpty ? new Size(items.Max(i => i.bounds.Right), items.Max(i => i.bounds.Bottom)) : Root.Size;
            double sx = root.Width > 0 ? (double)ClientSize.Width / root.Width : 1;
            int extra = ClientSize.Height - root.Height;
            var stretch = items.Where(i => i.bounds.Height > 30).Select(i => (i.bounds.Top, i.bounds.Bottom)).OrderBy(s => s.Top).ToList();
            var merged = new List<(int Top, int Bottom)>();
            foreach (var s in stretch)
                if (merged.Count > 0 && s.Top <= merged[merged.Count - 1].Bottom) merged[merged.Count - 1] = (merged[merged.Count - 1].Top, Math.Max(merged[merged.Count - 1].Bottom, s.Bottom));
                else merged.Add(s);
            double total = merged.Sum(m => m.Bottom - m.Top);
            Func<int, int> y = v => total <= 0 ? v : v + (int)(extra * merged.Sum(m => Math.Min(Math.Max(v - m.Top, 0), m.Bottom - m.Top)) / total);
            foreach (var (item, b) in items)
            {
                if (!(item is LayoutControlItem ci) || ci.Control == null) continue;
                bool visible = item.Visibility != LayoutVisibility.Never;
                var r = Rectangle.FromLTRB((int)(b.Left * sx), y(b.Top), (int)(b.Right * sx), y(b.Bottom));
                bool caption = item.TextVisible && !string.IsNullOrEmpty(item.Text);
                if (caption && ci.Label == null) Controls.Add(ci.Label = new Label { AutoEllipsis = true });
                if (ci.Label != null)
                {
                    ci.Label.Visible = caption && visible;
                    int w = item.TextSize.Width > 0 ? item.TextSize.Width : TextRenderer.MeasureText(item.Text ?? "", Font).Width + 6;
                    ci.Label.Text = item.Text;
                    ci.Label.Bounds = new Rectangle(r.X, r.Y + 3, w, Math.Min(r.Height, 20));
                    if (caption) r = Rectangle.FromLTRB(r.X + w, r.Y, r.Right, r.Bottom);
                }
                if (ci.Control.Parent != this) Controls.Add(ci.Control);
                ci.Control.Visible = visible;
                ci.Control.Bounds = Rectangle.Inflate(r, -2, -2);
            }
        }
    }
}

namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    /// <summary>A tab page that can be hidden (PageVisible) without leaving its control's page list.</summary>
    public class XtraTabPage : TabPage
    {
        bool pageVisible = true;
        internal XtraTabControl Owner;
        public bool PageVisible { get => pageVisible; set { pageVisible = value; Owner?.ShowPages(); } }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage previous;
        public XtraTabControl() { TabPages.Changed = ShowPages; }
        public new ItemList<XtraTabPage> TabPages { get; } = new ItemList<XtraTabPage>();
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
        public event TabPageChangedEventHandler SelectedPageChanged;

        internal void ShowPages()
        {
            int shown = 0;
            foreach (var page in TabPages)
            {
                page.Owner = this;
                bool present = base.TabPages.Contains(page);
                if (page.PageVisible && !present) base.TabPages.Insert(shown, page);
                else if (!page.PageVisible && present) base.TabPages.Remove(page);
                if (page.PageVisible) shown++;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var page = SelectedTabPage;
            if (page == previous) return;
            var prev = previous;
            previous = page;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, page));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
