using DevExpress.XtraSplashScreen;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Data;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Renglones del comparativo de un proveedor o de todos; quien la abre agrupa gridViewDetalles.
    /// </summary>
    public partial class DetailForm : eBookGeneralRibbonForm
    {
        #region Constructors
        public DetailForm()
        {
            InitializeComponent();
        }
        public SplashScreenManager SplashManager { get; set; }
        public string ClaveFiltro { get; set; }
        /// <summary>
        /// Se enlaza al asignarse, para que las columnas (Mes, Nombre, DoctodePago39…) existan antes de agruparlas.
        /// </summary>
        public DataTable DtPrin
        {
            get { return gridControl1.DataSource as DataTable; }
            set { gridControl1.DataSource = value; }
        }
        #endregion
        #region Form Events
        private void DetailForm_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            Text = ClaveFiltro;
            if (SplashManager.IsSplashFormVisible)
                SplashManager.CloseWaitForm();
        }
        #endregion
    }
}
