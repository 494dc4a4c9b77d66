// Stand-in for DevExpress XtraBars and its Ribbon (not served by any registry): pages, groups and bar items drawn
// with System.Windows.Forms tab pages and tool strips. Written from the project's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never }
    public enum BarItemLinkAlignment { Default, Left, Right }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public int LargeImageIndex { get; set; } = -1;
        public DefaultBoolean AllowGlyphSkinning { get; set; }
    }

    /// <summary>Holds the items of a ribbon; items built in code with (manager, caption) join it.</summary>
    public class BarManager : Component
    {
        public ItemList<BarItem> Items { get; } = new ItemList<BarItem>();
    }

    /// <summary>A command. Each place that links it gets its own button (ribbon) or menu item, kept in step with
    /// the caption, enabled state and visibility; a click on any of them raises ItemClick.</summary>
    [DesignTimeVisible(false)]
    public class BarItem : Component
    {
        static readonly ToolTip Tips = new ToolTip();
        readonly List<object> views = new List<object>();
        string caption;
        bool enabled = true;
        BarItemVisibility visibility;
        RibbonItemStyles ribbonStyle;
        SuperToolTip superTip;
        ImageCollection largeImages;

        public BarItem() { }
        public BarItem(BarManager manager, string caption) { Caption = caption; manager?.Items.Add(this); }

        public string Name { get; set; }
        public int Id { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public RibbonItemStyles RibbonStyle { get => ribbonStyle; set { ribbonStyle = value; Update(); } }
        public string Caption { get => caption; set { caption = value; Update(); } }
        public bool Enabled { get => enabled; set { enabled = value; Update(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; Update(); } }
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; Update(); } }
        public event ItemClickEventHandler ItemClick;

        void Update()
        {
            views.RemoveAll(v => v is Control c ? c.IsDisposed : ((ToolStripItem)v).IsDisposed);
            string tip = superTip?.ToString() ?? caption;
            foreach (var v in views)
                if (v is ToolStripItem t)
                {
                    t.Text = caption; t.Enabled = enabled; t.Visible = visibility != BarItemVisibility.Never; t.ToolTipText = tip;
                }
                else if (v is Control c)
                {
                    c.Text = caption + (this is BarSubItem ? " ▾" : ""); c.Enabled = enabled; c.Visible = visibility != BarItemVisibility.Never; Tips.SetToolTip(c, tip);
                    if (c is Button b) Fit(b);
                }
        }

        /// <summary>The entry that shows this item in a menu or a status line.</summary>
        internal ToolStripItem View()
        {
            var v = NewView();
            if (ImageOptions.Image != null) v.Image = ImageOptions.Image;
            v.Click += (s, e) => Clicked(v);
            views.Add(v);
            Update();
            return v;
        }

        protected virtual ToolStripItem NewView() => new ToolStripMenuItem();

        /// <summary>The button that shows this item in a ribbon group: large (image above the caption) or small.</summary>
        internal Button Button(ImageCollection largeImages)
        {
            this.largeImages = largeImages;
            var b = new Button { FlatStyle = FlatStyle.Flat, Image = ImageOptions.Image, Tag = this };
            b.FlatAppearance.BorderSize = 0;
            b.Click += (s, e) => Clicked(b);
            views.Add(b);
            Update();
            return b;
        }

        /// <summary>Sizes the button to its caption and style, and lays its group out again (the caption or style
        /// may come after the item joined the group).</summary>
        void Fit(Button b)
        {
            bool large = RibbonStyle == RibbonItemStyles.Large;
            if (large && b.Image == null) b.Image = largeImages?.Get(ImageOptions.LargeImageIndex) ?? new Bitmap(32, 32);
            b.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            b.TextAlign = large ? ContentAlignment.BottomCenter : ContentAlignment.MiddleLeft;
            int w = TextRenderer.MeasureText(b.Text ?? "", b.Font).Width + 14;
            b.Size = large ? new Size(Math.Max(w, 56), 70) : new Size(w, 23);
            if (b.Parent is GroupBox box) RibbonControl.Arrange(box);
        }

        protected virtual void Clicked(object view) => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : base(manager, caption) { }
    }

    public class BarLargeButtonItem : BarButtonItem
    {
        public BarLargeButtonItem() { RibbonStyle = RibbonItemStyles.Large; }
    }

    public class BarStaticItem : BarItem
    {
        protected override ToolStripItem NewView() => new ToolStripLabel();
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    /// <summary>A drop-down of items; its menu is rebuilt each time it opens, so items added later show too.</summary>
    public class BarSubItem : BarItem
    {
        public ItemList<LinkPersistInfo> LinksPersistInfo { get; } = new ItemList<LinkPersistInfo>();
        public void AddItem(BarItem item) => LinksPersistInfo.Add(new LinkPersistInfo(item));
        protected override ToolStripItem NewView()
        {
            var v = new ToolStripMenuItem();
            v.DropDownItems.Add("");
            v.DropDownOpening += (s, e) => XtraTreeList.MenuTree.Fill(v.DropDownItems, LinksPersistInfo.Select(l => l.Item));
            return v;
        }
        /// <summary>In a ribbon the button opens the menu; in a menu the entry opens it by itself.</summary>
        protected override void Clicked(object view)
        {
            if (!(view is Control button)) return;
            var menu = new ContextMenuStrip();
            XtraTreeList.MenuTree.Fill(menu.Items, LinksPersistInfo.Select(l => l.Item));
            menu.Show(button, 0, button.Height);
        }
    }

    /// <summary>A context menu of item links (the ribbon's application-button menu).</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container?.Add(this); }
        public string Name { get; set; }
        public RibbonControl Ribbon { get; set; }
        public ItemList<BarItem> ItemLinks { get; } = new ItemList<BarItem>();
        internal void ShowPopup(Control control, Point location)
        {
            var menu = new ContextMenuStrip();
            XtraTreeList.MenuTree.Fill(menu.Items, ItemLinks);
            menu.Show(control, location);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraTreeList
{
    /// <summary>Builds the nested menus of item links (sub-items open their own menus when shown).</summary>
    internal static class MenuTree
    {
        /// <summary>Fills a menu with the links, dropping the items shown before.</summary>
        public static void Fill(ToolStripItemCollection menu, IEnumerable<XtraBars.BarItem> links)
        {
            foreach (var old in menu.Cast<ToolStripItem>().ToList()) old.Dispose();
            menu.Clear();
            foreach (var item in links) menu.Add(item.View());
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonItemStyles { Default, Large, SmallWithText }

    public class RibbonPageGroup : Component
    {
        internal RibbonPage Page;
        string text;
        public RibbonPageGroup() { ItemLinks.Changed = () => Page?.Ribbon?.Rebuild(); }
        public string Name { get; set; }
        public string Text { get => text; set { text = value; Page?.Ribbon?.Rebuild(); } }
        public ItemList<BarItem> ItemLinks { get; } = new ItemList<BarItem>();
    }

    public class RibbonPage : Component
    {
        internal RibbonControl Ribbon;
        string text;
        public RibbonPage() { Groups.Changed = () => Ribbon?.Rebuild(); }
        public string Name { get; set; }
        public string Text { get => text; set { text = value; Ribbon?.Rebuild(); } }
        public ItemList<RibbonPageGroup> Groups { get; } = new ItemList<RibbonPageGroup>();
    }

    public class RibbonSearchEditItem : BarItem
    {
        public BarItemLinkAlignment Alignment { get; set; }
        public int EditWidth { get; set; }
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
    }

    /// <summary>The ribbon: an application button (opens ApplicationButtonDropDownControl) beside a tab per page;
    /// each page shows its groups as captioned tool strips of the linked items.</summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        readonly Button appButton = new Button { Dock = DockStyle.Left, Width = 48, FlatStyle = FlatStyle.Flat, Text = "☰" };
        int initializing;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 143;
            Pages.Changed = Rebuild;
            appButton.Click += (s, e) => ApplicationButtonDropDownControl?.ShowPopup(appButton, new Point(0, appButton.Height));
            Controls.Add(tabs);
            Controls.Add(appButton);
        }

        public BarManager Manager { get; } = new BarManager();
        public ItemList<BarItem> Items => Manager.Items;
        public ItemList<RibbonPage> Pages { get; } = new ItemList<RibbonPage>();
        public PopupMenu ApplicationButtonDropDownControl { get; set; }
        public BarItemImageOptions ApplicationButtonImageOptions { get; } = new BarItemImageOptions();
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public RibbonSearchEditItem SearchEditItem { get; } = new RibbonSearchEditItem();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public int MaxItemId { get; set; }
        public ImageCollection LargeImages { get; set; }

        public void BeginInit() => initializing++;
        public void EndInit() { if (--initializing == 0) Rebuild(); }

        internal void Rebuild()
        {
            if (initializing > 0) return;
            appButton.Image = ApplicationButtonImageOptions.Image;
            int selected = tabs.SelectedIndex;
            tabs.SuspendLayout();
            foreach (var old in tabs.TabPages.Cast<TabPage>().ToList()) old.Dispose();
            tabs.TabPages.Clear();
            foreach (var page in Pages)
            {
                page.Ribbon = this;
                var tab = new TabPage(page.Text);
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
                foreach (var group in page.Groups)
                {
                    group.Page = page;
                    var box = new GroupBox { Text = group.Text, Height = 96 };
                    foreach (var item in group.ItemLinks) box.Controls.Add(item.Button(LargeImages));
                    Arrange(box);
                    flow.Controls.Add(box);
                }
                tab.Controls.Add(flow);
                tabs.TabPages.Add(tab);
            }
            if (selected >= 0 && selected < tabs.TabCount) tabs.SelectedIndex = selected;
            tabs.ResumeLayout();
        }

        /// <summary>Places a group's shown buttons: a column per large item; small items stack three to a column.</summary>
        internal static void Arrange(GroupBox box)
        {
            int x = 4, rows = 0, width = 0;
            foreach (Button b in box.Controls)
            {
                var item = (BarItem)b.Tag;
                if (item.Visibility == BarItemVisibility.Never) continue;
                bool large = item.RibbonStyle == RibbonItemStyles.Large;
                if (large || rows == 3) { x += width; rows = 0; width = 0; }
                b.Location = new Point(x, 16 + rows * 24);
                if (large) x += b.Width + 2; else { rows++; width = Math.Max(width, b.Width + 2); }
            }
            box.Width = Math.Max(x + width, TextRenderer.MeasureText(box.Text ?? "", box.Font).Width) + 8;
        }
    }

    /// <summary>The status line under a ribbon form: shows its item links (e.g. the form name).</summary>
    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar() { ItemLinks.Changed = () => XtraTreeList.MenuTree.Fill(Items, ItemLinks); }
        public RibbonControl Ribbon { get; set; }
        public ItemList<BarItem> ItemLinks { get; } = new ItemList<BarItem>();
    }

    /// <summary>Base of the ribbon forms.</summary>
    public class RibbonForm : DevExpress.XtraEditors.XtraForm { }
}
