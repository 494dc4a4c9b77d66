namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class xIPC100015
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemGuardar = new DevExpress.XtraBars.BarButtonItem();
            this.panelDatos = new System.Windows.Forms.Panel();
            this.labelHora = new System.Windows.Forms.Label();
            this.textBoxHora = new System.Windows.Forms.TextBox();
            this.labelDias = new System.Windows.Forms.Label();
            this.checkedListBoxDias = new System.Windows.Forms.CheckedListBox();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            this.SuspendLayout();
            // RibbonControl
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemGuardar});
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHerramientas});
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // ClientPanel
            this.ClientPanel.Controls.Add(this.panelDatos);
            // panelDatos
            this.panelDatos.Controls.Add(this.labelHora);
            this.panelDatos.Controls.Add(this.textBoxHora);
            this.panelDatos.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDatos.Controls.Add(this.labelDias);
            this.panelDatos.Controls.Add(this.checkedListBoxDias);
            this.panelDatos.Height = 170;
            this.labelDias.AutoSize = true;
            this.labelDias.Location = new System.Drawing.Point(12, 45);
            this.labelDias.Text = "Días";
            this.checkedListBoxDias.CheckOnClick = true;
            this.checkedListBoxDias.Items.AddRange(new object[] {
            "Lunes", "Martes", "Miércoles", "Jueves", "Viernes", "Sábado", "Domingo"});
            this.checkedListBoxDias.Location = new System.Drawing.Point(160, 42);
            this.checkedListBoxDias.Size = new System.Drawing.Size(150, 120);
            this.labelHora.AutoSize = true;
            this.labelHora.Location = new System.Drawing.Point(12, 15);
            this.labelHora.Text = "Hora (HH:mm)";
            this.textBoxHora.Location = new System.Drawing.Point(160, 12);
            this.textBoxHora.Size = new System.Drawing.Size(400, 20);
            // ribbonPageHerramientas
            this.ribbonPageHerramientas.Groups.Add(this.ribbonPageGroupOpciones);
            this.ribbonPageHerramientas.Text = "Herramientas";
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemGuardar);
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemGuardar
            this.barButtonItemGuardar.Caption = "Guardar";
            this.barButtonItemGuardar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemGuardar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemGuardar_ItemClick);
            // xIPC100015
            this.ClientSize = new System.Drawing.Size(600, 350);
            this.Name = "xIPC100015";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuración Automática SAP/B2B";
            this.Load += new System.EventHandler(this.xIPC100015_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemGuardar;
        private System.Windows.Forms.Panel panelDatos;
        private System.Windows.Forms.Label labelHora;
        private System.Windows.Forms.TextBox textBoxHora;
        private System.Windows.Forms.Label labelDias;
        private System.Windows.Forms.CheckedListBox checkedListBoxDias;
    }
}
