namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class xIPC100016
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemConsultar = new DevExpress.XtraBars.BarButtonItem();
            this.panelFiltro = new System.Windows.Forms.FlowLayoutPanel();
            this.dateTimePickerInicio = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerFin = new System.Windows.Forms.DateTimePicker();
            this.textBoxRFC = new System.Windows.Forms.TextBox();
            this.textBoxNumProveedor = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            this.SuspendLayout();
            // RibbonControl
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemConsultar});
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHerramientas});
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // ClientPanel
            this.ClientPanel.Controls.Add(this.panelFiltro);
            // panelFiltro
            this.panelFiltro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFiltro.Padding = new System.Windows.Forms.Padding(8);
            this.panelFiltro.Controls.AddRange(new System.Windows.Forms.Control[] {
            new System.Windows.Forms.Label { Text = "Fecha Inicial", Width = 110 }, this.dateTimePickerInicio,
            new System.Windows.Forms.Label { Text = "Fecha Final", Width = 110 }, this.dateTimePickerFin,
            new System.Windows.Forms.Label { Text = "RFC Proveedor", Width = 110 }, this.textBoxRFC,
            new System.Windows.Forms.Label { Text = "Num. Proveedor", Width = 110 }, this.textBoxNumProveedor});
            this.dateTimePickerInicio.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerInicio.ShowCheckBox = true;
            this.dateTimePickerInicio.Checked = false;
            this.panelFiltro.SetFlowBreak(this.dateTimePickerInicio, true);
            this.dateTimePickerFin.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerFin.ShowCheckBox = true;
            this.dateTimePickerFin.Checked = false;
            this.panelFiltro.SetFlowBreak(this.dateTimePickerFin, true);
            this.textBoxRFC.Width = 200;
            this.panelFiltro.SetFlowBreak(this.textBoxRFC, true);
            this.textBoxNumProveedor.Width = 200;
            // ribbonPageHerramientas
            this.ribbonPageHerramientas.Groups.Add(this.ribbonPageGroupOpciones);
            this.ribbonPageHerramientas.Text = "Herramientas";
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemConsultar);
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemConsultar
            this.barButtonItemConsultar.Caption = "Consultar";
            this.barButtonItemConsultar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemConsultar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemConsultar_ItemClick);
            // xIPC100016
            this.ClientSize = new System.Drawing.Size(500, 330);
            this.Name = "xIPC100016";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reporte de Complementos de Pagos AP";
            this.Load += new System.EventHandler(this.xIPC100016_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemConsultar;
        private System.Windows.Forms.FlowLayoutPanel panelFiltro;
        private System.Windows.Forms.DateTimePicker dateTimePickerInicio;
        private System.Windows.Forms.DateTimePicker dateTimePickerFin;
        private System.Windows.Forms.TextBox textBoxRFC;
        private System.Windows.Forms.TextBox textBoxNumProveedor;
    }
}
