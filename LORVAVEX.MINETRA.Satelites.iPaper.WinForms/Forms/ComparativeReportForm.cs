/*
 * Shows a comparison table handed in by the caller, grouped by Definicion. Enviar correos
 * temporarily regroups the same view by DoctodePago39 and walks its group rows. For each payment
 * it adds MontoMN over all of the payment's rows and finds the first row marked Notificar. It then
 * sends one e-mail built from that row, with per-payment outcomes collected in dt_Errores. The
 * finally block restores the Definicion grouping before the outcomes open in a DetailForm, so the
 * grid looks the same after a run, even a failed one.
 */
using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using static LORVAVEX.PROCNASA.GLOBAL;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Comparativo de pagos de SAP contra complementos de pago del SAT (resultado de SP_Aud_PaperComparativo02),
    /// agrupado por Definicion. Enviar correos notifica a los proveedores los pagos marcados Notificar.
    /// </summary>
    public partial class ComparativeReportForm : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// The same DataTable instance the caller passed in; the grid binds to it, and regrouping
        /// changes only the view, never the rows.
        /// </summary>
        private DataTable dt_grid;
        /// <summary>
        /// Holds the outcome of each send attempt; its columns are set up once by
        /// CrearTablaErrores, and it is cleared at the start of every run.
        /// </summary>
        private DataTable dt_Errores = new DataTable();
        private string CadenaCopiada;
        public ComparativeReportForm(DataTable Datos)
        {
            InitializeComponent();
            dt_grid = Datos;
            // Runs before any send, so dt_Errores has its columns before the first outcome is
            // recorded.
            CrearTablaErrores();
        }
        #endregion
        #region Form Events
        private void ComparativeReportForm_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            gridControl1.DataSource = dt_grid;
            // Datos must contain a Definicion column, because the view is grouped by it as soon as
            // the form loads.
            ReporteComparativogridView.Columns["Definicion"].GroupIndex = 0;
            ReporteComparativogridView.ExpandAllGroups();
        }
        /// <summary>
        /// Un correo por documento de pago a notificar: mientras se envía la vista se agrupa por DoctodePago39,
        /// así los renglones del pago son los hijos de su grupo (GetErroresComplemento). Al final muestra el resultado.
        /// </summary>
        private void barButtonItemEnviarCorreos_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            GridView Vista = ReporteComparativogridView;
            try
            {
                this.bEnableEvents = false;
                Cursor = Cursors.WaitCursor;
                if (splashScreenManager1.IsSplashFormVisible == false)
                {
                    this.splashScreenManager1.ShowWaitForm();
                }
                splashScreenManager1.SetWaitFormCaption("Enviando correos...");
                // Clearing first means the result form shows only this run's outcomes.
                dt_Errores.Clear();
                // SMTP settings are read once per run and shared by every e-mail in it.
                CLS_EstuderConfigurationInfo Smtp = new CLS_ClientConfiguration().GetConfig();
                Vista.Columns["Definicion"].GroupIndex = -1;
                // With one grouping level, the group rows get handles -1, -2, -3 and so on; three
                // payment documents give -1 to -3, and -4 fails IsValidRowHandle and ends the
                // loop.
                Vista.Columns["DoctodePago39"].GroupIndex = 0;
                for (int Grupo = -1; Vista.IsValidRowHandle(Grupo); Grupo--)
                {
                    int Hijos = Vista.GetChildRowCount(Grupo);
                    DataRow Pago = null;
                    decimal Monto = 0;
                    for (int i = 0; i < Hijos; i++)
                    {
                        DataRow Renglon = Vista.GetDataRow(Vista.GetChildRowHandle(Grupo, i));
                        // The amount covers every row of the payment, not just the notified one:
                        // rows of 100.00 and 250.50 give 350.50. A DBNull here or in Notificar
                        // throws and ends the whole run in the catch below.
                        Monto += Convert.ToDecimal(Renglon["MontoMN"]);
                        // Only the first row with Notificar set supplies the name, address and
                        // escalation level.
                        if (Pago == null && (bool)Renglon["Notificar"])
                            Pago = Renglon;
                    }
                    // A payment with no Notificar row is skipped and adds no outcome row.
                    if (Pago != null)
                        EnviarCorreo(Pago, Monto, Hijos, Grupo, Smtp);
                }
            }
            catch (Exception ex)
            {
                // EnviarCorreo catches its own send errors, so reaching this block stops the loop
                // and the remaining payments are not processed.
                MessageBox.Show(ex.ToString(), "Error al Enviar", MessageBoxButtons.OK);
            }
            finally
            {
                // The grouping is restored even after an exception, so the grid is left grouped by
                // Definicion as on Load.
                Vista.Columns["DoctodePago39"].GroupIndex = -1;
                Vista.Columns["Definicion"].GroupIndex = 0;
                Vista.ExpandAllGroups();
                if (splashScreenManager1.IsSplashFormVisible == true)
                {
                    splashScreenManager1.CloseWaitForm();
                }
                this.bEnableEvents = true;
                Cursor = Cursors.Default;
            }
            // Opens after the finally block on every run, so after a failure it still lists the
            // payments handled before the exception.
            DetailForm Resultado = new DetailForm { SplashManager = splashScreenManager1, ClaveFiltro = "Resultado del envío de correos", DtPrin = dt_Errores };
            Resultado.gridViewDetalles.BestFitColumns();
            Resultado.ShowDialog();
        }
        #endregion
        #region Metodos
        private void ExportarExcel(GridView Vista)
        {
            // Cancelling the dialog writes no file.
            using (var sfd = new SaveFileDialog() { Filter = "Excel(.xlsx)|*.xlsx" })
            {
                if (sfd.ShowDialog() != DialogResult.Cancel)
                    ExportGridToExcel(sfd.FileName, Vista, gridControl1, true);
            }
        }
        /// <summary>
        /// Plantilla según los correos ya enviados del pago; destinatarios: contactos de escalación y el correo del
        /// proveedor. El correo enviado queda en la bandeja (OutBoxIPaper).
        /// </summary>
        private void EnviarCorreo(DataRow Pago, decimal Monto, int Hijos, int Grupo, CLS_EstuderConfigurationInfo Smtp)
        {
            string Docto = Pago["DoctodePago39"].ToString();
            string Nombre = Pago["Nombre"].ToString();
            string Nivel = Pago["NivelEscalacion"].ToString();
            // Runs outside the try, so an exception from SelecciondePlantilla is not recorded as
            // an outcome; it goes to the caller's catch and stops the run.
            string Plantilla = SelecciondePlantilla(Pago);
            string Para = string.Empty;
            try
            {
                // Para is a semicolon-separated address list, split before sending; an empty
                // result means there is no one to write to.
                Para = ListaCorreosCC(Pago["Correo"].ToString(), Convert.ToInt32(Pago["NivelEscalacion"]), Pago["CompanyCode"].ToString(), Pago["PC"].ToString());
                if (Para == string.Empty)
                {
                    // The outcome is recorded without sending, and nothing is saved to the outbox.
                    InsertarCorreosErroresyExitosos(false, Docto, Pago["RFC"].ToString(), Nombre, Nivel, "Sin destinatarios",
                        "No hay contactos de escalación de nivel " + Nivel + " para " + Pago["CompanyCode"] + "/" + Pago["PC"], Para, "No enviado");
                    return;
                }
                CLS_EmailTemplateInfo Email = new CLS_EmailTemplate().GetEmailTemplate(Plantilla);
                // GetErroresComplemento gets the group handle, so the view must still be grouped
                // by DoctodePago39 during this call. The N2 format uses the current culture.
                string Body = Email.Body.Replace("#Proveedor#", Nombre).Replace("#DoctodePago#", Docto).Replace("#MontoMN#", Monto.ToString("N2"))
                    .Replace("#Errores#", GetErroresComplemento(Docto, Hijos, Grupo));
                LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.SendEmailMessage(Smtp.SmtpServer, Smtp.SmtpPort, Smtp.SmtpLogin, Smtp.SmtpPass, Smtp.SmtpLogin,
                    Email.DisplayName, Para.Split(';').ToList(), Email.Subject, Body, false, true, new List<string>(), Smtp.SmtpSSL);
                // The outbox row and ActualizarEnvio come only after SendEmailMessage returns. If
                // either throws, the catch records No enviado even though the message has already
                // gone out.
                new CLS_OutBoxPaper_BAL().Save(new CLS_OutBoxPaper_Info
                {
                    DoctodePago39 = Docto, NumProveedor = Pago["NumeroProveedor"].ToString(), RFCProveedor = Pago["RFC"].ToString(), Plantilla = Plantilla,
                    Para = Para, Asunto = Email.Subject, Body = Body, Enviado = true, UsuarioPaper = gUsuario?.Login
                });
                ActualizarEnvio(Docto);
                InsertarCorreosErroresyExitosos(true, Docto, Pago["RFC"].ToString(), Nombre, Nivel, string.Empty, Plantilla, Para, "Enviado");
            }
            catch (Exception ex)
            {
                // Para may still be empty here if ListaCorreosCC is what threw.
                InsertarCorreosErroresyExitosos(false, Docto, Pago["RFC"].ToString(), Nombre, Nivel, ex.Message, Plantilla, Para, "No enviado");
            }
        }
        #endregion
    }
}
