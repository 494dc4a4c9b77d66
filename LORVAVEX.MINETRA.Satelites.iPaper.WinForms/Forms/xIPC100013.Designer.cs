namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class xIPC100013
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemConsultar = new DevExpress.XtraBars.BarButtonItem();
            this.panelFiltro = new System.Windows.Forms.FlowLayoutPanel();
            this.dateTimePickerInicio = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerFin = new System.Windows.Forms.DateTimePicker();
            this.comboBoxCampoFecha = new System.Windows.Forms.ComboBox();
            this.textBoxRFC = new System.Windows.Forms.TextBox();
            this.textBoxUUID = new System.Windows.Forms.TextBox();
            this.comboBoxTipoUUID = new System.Windows.Forms.ComboBox();
            this.textBoxNumRegistro = new System.Windows.Forms.TextBox();
            this.comboBoxTipoRegBus = new System.Windows.Forms.ComboBox();
            this.comboBoxTipo = new System.Windows.Forms.ComboBox();
            this.textBoxUsuario = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            this.SuspendLayout();
            // RibbonControl
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemConsultar});
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHerramientas});
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // ClientPanel
            this.ClientPanel.Controls.Add(this.gridControl1);
            this.ClientPanel.Controls.Add(this.panelFiltro);
            // gridControl1
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            // panelFiltro
            this.panelFiltro.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFiltro.Height = 100;
            this.panelFiltro.Controls.AddRange(new System.Windows.Forms.Control[] {
            new System.Windows.Forms.Label { Text = "Fecha Inicial", Width = 90 }, this.dateTimePickerInicio,
            new System.Windows.Forms.Label { Text = "Fecha Final", Width = 90 }, this.dateTimePickerFin,
            new System.Windows.Forms.Label { Text = "Campo Fecha", Width = 90 }, this.comboBoxCampoFecha,
            new System.Windows.Forms.Label { Text = "RFC", Width = 90 }, this.textBoxRFC,
            new System.Windows.Forms.Label { Text = "UUID", Width = 90 }, this.textBoxUUID, this.comboBoxTipoUUID,
            new System.Windows.Forms.Label { Text = "Num. Registro", Width = 90 }, this.textBoxNumRegistro, this.comboBoxTipoRegBus,
            new System.Windows.Forms.Label { Text = "Tipo", Width = 90 }, this.comboBoxTipo,
            new System.Windows.Forms.Label { Text = "Usuario", Width = 90 }, this.textBoxUsuario});
            this.dateTimePickerInicio.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerInicio.ShowCheckBox = true;
            this.dateTimePickerInicio.Checked = false;
            this.dateTimePickerFin.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerFin.ShowCheckBox = true;
            this.dateTimePickerFin.Checked = false;
            this.comboBoxCampoFecha.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCampoFecha.Items.AddRange(new object[] { "FechaPago", "FechaComplemento", "FechaImportacion" });
            this.comboBoxCampoFecha.SelectedIndex = 0;
            this.panelFiltro.SetFlowBreak(this.comboBoxCampoFecha, true);
            this.textBoxRFC.Width = 150;
            this.textBoxUUID.Width = 280;
            this.comboBoxTipoUUID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTipoUUID.Items.AddRange(new object[] { "FACTURA", "PAGO" });
            this.comboBoxTipoUUID.SelectedIndex = 0;
            this.panelFiltro.SetFlowBreak(this.comboBoxTipoUUID, true);
            this.textBoxNumRegistro.Width = 150;
            this.comboBoxTipoRegBus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTipoRegBus.Items.AddRange(new object[] { "FACTURA", "PAGO" });
            this.comboBoxTipoRegBus.SelectedIndex = 0;
            this.comboBoxTipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTipo.Items.AddRange(new object[] { "", "SAP", "B2B" });
            this.comboBoxTipo.SelectedIndex = 0;
            this.textBoxUsuario.Width = 150;
            // ribbonPageHerramientas
            this.ribbonPageHerramientas.Groups.Add(this.ribbonPageGroupOpciones);
            this.ribbonPageHerramientas.Text = "Herramientas";
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemConsultar);
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemConsultar
            this.barButtonItemConsultar.Caption = "Consultar";
            this.barButtonItemConsultar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemConsultar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemConsultar_ItemClick);
            // xIPC100013
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Name = "xIPC100013";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reporte Buzón Tributario";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.xIPC100013_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemConsultar;
        private System.Windows.Forms.FlowLayoutPanel panelFiltro;
        private System.Windows.Forms.DateTimePicker dateTimePickerInicio;
        private System.Windows.Forms.DateTimePicker dateTimePickerFin;
        private System.Windows.Forms.ComboBox comboBoxCampoFecha;
        private System.Windows.Forms.TextBox textBoxRFC;
        private System.Windows.Forms.TextBox textBoxUUID;
        private System.Windows.Forms.ComboBox comboBoxTipoUUID;
        private System.Windows.Forms.TextBox textBoxNumRegistro;
        private System.Windows.Forms.ComboBox comboBoxTipoRegBus;
        private System.Windows.Forms.ComboBox comboBoxTipo;
        private System.Windows.Forms.TextBox textBoxUsuario;
    }
}
