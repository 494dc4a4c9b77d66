// Stand-in for DevExpress XtraEditors, XtraWaitForm and XtraSplashScreen (not served by any registry): each control
// is the nearest System.Windows.Forms control. Written from the project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Flat }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a progress bar shown in a bar item.</summary>
    public class RepositoryItemProgressBar : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        readonly Form form;
        internal FormIconOptions(Form form) { this.form = form; }
        public Icon Icon { get => form.Icon; set { if (value != null) form.Icon = value; } }
    }

    /// <summary>A form; Appearance.Image (with Options.UseImage) becomes its background image.</summary>
    public class XtraForm : Form
    {
        /// <summary>An exception a form's event leaves (its Load, a click) is shown in the exception dialog and the program goes on,
        /// as under .NET; Mono, with no handler set, ends the program instead.</summary>
        static XtraForm()
        {
            Application.ThreadException += (s, e) =>
            {
                using (var dialogo = new ThreadExceptionDialog(e.Exception))
                    if (dialogo.ShowDialog() == DialogResult.Abort) Application.Exit();
            };
        }

        public XtraForm() { IconOptions = new FormIconOptions(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormIconOptions IconOptions { get; }
        protected override void OnLoad(EventArgs e)
        {
            if (Appearance.Options.UseImage && Appearance.Image != null) BackgroundImage = Appearance.Image;
            base.OnLoad(e);
        }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed = () => { if (Appearance.Font != null) Font = Appearance.Font; };
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public object StyleController { get; set; }
    }

    public class SimpleButton : Button { }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>A small borderless "please wait" window with a caption and a description line.</summary>
    public class WaitForm : DevExpress.XtraEditors.XtraForm
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, Height = 26, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), Text = "Por favor espere..." };
        readonly Label description = new Label { Dock = DockStyle.Fill, Text = "Cargando..." };
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(260, 60);
            Padding = new Padding(12, 8, 12, 8);
            Controls.Add(description);
            Controls.Add(caption);
        }
        public virtual void SetCaption(string text) { caption.Text = text; Refresh(); }
        public virtual void SetDescription(string text) { description.Text = text; Refresh(); }
    }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>Shows the wait form of the given type on the calling thread; callers pump messages (DoEvents) while busy.</summary>
    public class SplashScreenManager : Component
    {
        readonly Type formType;
        Form form;

        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut) { formType = splashFormType; }

        public static SplashScreenManager Default { get; private set; }
        public int ClosingDelay { get; set; }
        public bool IsSplashFormVisible => form != null && !form.IsDisposed && form.Visible;

        public static void ShowForm(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut, bool throwExceptionIfAlreadyOpened)
        {
            if (Default != null && Default.IsSplashFormVisible)
            {
                if (throwExceptionIfAlreadyOpened) throw new InvalidOperationException("Splash form has already been opened.");
                return;
            }
            new SplashScreenManager(parentForm, splashFormType, useFadeIn, useFadeOut).ShowWaitForm();
        }

        public void ShowWaitForm()
        {
            form = (Form)Activator.CreateInstance(formType);
            form.Show();
            form.Refresh();
            Default = this;
        }

        public void CloseWaitForm()
        {
            form?.Close();
            form = null;
        }

        public void SetWaitFormCaption(string caption) => (form as DevExpress.XtraWaitForm.WaitForm)?.SetCaption(caption);
        public void SetWaitFormDescription(string description) => (form as DevExpress.XtraWaitForm.WaitForm)?.SetDescription(description);
    }
}
