namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class SummaryForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ResumenpivotGridControl = new DevExpress.XtraPivotGrid.PivotGridControl();
            this.DefinicionpivotGridField = new DevExpress.XtraPivotGrid.PivotGridField();
            this.MespivotGridField = new DevExpress.XtraPivotGrid.PivotGridField();
            this.DoctopivotGridField = new DevExpress.XtraPivotGrid.PivotGridField();
            this.SumaMontopivotGridField = new DevExpress.XtraPivotGrid.PivotGridField();
            this.labelAyuda = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // ClientPanel
            this.ClientPanel.Controls.Add(this.ResumenpivotGridControl);
            this.ClientPanel.Controls.Add(this.labelAyuda);
            // ResumenpivotGridControl
            this.ResumenpivotGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResumenpivotGridControl.Fields.AddRange(new DevExpress.XtraPivotGrid.PivotGridField[] {
            this.DefinicionpivotGridField,
            this.MespivotGridField,
            this.DoctopivotGridField,
            this.SumaMontopivotGridField});
            this.ResumenpivotGridControl.OptionsView.ShowColumnTotals = false;
            this.ResumenpivotGridControl.CellDoubleClick += new DevExpress.XtraPivotGrid.PivotCellEventHandler(this.ResumenpivotGridControl_CellDoubleClick);
            // DefinicionpivotGridField
            this.DefinicionpivotGridField.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.DefinicionpivotGridField.Caption = "Definición";
            this.DefinicionpivotGridField.FieldName = "Definicion";
            this.DefinicionpivotGridField.Width = 250;
            // MespivotGridField
            this.MespivotGridField.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.MespivotGridField.Caption = "Mes";
            this.MespivotGridField.FieldName = "Mes";
            // DoctopivotGridField
            this.DoctopivotGridField.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.DoctopivotGridField.AreaIndex = 0;
            this.DoctopivotGridField.Caption = "Cuenta de Docto de Pago(39)";
            this.DoctopivotGridField.CellFormat.FormatString = "{0:N0}";
            this.DoctopivotGridField.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.DoctopivotGridField.FieldName = "DoctodePago39";
            this.DoctopivotGridField.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Count;
            // SumaMontopivotGridField
            this.SumaMontopivotGridField.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.SumaMontopivotGridField.AreaIndex = 1;
            this.SumaMontopivotGridField.Caption = "Suma de Monto MN";
            this.SumaMontopivotGridField.CellFormat.FormatString = "{0:c2}";
            this.SumaMontopivotGridField.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.SumaMontopivotGridField.FieldName = "MontoMN";
            // labelAyuda
            this.labelAyuda.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelAyuda.Text = "Haga doble click sobre la linea de la definición que desea ver por proveedores.";
            // SummaryForm
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Name = "SummaryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Resumen de Complementos de Pagos AP";
            this.Load += new System.EventHandler(this.SummaryForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraPivotGrid.PivotGridControl ResumenpivotGridControl;
        private DevExpress.XtraPivotGrid.PivotGridField DefinicionpivotGridField;
        private DevExpress.XtraPivotGrid.PivotGridField MespivotGridField;
        private DevExpress.XtraPivotGrid.PivotGridField DoctopivotGridField;
        private DevExpress.XtraPivotGrid.PivotGridField SumaMontopivotGridField;
        private System.Windows.Forms.Label labelAyuda;
    }
}
