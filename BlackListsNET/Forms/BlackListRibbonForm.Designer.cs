namespace BlackListsNET.Forms
{
    partial class BlackListRibbonForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.labelDescargaSAT = new DevExpress.XtraEditors.LabelControl();
            this.LabelFechaDescargaSAT = new DevExpress.XtraEditors.LabelControl();
            this.labelVerificacion = new DevExpress.XtraEditors.LabelControl();
            this.labelControlDateVerificacion = new DevExpress.XtraEditors.LabelControl();
            this.LabelFechaDescargaDOF = new DevExpress.XtraEditors.LabelControl();
            this.labelControlDateDescargaDOF = new DevExpress.XtraEditors.LabelControl();
            this.LabelFechaDescargaNOT = new DevExpress.XtraEditors.LabelControl();
            this.labelControlDateDescargaNOT = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonLimpiar = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageSAT = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlSAT = new DevExpress.XtraGrid.GridControl();
            this.gridViewSAT = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPageDOF = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlDOF = new DevExpress.XtraGrid.GridControl();
            this.gridViewDOF = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPageNot = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlNotificaciones = new DevExpress.XtraGrid.GridControl();
            this.gridViewNotificaciones = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPageResumen = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlResumen = new DevExpress.XtraGrid.GridControl();
            this.gridViewResumen = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ribbonPageVerificacion = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemVerificar = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExportar = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAcuse = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHistorialO = new DevExpress.XtraBars.BarButtonItem();
            this.bbEnviarMail = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemComprobantesAuditaNET = new DevExpress.XtraBars.BarButtonItem();
            this.EstInvestbarSubItem = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemEstatusG = new DevExpress.XtraBars.BarSubItem();
            this.DigitalizacionbarLargeButtonItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // RibbonControl
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemVerificar, this.barButtonItemExportar, this.barButtonItemAcuse, this.barButtonItemHistorialO, this.bbEnviarMail, this.barButtonItemComprobantesAuditaNET, this.EstInvestbarSubItem, this.barButtonItemEstatusG, this.DigitalizacionbarLargeButtonItem});
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageVerificacion});
            this.RibbonControl.Click += new System.EventHandler(this.RibbonControl_Click);
            // ribbonPageVerificacion
            this.ribbonPageVerificacion.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupOpciones});
            this.ribbonPageVerificacion.Name = "ribbonPageVerificacion";
            this.ribbonPageVerificacion.Text = "Verificación";
            // ribbonPageGroupOpciones
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemVerificar);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemExportar);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemAcuse);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemHistorialO);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.bbEnviarMail);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemComprobantesAuditaNET);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.EstInvestbarSubItem);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemEstatusG);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.DigitalizacionbarLargeButtonItem);
            this.ribbonPageGroupOpciones.Name = "ribbonPageGroupOpciones";
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemVerificar
            this.barButtonItemVerificar.Caption = "Verificar";
            this.barButtonItemVerificar.Name = "barButtonItemVerificar";
            this.barButtonItemVerificar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemVerificar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemVerificar_ItemClick);
            // barButtonItemExportar
            this.barButtonItemExportar.Caption = "Exportar";
            this.barButtonItemExportar.Name = "barButtonItemExportar";
            this.barButtonItemExportar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemExportar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExportar_ItemClick);
            // barButtonItemAcuse
            this.barButtonItemAcuse.Caption = "Acuse";
            this.barButtonItemAcuse.Name = "barButtonItemAcuse";
            this.barButtonItemAcuse.Enabled = false;
            this.barButtonItemAcuse.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // barButtonItemHistorialO
            this.barButtonItemHistorialO.Caption = "Historial";
            this.barButtonItemHistorialO.Name = "barButtonItemHistorialO";
            this.barButtonItemHistorialO.Enabled = false;
            this.barButtonItemHistorialO.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // bbEnviarMail
            this.bbEnviarMail.Caption = "Enviar Correo";
            this.bbEnviarMail.Name = "bbEnviarMail";
            this.bbEnviarMail.Enabled = false;
            this.bbEnviarMail.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbEnviarMail.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbEnviarMail_ItemClick);
            // barButtonItemComprobantesAuditaNET
            this.barButtonItemComprobantesAuditaNET.Caption = "Comprobantes AuditaNET";
            this.barButtonItemComprobantesAuditaNET.Name = "barButtonItemComprobantesAuditaNET";
            this.barButtonItemComprobantesAuditaNET.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemComprobantesAuditaNET.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemComprobantesAuditaNET_ItemClick);
            // EstInvestbarSubItem
            this.EstInvestbarSubItem.Caption = "Estatus Investigación";
            this.EstInvestbarSubItem.Name = "EstInvestbarSubItem";
            // barButtonItemEstatusG
            this.barButtonItemEstatusG.Caption = "Estatus General";
            this.barButtonItemEstatusG.Name = "barButtonItemEstatusG";
            this.barButtonItemEstatusG.Enabled = false;
            // DigitalizacionbarLargeButtonItem
            this.DigitalizacionbarLargeButtonItem.Caption = "Digitalización";
            this.DigitalizacionbarLargeButtonItem.Name = "DigitalizacionbarLargeButtonItem";
            this.DigitalizacionbarLargeButtonItem.Enabled = false;
            // ClientPanel
            this.ClientPanel.Controls.Add(this.xtraTabControl);
            this.ClientPanel.Controls.Add(this.layoutControl1);
            // layoutControl1
            this.layoutControl1.Controls.Add(this.labelDescargaSAT);
            this.layoutControl1.Controls.Add(this.LabelFechaDescargaSAT);
            this.layoutControl1.Controls.Add(this.labelVerificacion);
            this.layoutControl1.Controls.Add(this.labelControlDateVerificacion);
            this.layoutControl1.Controls.Add(this.LabelFechaDescargaDOF);
            this.layoutControl1.Controls.Add(this.labelControlDateDescargaDOF);
            this.layoutControl1.Controls.Add(this.LabelFechaDescargaNOT);
            this.layoutControl1.Controls.Add(this.labelControlDateDescargaNOT);
            this.layoutControl1.Controls.Add(this.simpleButtonLimpiar);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(900, 60);
            // layoutControlGroup1
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1, this.layoutControlItem2, this.layoutControlItem3, this.layoutControlItem4, this.layoutControlItem5, this.layoutControlItem6, this.layoutControlItem8, this.layoutControlItem9, this.layoutControlItem7, this.emptySpaceItem2});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // layoutControlItem1
            this.layoutControlItem1.Control = this.labelDescargaSAT;
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0); this.layoutControlItem1.Size = new System.Drawing.Size(150, 22);
            this.layoutControlItem1.TextVisible = false;
            // layoutControlItem2
            this.layoutControlItem2.Control = this.LabelFechaDescargaSAT;
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(150, 0); this.layoutControlItem2.Size = new System.Drawing.Size(150, 22);
            this.layoutControlItem2.TextVisible = false;
            // layoutControlItem3
            this.layoutControlItem3.Control = this.labelVerificacion;
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(300, 0); this.layoutControlItem3.Size = new System.Drawing.Size(130, 22);
            this.layoutControlItem3.TextVisible = false;
            // layoutControlItem4
            this.layoutControlItem4.Control = this.labelControlDateVerificacion;
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Location = new System.Drawing.Point(430, 0); this.layoutControlItem4.Size = new System.Drawing.Size(170, 22);
            this.layoutControlItem4.TextVisible = false;
            // layoutControlItem5
            this.layoutControlItem5.Control = this.LabelFechaDescargaDOF;
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 22); this.layoutControlItem5.Size = new System.Drawing.Size(150, 22);
            this.layoutControlItem5.TextVisible = false;
            // layoutControlItem6
            this.layoutControlItem6.Control = this.labelControlDateDescargaDOF;
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Location = new System.Drawing.Point(150, 22); this.layoutControlItem6.Size = new System.Drawing.Size(150, 22);
            this.layoutControlItem6.TextVisible = false;
            // layoutControlItem8
            this.layoutControlItem8.Control = this.LabelFechaDescargaNOT;
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Location = new System.Drawing.Point(300, 22); this.layoutControlItem8.Size = new System.Drawing.Size(200, 22);
            this.layoutControlItem8.TextVisible = false;
            // layoutControlItem9
            this.layoutControlItem9.Control = this.labelControlDateDescargaNOT;
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Location = new System.Drawing.Point(500, 22); this.layoutControlItem9.Size = new System.Drawing.Size(150, 22);
            this.layoutControlItem9.TextVisible = false;
            // layoutControlItem7
            this.layoutControlItem7.Control = this.simpleButtonLimpiar;
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Location = new System.Drawing.Point(650, 22); this.layoutControlItem7.Size = new System.Drawing.Size(90, 28);
            this.layoutControlItem7.TextVisible = false;
            // emptySpaceItem2
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            // labelDescargaSAT
            this.labelDescargaSAT.Name = "labelDescargaSAT";
            this.labelDescargaSAT.Text = "Ultima Descarga SAT:";
            // LabelFechaDescargaSAT
            this.LabelFechaDescargaSAT.Name = "LabelFechaDescargaSAT";
            this.LabelFechaDescargaSAT.Text = "";
            // labelVerificacion
            this.labelVerificacion.Name = "labelVerificacion";
            this.labelVerificacion.Text = "Fecha Verificación:";
            // labelControlDateVerificacion
            this.labelControlDateVerificacion.Name = "labelControlDateVerificacion";
            this.labelControlDateVerificacion.Text = "";
            // LabelFechaDescargaDOF
            this.LabelFechaDescargaDOF.Name = "LabelFechaDescargaDOF";
            this.LabelFechaDescargaDOF.Text = "Ultima Descarga DOF:";
            // labelControlDateDescargaDOF
            this.labelControlDateDescargaDOF.Name = "labelControlDateDescargaDOF";
            this.labelControlDateDescargaDOF.Text = "";
            // LabelFechaDescargaNOT
            this.LabelFechaDescargaNOT.Name = "LabelFechaDescargaNOT";
            this.LabelFechaDescargaNOT.Text = "Ultima Descarga Notificaciones:";
            // labelControlDateDescargaNOT
            this.labelControlDateDescargaNOT.Name = "labelControlDateDescargaNOT";
            this.labelControlDateDescargaNOT.Text = "";
            // simpleButtonLimpiar
            this.simpleButtonLimpiar.Name = "simpleButtonLimpiar";
            this.simpleButtonLimpiar.Text = "Limpiar";
            this.simpleButtonLimpiar.Click += new System.EventHandler(this.simpleButtonLimpiar_Click);
            // xtraTabControl
            this.xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.xtraTabPageSAT;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageSAT, this.xtraTabPageResumen, this.xtraTabPageDOF, this.xtraTabPageNot});
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // xtraTabPageSAT
            this.xtraTabPageSAT.Controls.Add(this.gridControlSAT);
            this.xtraTabPageSAT.Name = "xtraTabPageSAT";
            this.xtraTabPageSAT.Text = "Lista SAT";
            // gridControlSAT
            this.gridControlSAT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlSAT.MainView = this.gridViewSAT;
            this.gridControlSAT.Name = "gridControlSAT";
            this.gridControlSAT.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSAT});
            // gridViewSAT
            this.gridViewSAT.GridControl = this.gridControlSAT;
            this.gridViewSAT.Name = "gridViewSAT";
            this.gridViewSAT.OptionsView.ColumnAutoWidth = false;
            // xtraTabPageDOF
            this.xtraTabPageDOF.Controls.Add(this.gridControlDOF);
            this.xtraTabPageDOF.Name = "xtraTabPageDOF";
            this.xtraTabPageDOF.Text = "DOF";
            // gridControlDOF
            this.gridControlDOF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlDOF.MainView = this.gridViewDOF;
            this.gridControlDOF.Name = "gridControlDOF";
            this.gridControlDOF.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDOF});
            // gridViewDOF
            this.gridViewDOF.GridControl = this.gridControlDOF;
            this.gridViewDOF.Name = "gridViewDOF";
            this.gridViewDOF.OptionsView.ColumnAutoWidth = false;
            // xtraTabPageNot
            this.xtraTabPageNot.Controls.Add(this.gridControlNotificaciones);
            this.xtraTabPageNot.Name = "xtraTabPageNot";
            this.xtraTabPageNot.Text = "Notificaciones";
            // gridControlNotificaciones
            this.gridControlNotificaciones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlNotificaciones.MainView = this.gridViewNotificaciones;
            this.gridControlNotificaciones.Name = "gridControlNotificaciones";
            this.gridControlNotificaciones.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewNotificaciones});
            // gridViewNotificaciones
            this.gridViewNotificaciones.GridControl = this.gridControlNotificaciones;
            this.gridViewNotificaciones.Name = "gridViewNotificaciones";
            this.gridViewNotificaciones.OptionsView.ColumnAutoWidth = false;
            // xtraTabPageResumen
            this.xtraTabPageResumen.Controls.Add(this.gridControlResumen);
            this.xtraTabPageResumen.Name = "xtraTabPageResumen";
            this.xtraTabPageResumen.Text = "Resumen";
            // gridControlResumen
            this.gridControlResumen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlResumen.MainView = this.gridViewResumen;
            this.gridControlResumen.Name = "gridControlResumen";
            this.gridControlResumen.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewResumen});
            // gridViewResumen
            this.gridViewResumen.GridControl = this.gridControlResumen;
            this.gridViewResumen.Name = "gridViewResumen";
            this.gridViewResumen.OptionsView.ColumnAutoWidth = false;
            // BlackListRibbonForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Name = "xLNP020111";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Verificación General Artículo 69 / 69B";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.xLNP020111_Load);
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.LabelControl labelDescargaSAT;
        private DevExpress.XtraEditors.LabelControl LabelFechaDescargaSAT;
        private DevExpress.XtraEditors.LabelControl labelVerificacion;
        private DevExpress.XtraEditors.LabelControl labelControlDateVerificacion;
        private DevExpress.XtraEditors.LabelControl LabelFechaDescargaDOF;
        private DevExpress.XtraEditors.LabelControl labelControlDateDescargaDOF;
        private DevExpress.XtraEditors.LabelControl LabelFechaDescargaNOT;
        private DevExpress.XtraEditors.LabelControl labelControlDateDescargaNOT;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLimpiar;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSAT;
        private DevExpress.XtraGrid.GridControl gridControlSAT;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSAT;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageDOF;
        private DevExpress.XtraGrid.GridControl gridControlDOF;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDOF;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageNot;
        private DevExpress.XtraGrid.GridControl gridControlNotificaciones;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewNotificaciones;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageResumen;
        internal DevExpress.XtraGrid.GridControl gridControlResumen;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewResumen;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageVerificacion;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemVerificar;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExportar;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAcuse;
        private DevExpress.XtraBars.BarButtonItem barButtonItemHistorialO;
        private DevExpress.XtraBars.BarButtonItem bbEnviarMail;
        private DevExpress.XtraBars.BarButtonItem barButtonItemComprobantesAuditaNET;
        private DevExpress.XtraBars.BarSubItem EstInvestbarSubItem;
        private DevExpress.XtraBars.BarSubItem barButtonItemEstatusG;
        private DevExpress.XtraBars.BarLargeButtonItem DigitalizacionbarLargeButtonItem;
    }
}
