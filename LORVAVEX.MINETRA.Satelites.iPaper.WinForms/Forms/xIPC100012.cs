/*
 * Lets the user pick a report, edit the values of its questions in the grid, and run it. Choosing
 * a report loads its questions from dbCONF_REPORTES_PREGUNTAS. Ejecutar turns each grid row into a
 * SqlParameter, runs the report's SQLStatement, and passes the DataSet and .rpt path to
 * ReportViewerForm.
 */
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.eBook.Forms;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using static LORVAVEX.PROCNASA.GLOBAL;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Reportes de iPaper (los que registra CLS_Reports_BAL): se captura el valor de cada pregunta del reporte
    /// elegido y su resultado se muestra en ReportViewerForm. Un valor vacío se envía como NULL.
    /// </summary>
    public partial class xIPC100012 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// A name whose report GetReport does not find is left out of the combo.
        /// </summary>
        private static readonly string[] Reportes = { "ReportePaper", "ReporteBitacoraExclusiones", "ReporteBitacoraExclusionesNotasCredito", "BitacoradeModificacionesInterfaseSAP" };
        public xIPC100012()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100012_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            comboBoxReporte.DisplayMember = "Description";
            // DisplayMember is set before DataSource so items show their Description from the
            // start.
            comboBoxReporte.DataSource = Reportes.Select(n => new CLS_ReportBAL().GetReport(n)).Where(r => r != null).ToList();
        }
        private void comboBoxReporte_SelectedIndexChanged(object sender, EventArgs e)
        {
            CLS_ReportInfo Reporte = comboBoxReporte.SelectedItem as CLS_ReportInfo;
            if (Reporte == null) return;
            // The aliases Filtro, Tipo and Valor are the column names that Valor and Ejecutar
            // read; Valor starts as the stored default value.
            gridControl1.DataSource = Consultar("SELECT FILTERNAME AS Filtro, FILTERPROMPT AS Pregunta, FIELDTYPE AS Tipo, DEFAULTVALUE AS Valor FROM dbCONF_REPORTES_PREGUNTAS WHERE REPORTID = @Id ORDER BY ORDEN",
                new SqlParameter("@Id", Reporte.Id)).Tables[0];
        }
        private void barButtonItemEjecutar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CLS_ReportInfo Reporte = comboBoxReporte.SelectedItem as CLS_ReportInfo;
            if (Reporte == null) return;
            // Commits a cell still being edited, so the last value typed is included in the
            // parameters.
            gridView1.PostEditor();
            // The parameter name is FILTERNAME exactly as stored, so it has to match the
            // placeholder used in the report's SQLStatement.
            SqlParameter[] Parametros = ((DataTable)gridControl1.DataSource).Rows.Cast<DataRow>().Select(r => new SqlParameter(r["Filtro"].ToString(), Valor(r))).ToArray();
            ReportViewerForm Visor = new ReportViewerForm();
            Visor.ReportSource = Consultar(Reporte.SQLStatement, Parametros);
            Visor.RPTPath = new CLS_ReportBAL().GetRPTFilePath(Application.StartupPath, Reporte.Id);
            Visor.ShowDialog();
        }
        #endregion
        #region Metodos
        /// <summary>
        /// Example: an empty value becomes DBNull, while "abc" in a FECHA row fails TryParse, which
        /// uses the current culture, and is sent as text.
        /// </summary>
        private static object Valor(DataRow Pregunta)
        {
            string Texto = Pregunta["Valor"].ToString().Trim();
            DateTime Fecha;
            if (Texto.Length == 0) return DBNull.Value;
            return Pregunta["Tipo"].ToString() == "FECHA" && DateTime.TryParse(Texto, out Fecha) ? (object)Fecha : Texto;
        }
        /// <summary>
        /// Fill opens and closes the connection itself; the using blocks dispose it along with the
        /// command.
        /// </summary>
        private static DataSet Consultar(string Sql, params SqlParameter[] Parametros)
        {
            DataSet Datos = new DataSet();
            using (SqlConnection Conexion = new SqlConnection(CONFIG.SystemConnectionString))
            using (SqlCommand Comando = new SqlCommand(Sql, Conexion))
            {
                Comando.Parameters.AddRange(Parametros);
                new SqlDataAdapter(Comando).Fill(Datos);
            }
            return Datos;
        }
        #endregion
    }
}
