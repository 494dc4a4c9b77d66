namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class xIPC100018
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemProveedores = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemContactos = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            this.SuspendLayout();
            // RibbonControl
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemProveedores,
            this.barButtonItemContactos});
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHerramientas});
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // ClientPanel
            this.ClientPanel.Controls.Add(this.gridControl1);
            // gridControl1
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            // ribbonPageHerramientas
            this.ribbonPageHerramientas.Groups.Add(this.ribbonPageGroupOpciones);
            this.ribbonPageHerramientas.Text = "Herramientas";
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemProveedores);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemContactos);
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemProveedores
            this.barButtonItemProveedores.Caption = "Importar Proveedores";
            this.barButtonItemProveedores.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemProveedores.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemProveedores_ItemClick);
            // barButtonItemContactos
            this.barButtonItemContactos.Caption = "Importar Contactos";
            this.barButtonItemContactos.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemContactos.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemContactos_ItemClick);
            // xIPC100018
            this.ClientSize = new System.Drawing.Size(727, 458);
            this.Name = "xIPC100018";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Importar Proveedores/Contactos";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.xIPC100018_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemProveedores;
        private DevExpress.XtraBars.BarButtonItem barButtonItemContactos;
    }
}
