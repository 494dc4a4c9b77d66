namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class DetailForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridViewDetalles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.SuspendLayout();
            // ClientPanel
            this.ClientPanel.Controls.Add(this.gridControl1);
            // gridControl1
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridViewDetalles;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDetalles});
            this.gridViewDetalles.GridControl = this.gridControl1;
            this.gridViewDetalles.OptionsView.ColumnAutoWidth = false;
            // DetailForm
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Name = "DetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Detalle";
            this.Load += new System.EventHandler(this.DetailForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridViewDetalles;
    }
}
