// Stand-in for DevExpress utility types (DevExpress.Utils, .Data, .Export, .Images, .LookAndFeel), which no
// registry serves. Written from the project's callers on System.Windows.Forms / System.Drawing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>A list that tells its owner when it changes (ribbon pages, groups, links, grid columns).</summary>
    public class ItemList<T> : Collection<T>
    {
        internal Action Changed;
        public void AddRange(IEnumerable<T> items) { foreach (var i in items.ToList()) Add(i); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    /// <summary>Display format of a grid column or pivot cell: "{0:N0}" patterns or plain "yyyy/MM/dd" ones.</summary>
    public class FormatInfo
    {
        internal Action Changed;
        string formatString;
        public FormatType FormatType { get; set; }
        public string FormatString { get => formatString; set { formatString = value; Changed?.Invoke(); } }
        internal string Format(object v)
        {
            if (string.IsNullOrEmpty(FormatString) || v == null || v is DBNull) return Convert.ToString(v);
            if (FormatString.Contains("{0")) return string.Format(FormatString, v);
            return v is IFormattable f ? f.ToString(FormatString, null) : v.ToString();
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseImage { get; set; }
    }

    public class AppearanceObject
    {
        internal Action Changed;
        Font font;
        public Font Font { get => font; set { font = value; Changed?.Invoke(); } }
        public Color BackColor { get; set; }
        public Image Image { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public abstract class BaseToolTipItem
    {
        public virtual string Text { get; set; }
        public int LeftIndent { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
    public class ToolTipItem : BaseToolTipItem { }
    public class ToolTipTitleItem : BaseToolTipItem { }
    public class ToolTipSeparatorItem : BaseToolTipItem { public override string Text { get => "――――――"; set { } } }

    /// <summary>A tool tip of several lines; shown as the plain tool tip text of the item.</summary>
    public class SuperToolTip
    {
        public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();
        public override string ToString() => string.Join(Environment.NewLine, Items.Select(i => new string(' ', i.LeftIndent / 3) + i.Text));
    }

    /// <summary>Images kept in a form's resources; the project keeps none, so it is normally null.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        internal readonly List<Image> Images = new List<Image>();
    }

    public class Images : List<Image>
    {
        readonly ImageCollection owner;
        internal Images(ImageCollection owner) { this.owner = owner; }
        internal Image Blank() => new Bitmap(owner.ImageSize.Width, owner.ImageSize.Height);
        /// <summary>Names a slot; a slot the stream did not fill gets a blank placeholder image.</summary>
        public void SetKeyName(int index, string name) { while (Count <= index) Add(Blank()); }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { Images = new Images(this); }
        public ImageCollection(IContainer container) : this() { container?.Add(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Images Images { get; }
        public ImageCollectionStreamer ImageStream { set { if (value != null) Images.AddRange(value.Images); } }
        public void InsertImage(Image image, string name, Type resourceType, int index) => Images.Insert(Math.Min(index, Images.Count), image ?? Images.Blank());
        internal Image Get(int index) => index >= 0 && index < Images.Count ? Images[index] : null;
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Count }
}

namespace DevExpress.Data.PivotGrid
{
    public enum PivotSummaryType { Count, Sum }
}

namespace DevExpress.Export
{
    public enum ExportType { Default, DataAware, WYSIWYG }
    /// <summary>Process-wide export mode; the stand-in always exports what the view shows.</summary>
    public static class ExportSettings
    {
        public static ExportType DefaultExportType { get; set; }
    }
}

namespace DevExpress.Images
{
    /// <summary>The library's built-in icon set; not available here, so every key gives a blank 32×32 image.</summary>
    public class ImageResourceCache
    {
        public static ImageResourceCache Default { get; } = new ImageResourceCache();
        public Image GetImage(string path) => new Bitmap(32, 32);
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
    }
    /// <summary>The skin setting; the stand-in draws with the system's WinForms look.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}
