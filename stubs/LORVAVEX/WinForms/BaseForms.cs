// Stands in for the maker's framework (LORVAVEX.MINETRA.WinForms, base forms): the main-menu MDI
// form of a program (MinetraMainMenuRibbonMDIForm), the ribbon form every screen derives from
// (eBookGeneralRibbonForm) and the wait form of the splash screens (WaitForm1), with the members
// the designers and screens use.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace LORVAVEX.MINETRA.WinForms
{
    /// <summary>
    /// Main menu of a program: an MDI container with the ribbon on top (its application button opens
    /// MainApplicationMenu unless the program sets another menu), a side tool bar and a status line
    /// with the program's message.
    /// </summary>
    public class MinetraMainMenuRibbonMDIForm : RibbonForm
    {
        private readonly IContainer m_Componentes = new Container();
        private readonly RibbonStatusBar m_BarraEstado = new RibbonStatusBar { Dock = DockStyle.Bottom };
        private readonly BarStaticItem m_Mensaje = new BarStaticItem();

        protected RibbonControl RibbonControl;
        protected ImageCollection LargeImage;
        protected ImageCollection SmallImageStatus;
        protected PopupMenu MainApplicationMenu;
        protected DefaultLookAndFeel MainDefaultLookAndFeel;
        protected Panel XtraMinetraToolBar1;

        /// <summary>False while an option runs, so that clicks meanwhile are dropped.</summary>
        protected bool bEnableEvents = true;

        public MinetraMainMenuRibbonMDIForm()
        {
            IsMdiContainer = true;
            RibbonControl = new RibbonControl();
            LargeImage = new ImageCollection(m_Componentes) { ImageSize = new System.Drawing.Size(32, 32) };
            SmallImageStatus = new ImageCollection(m_Componentes);
            MainApplicationMenu = new PopupMenu(m_Componentes) { Name = "MainApplicationMenu", Ribbon = RibbonControl };
            MainDefaultLookAndFeel = new DefaultLookAndFeel(m_Componentes);
            XtraMinetraToolBar1 = new Panel { Dock = DockStyle.Right, Width = 47, Name = "XtraMinetraToolBar1" };

            RibbonControl.LargeImages = LargeImage;
            RibbonControl.ApplicationButtonDropDownControl = MainApplicationMenu;
            m_BarraEstado.Ribbon = RibbonControl;
            m_BarraEstado.ItemLinks.Add(m_Mensaje);

            Controls.Add(XtraMinetraToolBar1);
            Controls.Add(RibbonControl);
            Controls.Add(m_BarraEstado);
        }

        /// <summary>Shows a message of the program in the status line.</summary>
        public void SetProgramMessage(string Mensaje)
        {
            m_Mensaje.Caption = Mensaje;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_Componentes.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Screen of a module: its ribbon on top, the client panel that holds the screen's controls and a
    /// status line with the form's name (FormNameBarStaticItem). Opens alone or as an MDI child of the
    /// main menu.
    /// </summary>
    public class eBookGeneralRibbonForm : RibbonForm
    {
        private readonly IContainer m_Componentes = new Container();
        private readonly RibbonStatusBar m_BarraEstado = new RibbonStatusBar { Dock = DockStyle.Bottom };

        protected RibbonControl RibbonControl;
        protected BarStaticItem FormNameBarStaticItem;
        protected PanelControl ClientPanel;
        protected ImageCollection GeneralSmallImageCollection;
        protected RepositoryItemProgressBar RepositoryItemProgressBar1;

        /// <summary>False while a long action runs, so that clicks meanwhile are dropped.</summary>
        protected bool bEnableEvents = true;

        public eBookGeneralRibbonForm()
        {
            RibbonControl = new RibbonControl();
            FormNameBarStaticItem = new BarStaticItem { Name = "FormNameBarStaticItem" };
            ClientPanel = new PanelControl { Dock = DockStyle.Fill, Name = "ClientPanel" };
            GeneralSmallImageCollection = new ImageCollection(m_Componentes);
            RepositoryItemProgressBar1 = new RepositoryItemProgressBar();
            m_Componentes.Add(RepositoryItemProgressBar1);

            RibbonControl.Items.Add(FormNameBarStaticItem);
            m_BarraEstado.Ribbon = RibbonControl;
            m_BarraEstado.ItemLinks.Add(FormNameBarStaticItem);

            // Docking goes from the last control to the first: ribbon and status line first, then
            // the client panel fills what is left.
            Controls.Add(ClientPanel);
            Controls.Add(RibbonControl);
            Controls.Add(m_BarraEstado);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_Componentes.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>The "please wait" form the screens give to their SplashScreenManager.</summary>
    public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm
    {
    }
}
