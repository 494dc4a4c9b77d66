/*
 * Registers, or refreshes in place, the stored definitions of the blacklist reports, so that they
 * can later be run by name. Each getOrCreate method builds its own CLS_ReportBAL and looks the
 * definition up by a fixed name. It then copies in a description, a report type, a SQL text taken
 * from a DAL, a BAL or an embedded resource, and a fresh prompt list, and hands them to Save only
 * when the definition has ActualizarPorChk set. No method reads a value that another one leaves on
 * the instance; ConnectionString is the only shared state. The Acuse methods add a second step
 * after saving, which attaches a bundled .rpt template keyed by the report Id. GetQueryVersion
 * supplies the version tag shown in the dashboard descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Comprobantes;
using System.Text.RegularExpressions;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Registers or refreshes report definitions by name. Every getOrCreate method follows the same
    /// order. It looks the report up by name, falls back to a fresh info object, and overwrites
    /// name, description, type and SQL. It rebuilds the prompt list, saves only when
    /// ActualizarPorChk is set, and returns the stored Id.
    /// </summary>
    public class CLS_ReportsBAL
    {
        /// <summary>
        /// These strings are the keys GetReport looks definitions up by. Changing one makes the
        /// lookup miss, so the next run builds a fresh definition under the new name instead of
        /// updating the stored one.
        /// </summary>
        public const string ReportNameFact_AuditaNET = "GetFacturasLN_AuditaNET";
        /// <summary>
        /// ReportNamePag_AuditaNET and the other satellite names next to it are read through the
        /// class name by the invoice, payment and payment-detail methods. The same literal
        /// therefore serves both as the GetReport key and as the Name written back before saving.
        /// </summary>
        public const string ReportNamePag_AuditaNET = "GetPagosLN_AuditaNET";
        public const string ReportNameFact_Guardata = "GetFacturasLN_Guardata";
        public const string ReportNamePag_Guardata = "GetPagosLN_Guardata";
        /// <summary>
        /// The two DetPag names give the payment-detail definitions their own stored entries, apart
        /// from the payment ones. The detail methods build the same SQL call and the same prompts
        /// as the payment methods, so the key is what keeps the entries apart.
        /// </summary>
        public const string ReportNameDetPag_Guardata = "GetPagosDETLN_Guardata";
        public const string ReportNameDetPag_AuditaNET = "GetPagosDETLN_AuditaNET";
        /// <summary>
        /// Of this first group, ReportNameBitacoras is the one name read by a method that no
        /// satellite check gates. GetOrCreateReportBitacoraVerification69And69B uses it for the
        /// lookup and again for Name.
        /// </summary>
        public const string ReportNameBitacoras = "GetBitacoraVerification69And69B";

        public const string ReportSummaryGeneral69B = "GetLoadSummaryGeneralA69B";
        public const string ReportSummaryGeneral69BBis = "GetLoadSummaryGeneralA69BBis";
        public const string ReportSummaryIndividual69B = "GetLoadSummaryIndividualA69B";
        public const string ReportSummaryIndividual69BBis = "GetLoadSummaryIndividualA69BBis";

        /// <summary>
        /// The new-RFC names feed the getOrCreateReportNewRFCS methods. Their prompts are a day
        /// range and a user name instead of the verification pair, and neither prompt is marked
        /// Obligatorio.
        /// </summary>
        public const string ReportNewRFCA69 = "GetNuevosRFCA69";
        public const string ReportNewRFCA69B = "GetNuevosRFCA69B";
        public const string ReportNewRFCA69BBis = "GetNuevosRFCA69BBis";
        public const string ReportNewRFCDOF69B = "GetNuevosRFCDOFA69B";
        public const string ReportNewRFCDOF69BBis = "GetNuevosRFCDOFA69BBis";
        public const string ReportNewRFCNOT69B = "GetNuevosRFCNOTA69B";
        public const string ReportNewRFCNOT69BBis = "GetNuevosRFCNOTA69BBis";
        public const string ReportNewRFCResumen69B = "GetNuevosRFCResumen69B";
        public const string ReportNewRFCResumen69BBis = "GetNuevosRFCResumen69BBis";

        /// <summary>
        /// The Article 69 summary names are declared apart from the 69B ones, but
        /// getOrCreateReportSummaryGeneral69 and getOrCreateReportSummaryIndividual69 follow the
        /// same steps as the 69B summaries.
        /// </summary>
        public const string ReportSummaryGeneral69 = "GetLoadSummaryGeneralA69";
        public const string ReportSummaryIndividual69 = "GetLoadSummaryIndividualA69";

        /// <summary>
        /// ReportDashboardEstatusIncidencia also forms the stored procedure name; see
        /// GetOrCreateReportDashboardEstatusIncidencia.
        /// </summary>
        public const string ReportDashboardLN69And69B = "DashBoardLN69_69B";
        public const string ReportDashboardEstatusIncidencia = "DashBoardLN_Incidencias";
        /// <summary>
        /// The client dashboard name differs from the supplier one only by the _Client suffix, so
        /// each dashboard has a separate stored definition. Neither of these two names is turned
        /// into a stored procedure name.
        /// </summary>
        public const string ReportDashboardLN69And69BClient = "DashBoardLN69_69B_Client";

        /// <summary>
        /// Only getOrCreateReportVerificationResultGeneralDOF69B hands this value on. Every other
        /// helper constructs its BAL and DAL objects without it.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// A caller that needs another database for the DOF general report can overwrite
        /// ConnectionString through its setter after construction.
        /// getOrCreateReportVerificationResultGeneralDOF69B reads the property when it runs, not at
        /// construction.
        /// </summary>
        public CLS_ReportsBAL()
        {
            // The value is copied once, at construction; a later change to the global setting does
            // not reach an existing instance.
            this.ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
        }
        /// <summary>
        /// Article 69 individual verification report. It returns the stored Id, or 0 when there is
        /// none and nothing was saved.
        /// </summary>
        public int getOrCreateReportVerificationResultIndividual69()
        {
            // The lookup, the DAL query and Save all sit inside this try. Any failure from them
            // reaches the caller as a plain Exception whose message begins with the method label.
            try
            {
                // idReport keeps 0 unless Save runs or the definition carries a positive Id, so 0
                // is what a caller sees when no definition exists and none was written.
                int idReport = 0;
                // The DAL object serves here only as the source of the SQL text assigned to the
                // definition further down.
                CLS_Articulo69DAL dal = new CLS_Articulo69DAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // This key is a literal rather than one of the public constants, so any other code
                // that fetches this report by name has to repeat the same string exactly.
                string reportName = "GetLoadIndividualA69";

                // GetReport is the only read of the stored definition. Name, Description,
                // ReportType and SQLStatement are overwritten below, while Id, ActualizarPorChk
                // and any field not assigned here keep what the lookup returned.
                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                // A missing report and one with a non-positive Id are treated the same: a new info
                // object is filled in.
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                // Name is written back even on a found definition, so the stored name stays equal
                // to the lookup key and the next call looks up the same text.
                report.Name = reportName;
                report.Description = "Reporte Resultados de Verificacion Individual A69";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The SQL text is fetched again on every call, so a changed query from
                // GetListaRFCIndividual69 reaches the stored definition the next time it is saved.
                report.SQLStatement = dal.GetListaRFCIndividual69();
                // The prompt list starts empty on every call. No prompt from the stored definition
                // is read or merged in, so the prompts handed to Save are exactly the two built
                // below.
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                // @VERIFICAR takes 0 to verify and 1 only to display. Obligatorio is left unset on
                // both prompts here, whereas the invoice, payment and division reports mark every
                // prompt as required.
                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                // @ORIGEN accepts 0, 1 or 2. The prompt gives no meaning for the codes; the
                // division reports spell out 0 as all, 1 as suppliers and 2 as clients for their
                // own @ORIGEN.
                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                // When ActualizarPorChk is false, nothing is written, and the name, SQL and
                // prompts assigned above are discarded.
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                // An existing positive Id wins over the value Save returned. Save's result is
                // returned only when report.Id is not positive afterwards.
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                // Worked cases: a found definition with Id 12 and the flag false returns 12
                // without saving. A fresh object with the flag true, whose Save returns 40 while
                // report.Id stays 0, returns 40. A fresh object with the flag false returns 0.
                return idReport;
            }
            catch (Exception exc)
            {
                // Only the message is kept, prefixed with the method name. The original exception
                // is not attached as InnerException, so its type and stack trace do not reach the
                // caller.
                throw new Exception("CLS_ReportsBAL.getOrCreateReportVerificationResultIndivisual69: " + exc.Message);
            }
        }
        /// <summary>
        /// Article 69 general verification report; the prompts and save rules are the same as for
        /// the individual one.
        /// </summary>
        public int getOrCreateReportVerificationResultGeneral69()
        {
            try
            {
                int idReport = 0;
                CLS_Articulo69DAL dal = new CLS_Articulo69DAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetLoadGeneralA69 keeps the general variant separate from GetLoadIndividualA69,
                // so both definitions can be stored at once and refreshed independently.
                string reportName = "GetLoadGeneralA69";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte Resultados de Verificacion General A69";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // This line, the name and the description are the only things that set this method
                // apart from the individual Article 69 one. The prompts and the save rules are
                // identical.
                report.SQLStatement = dal.GetListaRFCGeneral69();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    // Save receives the definition as the lookup returned it, or the fresh object,
                    // together with the two prompts built in this call.
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                // A return of 0 means the lookup found nothing usable and the definition's flag
                // did not allow a save.
                return idReport;
            }
            catch (Exception exc)
            {
                // The label in the message names this method, so a caller that reads only the text
                // can tell which definition failed to register.
                throw new Exception("CLS_ReportsBAL.getOrCreateReportVerificationResultGeneral69: " + exc.Message);
            }
        }

        /// <summary>
        /// Article 69B individual verification report; only the DAL class, name, description and
        /// SQL differ from the Article 69 version.
        /// </summary>
        public int getOrCreateReportVerificationResultIndividual69B()
        {
            try
            {
                int idReport = 0;
                // CLS_Articulo69BDAL supplies the 69B list queries. The 69B general method uses
                // the same class, and the 69B per-division method builds its own instance of it.
                CLS_Articulo69BDAL dal = new CLS_Articulo69BDAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetLoadIndividualA69B is the key for this definition; a different spelling here
                // would register a second definition instead of refreshing this one.
                string reportName = "GetLoadIndividualA69B";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte Resultados de Verificacion Individual A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // GetListaRFCIndividual69B is evaluated before the prompt list is built, so an
                // exception from the DAL means no prompt objects are created and nothing is saved.
                report.SQLStatement = dal.GetListaRFCIndividual69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    // Save is called only after both prompts are in the list; the list order
                    // @VERIFICAR then @ORIGEN is the order Save receives.
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                // The same positive-Id-wins rule as the other verification methods decides the
                // value returned here.
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportVerificationResultIndivisual69B: " + exc.Message);
            }
        }

        /// <summary>
        /// Article 69BBis individual verification report, built the same way from
        /// CLS_Articulo69BBisDAL.
        /// </summary>
        public int getOrCreateReportVerificationResultIndividual69BBis()
        {
            try
            {
                int idReport = 0;
                // CLS_Articulo69BBisDAL supplies the 69BBis queries. The 69BBis general method
                // builds it the same way, and the 69BBis per-division method creates one inline.
                CLS_Articulo69BBisDAL dal = new CLS_Articulo69BBisDAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetLoadIndividualA69BBis sits beside the 69 and 69B individual keys, and each
                // article keeps its own stored definition.
                string reportName = "GetLoadIndividualA69BBis";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte Resultados de Verificacion Individual A69BBis";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // GetListaRFCIndividual69BBis provides the statement. The prompts that follow are
                // the same pair of numeric codes as for 69 and 69B.
                report.SQLStatement = dal.GetListaRFCIndividual69BBis();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                // With the flag unset, the fresh 69BBis SQL is discarded and the stored definition
                // keeps whatever it held before this call.
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportVerificationResultIndivisual69BBis: " + exc.Message);
            }
        }
        /// <summary>
        /// Article 69B general verification report.
        /// </summary>
        public int getOrCreateReportVerificationResultGeneral69B()
        {
            try
            {
                int idReport = 0;
                // The 69B general method builds its own DAL instance rather than sharing the one
                // from the individual method, and no state passes between the two calls.
                CLS_Articulo69BDAL dal = new CLS_Articulo69BDAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = "GetLoadGeneralA69B";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte Resultados de Verificacion General A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // GetListaRFCGeneral69B is the general counterpart of the query used by the
                // individual 69B report.
                report.SQLStatement = dal.GetListaRFCGeneral69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                // When this save is skipped and the lookup found nothing, the method returns 0
                // even though a full definition was assembled in memory.
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportVerificationResultGeneral69B: " + exc.Message);
            }
        }

        /// <summary>
        /// Article 69BBis general verification report.
        /// </summary>
        public int getOrCreateReportVerificationResultGeneral69BBis()
        {
            try
            {
                int idReport = 0;
                CLS_Articulo69BBisDAL dal = new CLS_Articulo69BBisDAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetLoadGeneralA69BBis is the last of the six load keys for 69, 69B and 69BBis,
                // individual and general.
                string reportName = "GetLoadGeneralA69BBis";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte Resultados de Verificacion General A69BBis";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // GetListaRFCGeneral69BBis is the only call in this method that differs in kind
                // from the individual 69BBis method; the rest changes only in text.
                report.SQLStatement = dal.GetListaRFCGeneral69BBis();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportVerificationResultGeneral69BBis: " + exc.Message);
            }
        }

        /// <summary>
        /// Registers the Article 69 acknowledgement report with no prompts. When saving, it also
        /// stores the bundled AcuseVerificacionArticulo69.rpt as an attachment of the report
        /// record.
        /// </summary>
        public int getOrCreateReportAcuseVerificacionArt69()
        {
            try
            {
                int idReport = 0;
                // The statement is a literal SELECT, so running this definition yields that single
                // message row. This method stores no table query for it.
                string selectMessage = "Select 'Reporte interno para visualizar el último Acuse de proceso de verificación del Artículo 69 realizado' [Mensaje]";
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // AcuseVerificacionArt69 is both the report key and the value that, through
                // idReport, ties the attachment below to this report.
                string reportName = "AcuseVerificacionArt69";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte para visualizar el último Acuse de proceso de verificación del Artículo 69 realizado.";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The statement reads no table. It returns one row with a single literal column
                // named Mensaje.
                report.SQLStatement = selectMessage;
                // An empty list, not null, goes to Save, so this definition is stored with no
                // prompts; the dashboards pass null instead.
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }

                // The template is attached only after the report itself is saved, because the
                // attachment is keyed by the report Id. Moved above the save, a report not yet
                // stored would still have idReport at 0.
                if (report.ActualizarPorChk)
                {
                    // Bytes come from the assembly resources, so updating the template means
                    // rebuilding and running this method again with ActualizarPorChk set.
                    byte[] dataReport = Properties.Resources.AcuseVerificacionArticulo69;
                    // A separate CLS_FileAttach handles the template. The only link between it and
                    // the report saved above is idReport, used as IdSec.
                    CLS_FileAttach attachBAL = new CLS_FileAttach();
                    // The pair ("dbCONF_REPORTES", report Id) identifies the template attachment.
                    // When one is found it is overwritten rather than a second one being added.
                    CLS_FileAttachInfo attacReport = attachBAL.GetFileAttach("dbCONF_REPORTES", idReport, false);
                    // An attachment lookup that comes back with a non-positive Id is treated like
                    // a miss, the same rule applied to the report lookup.
                    if (attacReport == null || attacReport.Id <= 0)
                    {
                        // The initializer sets the two key fields that are assigned again just
                        // below, so a new attachment and a found one leave through the same
                        // assignments.
                        attacReport = new CLS_FileAttachInfo()
                        {
                            ProgramSec = "dbCONF_REPORTES",
                            IdSec = idReport,
                        };
                    }
                    // These two fields are reassigned even on a found attachment, so the record
                    // always ends up keyed to this report. AttachDate moves to now on every
                    // refresh. FileData is replaced with the resource bytes whether or not they
                    // changed.
                    attacReport.ProgramSec = "dbCONF_REPORTES";
                    attacReport.IdSec = idReport;
                    attacReport.AttachDate = DateTime.Now;
                    attacReport.FileName = "AcuseVerificacionArticulo69.rpt";
                    attacReport.FileData = dataReport;
                    // The attachment is saved after the report, and a failure here still lands in
                    // the catch. The report definition can therefore already be written when the
                    // caller sees the exception.
                    attachBAL.Save(attacReport);
                }
                // The value returned is the report Id, decided before the attachment step; the
                // attachment's own Id is never returned.
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportAcuseVerificacionArt69: " + exc.Message);
            }
        }

        /// <summary>
        /// Same steps as the Article 69 acknowledgement, using the 69B message, name and template
        /// resource.
        /// </summary>
        public int getOrCreateReportAcuseVerificacionArt69B()
        {
            try
            {
                int idReport = 0;
                // The message text differs from the Article 69 one only in the article, and it is
                // stored as the SQL in the same way.
                string selectMessage = "Select 'Reporte interno para visualizar el último Acuse de proceso de verificación del Artículo 69B realizado' [Mensaje]";
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // AcuseVerificacionArt69B keys both the report and, through idReport, its template
                // attachment.
                string reportName = "AcuseVerificacionArt69B";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte para visualizar el último Acuse de proceso de verificación del Artículo 69B realizado.";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                report.SQLStatement = selectMessage;
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                // The 69B acknowledgement takes the same two-phase route: save the definition
                // first, then attach the template under the resulting Id.
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }

                // This second check reads the same flag as the save above, so the template is
                // written only in a call that also saved the definition.
                if (report.ActualizarPorChk)
                {
                    // The 69B template; it is stored under the same "dbCONF_REPORTES" key scheme
                    // as the other acknowledgements, told apart only by the report Id.
                    byte[] dataReport = Properties.Resources.AcuseVerificacionArticulo69B;
                    CLS_FileAttach attachBAL = new CLS_FileAttach();
                    CLS_FileAttachInfo attacReport = attachBAL.GetFileAttach("dbCONF_REPORTES", idReport, false);
                    if (attacReport == null || attacReport.Id <= 0)
                    {
                        attacReport = new CLS_FileAttachInfo()
                        {
                            ProgramSec = "dbCONF_REPORTES",
                            IdSec = idReport,
                        };
                    }
                    attacReport.ProgramSec = "dbCONF_REPORTES";
                    attacReport.IdSec = idReport;
                    attacReport.AttachDate = DateTime.Now;
                    attacReport.FileName = "AcuseVerificacionArticulo69B.rpt";
                    attacReport.FileData = dataReport;
                    attachBAL.Save(attacReport);
                }
                // When the flag is false, the method returns the stored Id, or 0, without touching
                // the attachment.
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportAcuseVerificacionArt69B: " + exc.Message);
            }
        }

        /// <summary>
        /// Same steps as the Article 69 acknowledgement, using the 69BBis message, name and
        /// template resource.
        /// </summary>
        public int getOrCreateReportAcuseVerificacionArt69BBis()
        {
            try
            {
                int idReport = 0;
                // The 69BBis message follows the same pattern as the 69 and 69B messages, with
                // only the article changed.
                string selectMessage = "Select 'Reporte interno para visualizar el último Acuse de proceso de verificación del Artículo 69BBis realizado' [Mensaje]";
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // AcuseVerificacionArt69BBis is the third acknowledgement key, and the matching
                // resource and file name appear below.
                string reportName = "AcuseVerificacionArt69BBis";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte para visualizar el último Acuse de proceso de verificación del Artículo 69BBis realizado.";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                report.SQLStatement = selectMessage;
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }

                // The attachment step repeats the 69 and 69B logic; only the resource and FileName
                // differ.
                if (report.ActualizarPorChk)
                {
                    // The 69BBis template; the file name saved with it must stay in step with this
                    // resource.
                    byte[] dataReport = Properties.Resources.AcuseVerificacionArticulo69BBis;
                    CLS_FileAttach attachBAL = new CLS_FileAttach();
                    CLS_FileAttachInfo attacReport = attachBAL.GetFileAttach("dbCONF_REPORTES", idReport, false);
                    if (attacReport == null || attacReport.Id <= 0)
                    {
                        attacReport = new CLS_FileAttachInfo()
                        {
                            ProgramSec = "dbCONF_REPORTES",
                            IdSec = idReport,
                        };
                    }
                    attacReport.ProgramSec = "dbCONF_REPORTES";
                    attacReport.IdSec = idReport;
                    attacReport.AttachDate = DateTime.Now;
                    attacReport.FileName = "AcuseVerificacionArticulo69BBis.rpt";
                    attacReport.FileData = dataReport;
                    attachBAL.Save(attacReport);
                }
                // The result is the report Id, or 0 if nothing is stored, exactly as in the other
                // two acknowledgement methods.
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportAcuseVerificacionArt69BBis: " + exc.Message);
            }
        }

        /// <summary>
        /// Resolves the .rpt file path for a named report under the application folder. Only a null
        /// lookup result is rejected; an info with Id 0 or less is passed on to GetRPTFilePath as
        /// is.
        /// </summary>
        public string LookForReportRPT(string ReportName)
        {
            try
            {
                // StartupPath is the folder of the running executable, so the result does not
                // depend on the current directory.
                string pathRpt = System.Windows.Forms.Application.StartupPath;
                // reportInfo starts as null and is set only by GetReport, so the null check below
                // tests the lookup result alone.
                CLS_ReportInfo reportInfo = null;

                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                reportInfo = reportBAL.GetReport(ReportName);

                if (reportInfo == null)
                {
                    // After wrapping, the caller sees "CLS_ReportsBAL.LookForReportRPT: No se ha
                    // encontrado el reporte.".
                    throw new Exception("No se ha encontrado el reporte.");
                }
                // Only the executable folder and the stored Id reach GetRPTFilePath; the report
                // name is not passed on, so two names that resolve to the same Id produce the same
                // path.
                return reportBAL.GetRPTFilePath(pathRpt, reportInfo.Id);
            }
            catch (Exception exc)
            {
                // The inner "not found" exception is caught here too. Its text is prefixed once
                // with this label, and the original exception object is not kept.
                throw new Exception("CLS_ReportsBAL.LookForReportRPT: " + exc.Message);
            }
        }

        /// <summary>
        /// Only when GetSatellite("AuditaNET") returns an object is anything read or saved;
        /// otherwise the method returns 0 and the stored definition is left as it was.
        /// </summary>
        public int GetOrCreateReporteFacturasAuditaNET()
        {
            try
            {
                int idReporte = 0;

                // A satellite registration gates the report. Any non-null result from GetSatellite
                // lets the method go on, whatever that result's fields hold.
                CLS_SatelliteBAL SatelliteBAL = new CLS_SatelliteBAL();
                CLS_SatelliteInfo SatelliteInfo = SatelliteBAL.GetSatellite("AuditaNET");
                if (SatelliteInfo != null)
                {
                    CLS_ReportBAL BAL = new CLS_ReportBAL();
                    // Taking the name from the public constant keeps this key identical to
                    // whatever other code uses to fetch the same report.
                    string ReportName = CLS_ReportsBAL.ReportNameFact_AuditaNET;

                    CLS_ReportInfo report = BAL.GetReport(ReportName);
                    if (report == null || report.Id <= 0)
                    { report = new CLS_ReportInfo(); }
                    report.Name = ReportName;
                    report.Description = "Reporte Facturas relacionas a RFC en listas Negras AuditaNET";
                    report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                    // The module value selects the AuditaNET variant of the shared invoice query;
                    // the Guardata method calls the same DAL method with the other value.
                    report.SQLStatement = new ComprobantesDAL().GetFacturasGuardataAndAuditaNET(CLS_Enums_Info.InvoicesModule.AuditaNET);

                    // The two prompts built here are required text fields, unlike the optional
                    // numeric pair of the verification reports.
                    List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                    CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                    CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();

                    // Both prompts are required text. @Origen expects the words shown in the
                    // prompt (Proveedores, Clientes), not the numeric codes used by the division
                    // reports.
                    q1.FilterName = "@RFC";
                    q1.FilterPrompt = "RFC de proveedor o cliente";
                    q1.FieldType = "TEXTO";
                    q1.CompareOperator = "Igual a";
                    q1.Obligatorio = true;

                    // @RFC is added before @Origen; this list order is the order in which Save
                    // receives the prompts.
                    lst.Add(q1);

                    q2.FilterName = "@Origen";
                    q2.FilterPrompt = "Origen de datos(Proveedores, Clientes)";
                    q2.FieldType = "TEXTO";
                    q2.CompareOperator = "Igual a";
                    q2.Obligatorio = true;

                    lst.Add(q2);

                    // This save sits inside the satellite block, so it runs only when AuditaNET is
                    // registered and the definition's flag is set.
                    if (report.ActualizarPorChk)
                    {
                        idReporte = BAL.Save(report, lst);
                    }
                    if (report.Id > 0)
                    {
                        idReporte = report.Id;
                    }
                }
                // With the satellite missing, this returns 0 even if a definition under this name
                // was stored earlier. The caller cannot tell those two cases apart from the value
                // alone.
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReporteFacturasAuditaNET: " + exc.Message);
            }
        }

        /// <summary>
        /// Payment cross-check for AuditaNET, gated on the AuditaNET satellite the same way as the
        /// invoice report.
        /// </summary>
        public int GetOrCreateReportePagosAuditaNET()
        {
            try
            {
                // The satellite lookup runs before idReporte is declared. The order does not
                // matter, because nothing reads idReporte until the end of the method.
                CLS_SatelliteBAL SatelliteBAL = new CLS_SatelliteBAL();
                CLS_SatelliteInfo SatelliteInfo = SatelliteBAL.GetSatellite("AuditaNET");

                int idReporte = 0;

                if (SatelliteInfo != null)
                {
                    CLS_ReportBAL BAL = new CLS_ReportBAL();
                    // ReportNamePag_AuditaNET keys the payment definition; the detail method for
                    // AuditaNET uses ReportNameDetPag_AuditaNET for a separate entry.
                    string ReportName = CLS_ReportsBAL.ReportNamePag_AuditaNET;

                    CLS_ReportInfo report = BAL.GetReport(ReportName);
                    if (report == null || report.Id <= 0)
                    { report = new CLS_ReportInfo(); }
                    report.Name = ReportName;
                    report.Description = "Reporte pagos relacionas a RFC en listas Negras AuditaNET";
                    report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                    // Same DAL call as the Guardata payment report, differing only in the module
                    // value.
                    report.SQLStatement = new ComprobantesDAL().GetPagosGuardataAndAuditaNET(CLS_Enums_Info.InvoicesModule.AuditaNET);

                    // The prompt pair matches the invoice report's exactly, so one set of answers
                    // fits both AuditaNET reports.
                    List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                    CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                    CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();

                    q1.FilterName = "@RFC";
                    q1.FilterPrompt = "RFC de proveedor o cliente";
                    q1.FieldType = "TEXTO";
                    q1.CompareOperator = "Igual a";
                    q1.Obligatorio = true;

                    lst.Add(q1);

                    q2.FilterName = "@Origen";
                    q2.FilterPrompt = "Origen de datos(Proveedores, Clientes)";
                    q2.FieldType = "TEXTO";
                    q2.CompareOperator = "Igual a";
                    q2.Obligatorio = true;

                    lst.Add(q2);

                    if (report.ActualizarPorChk)
                    {
                        idReporte = BAL.Save(report, lst);
                    }
                    if (report.Id > 0)
                    {
                        idReporte = report.Id;
                    }
                }

                // The method returns 0 in two situations: the satellite is missing, or nothing is
                // stored and the save was skipped.
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportePagosAuditaNET: " + exc.Message);
            }
        }

        /// <summary>
        /// Invoice cross-check for Guardata. It returns 0 without touching the definition when the
        /// Guardata satellite is not registered.
        /// </summary>
        public int GetOrCreateReporteFacturasGuardata()
        {
            try
            {
                CLS_SatelliteBAL SatelliteBAL = new CLS_SatelliteBAL();
                // Guardata is looked up on its own; an AuditaNET registration does not enable this
                // report, and the reverse holds for the AuditaNET methods.
                CLS_SatelliteInfo SatelliteInfo = SatelliteBAL.GetSatellite("Guardata");

                int idReporte = 0;

                if (SatelliteInfo != null)
                {
                    CLS_ReportBAL BAL = new CLS_ReportBAL();
                    // ReportNameFact_Guardata keys this definition, separate from the AuditaNET
                    // invoice definition even though both use one DAL method.
                    string ReportName = CLS_ReportsBAL.ReportNameFact_Guardata;

                    CLS_ReportInfo report = BAL.GetReport(ReportName);
                    if (report == null || report.Id <= 0)
                    { report = new CLS_ReportInfo(); }
                    report.Name = ReportName;
                    report.Description = "Reporte Facturas relacionas a RFC en listas Negras Guardata";
                    report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                    // The Guardata value of the shared module enum selects the Guardata form of
                    // the invoice query from ComprobantesDAL.
                    report.SQLStatement = new ComprobantesDAL().GetFacturasGuardataAndAuditaNET(CLS_Enums_Info.InvoicesModule.Guardata);

                    List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                    CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                    CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();

                    q1.FilterName = "@RFC";
                    q1.FilterPrompt = "RFC de proveedor o cliente";
                    q1.FieldType = "TEXTO";
                    q1.CompareOperator = "Igual a";
                    q1.Obligatorio = true;

                    lst.Add(q1);

                    q2.FilterName = "@Origen";
                    q2.FilterPrompt = "Origen de datos(Proveedores, Clientes)";
                    q2.FieldType = "TEXTO";
                    q2.CompareOperator = "Igual a";
                    q2.Obligatorio = true;

                    lst.Add(q2);

                    // A save here needs both the Guardata satellite and the definition's flag;
                    // either one missing leaves the stored definition unchanged.
                    if (report.ActualizarPorChk)
                    {
                        idReporte = BAL.Save(report, lst);
                    }
                    if (report.Id > 0)
                    {
                        idReporte = report.Id;
                    }
                }
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReporteFacturasGuardata: " + exc.Message);
            }
        }

        /// <summary>
        /// Payment cross-check for Guardata, gated on the Guardata satellite.
        /// </summary>
        public int GetOrCreateReportePagosGuardata()
        {
            try
            {
                CLS_SatelliteBAL SatelliteBAL = new CLS_SatelliteBAL();
                // The payment report reads the Guardata satellite again rather than sharing a
                // result with the invoice method, since each method runs on its own.
                CLS_SatelliteInfo SatelliteInfo = SatelliteBAL.GetSatellite("Guardata");

                int idReporte = 0;

                if (SatelliteInfo != null)
                {
                    CLS_ReportBAL BAL = new CLS_ReportBAL();
                    // ReportNamePag_Guardata keeps the Guardata payment definition apart from the
                    // invoice one and from the payment-detail one.
                    string ReportName = CLS_ReportsBAL.ReportNamePag_Guardata;

                    CLS_ReportInfo report = BAL.GetReport(ReportName);
                    if (report == null || report.Id <= 0)
                    { report = new CLS_ReportInfo(); }
                    report.Name = ReportName;
                    report.Description = "Reporte pagos relacionas a RFC en listas Negras Guardata";
                    report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                    // GetPagosGuardataAndAuditaNET with the Guardata value is the same call that
                    // the Guardata detail method makes below.
                    report.SQLStatement = new ComprobantesDAL().GetPagosGuardataAndAuditaNET(CLS_Enums_Info.InvoicesModule.Guardata);

                    List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                    CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                    CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();

                    q1.FilterName = "@RFC";
                    q1.FilterPrompt = "RFC de proveedor o cliente";
                    q1.FieldType = "TEXTO";
                    q1.CompareOperator = "Igual a";
                    q1.Obligatorio = true;

                    lst.Add(q1);

                    q2.FilterName = "@Origen";
                    q2.FilterPrompt = "Origen de datos(Proveedores, Clientes)";
                    q2.FieldType = "TEXTO";
                    q2.CompareOperator = "Igual a";
                    q2.Obligatorio = true;

                    lst.Add(q2);

                    if (report.ActualizarPorChk)
                    {
                        idReporte = BAL.Save(report, lst);
                    }
                    if (report.Id > 0)
                    {
                        idReporte = report.Id;
                    }
                }

                // A return of 0 here can mean a missing satellite as well as a definition that is
                // not stored.
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportePagosGuardata: " + exc.Message);
            }
        }

        /// <summary>
        /// Gated on the Guardata satellite; it returns 0 when that satellite is absent.
        /// </summary>
        public int GetOrCreateReporteDetallesPagosGuardata()
        {
            try
            {
                CLS_SatelliteBAL SatelliteBAL = new CLS_SatelliteBAL();
                CLS_SatelliteInfo SatelliteInfo = SatelliteBAL.GetSatellite("Guardata");

                int idReporte = 0;

                if (SatelliteInfo != null)
                {
                    CLS_ReportBAL BAL = new CLS_ReportBAL();
                    // This detail definition has its own key, so it is stored apart from
                    // GetPagosLN_Guardata even though the SQL and prompts built here are the same.
                    string ReportName = CLS_ReportsBAL.ReportNameDetPag_Guardata;

                    CLS_ReportInfo report = BAL.GetReport(ReportName);
                    if (report == null || report.Id <= 0)
                    { report = new CLS_ReportInfo(); }
                    report.Name = ReportName;
                    // The description text is the same as the payment report's, so in any list of
                    // definitions only Name tells the two apart.
                    report.Description = "Reporte pagos relacionas a RFC en listas Negras Guardata";
                    report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                    // The SQL is the same Guardata payment call used by
                    // GetOrCreateReportePagosGuardata; only the stored name differs between the
                    // two definitions.
                    report.SQLStatement = new ComprobantesDAL().GetPagosGuardataAndAuditaNET(CLS_Enums_Info.InvoicesModule.Guardata);

                    List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                    CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                    CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();

                    q1.FilterName = "@RFC";
                    q1.FilterPrompt = "RFC de proveedor o cliente";
                    q1.FieldType = "TEXTO";
                    q1.CompareOperator = "Igual a";
                    q1.Obligatorio = true;

                    lst.Add(q1);

                    q2.FilterName = "@Origen";
                    q2.FilterPrompt = "Origen de datos(Proveedores, Clientes)";
                    q2.FieldType = "TEXTO";
                    q2.CompareOperator = "Igual a";
                    q2.Obligatorio = true;

                    lst.Add(q2);

                    if (report.ActualizarPorChk)
                    {
                        idReporte = BAL.Save(report, lst);
                    }
                    if (report.Id > 0)
                    {
                        idReporte = report.Id;
                    }
                }

                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReporteDetallesPagosGuardata: " + exc.Message);
            }
        }

        /// <summary>
        /// Gated on the AuditaNET satellite; it returns 0 when that satellite is absent.
        /// </summary>
        public int GetOrCreateReporteDetallesPagosAuditaNET()
        {
            try
            {
                CLS_SatelliteBAL SatelliteBAL = new CLS_SatelliteBAL();
                CLS_SatelliteInfo SatelliteInfo = SatelliteBAL.GetSatellite("AuditaNET");

                int idReporte = 0;

                if (SatelliteInfo != null)
                {
                    CLS_ReportBAL BAL = new CLS_ReportBAL();
                    // ReportNameDetPag_AuditaNET is the AuditaNET counterpart of the Guardata
                    // detail key, with the same SQL and prompts as the AuditaNET payment report.
                    string ReportName = CLS_ReportsBAL.ReportNameDetPag_AuditaNET;

                    CLS_ReportInfo report = BAL.GetReport(ReportName);
                    if (report == null || report.Id <= 0)
                    { report = new CLS_ReportInfo(); }
                    report.Name = ReportName;
                    report.Description = "Reporte pagos relacionas a RFC en listas Negras AuditaNET";
                    report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                    // The AuditaNET payment query is reused here, as in the Guardata detail method
                    // with its own module value.
                    report.SQLStatement = new ComprobantesDAL().GetPagosGuardataAndAuditaNET(CLS_Enums_Info.InvoicesModule.AuditaNET);

                    List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                    CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                    CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();

                    q1.FilterName = "@RFC";
                    q1.FilterPrompt = "RFC de proveedor o cliente";
                    q1.FieldType = "TEXTO";
                    q1.CompareOperator = "Igual a";
                    q1.Obligatorio = true;
                    lst.Add(q1);

                    q2.FilterName = "@Origen";
                    q2.FilterPrompt = "Origen de datos(Proveedores, Clientes)";
                    q2.FieldType = "TEXTO";
                    q2.CompareOperator = "Igual a";
                    q2.Obligatorio = true;
                    lst.Add(q2);

                    if (report.ActualizarPorChk)
                    {
                        idReporte = BAL.Save(report, lst);
                    }
                    if (report.Id > 0)
                    {
                        idReporte = report.Id;
                    }
                }

                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReporteDetallesPagosAuditaNET: " + exc.Message);
            }
        }

        /// <summary>
        /// Per-division roll-up of Article 69 listings. It has seven required prompts, every one
        /// marked Obligatorio.
        /// </summary>
        public int GetOrCreateReportConcentradoXDivisionArticulo69()
        {
            try
            {
                int idReporte = 0;
                // The Article 69 roll-up builds a named DAL instance, whereas the 69B and 69BBis
                // roll-ups create theirs inline; the result is the same, a SQL text.
                CLS_Articulo69DAL articulo69DAL = new CLS_Articulo69DAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetConcentradoArticulo69 is a literal key, like the other roll-ups, with no
                // public constant.
                string ReportName = "GetConcentradoArticulo69";
                CLS_ReportInfo report = reportBAL.GetReport(ReportName);

                if (report == null || report.Id <= 0)
                { report = new CLS_ReportInfo(); }
                report.Name = ReportName;
                report.Description = "Reporte para obtener RFCs que se encuentran en el articulo 69, por division.";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // GetConcentradoXDivisionA69 supplies the statement that the seven prompts below
                // are meant to feed.
                report.SQLStatement = articulo69DAL.GetConcentradoXDivisionA69();

                List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q3 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q4 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q5 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q6 = new CLS_ReportQuestionInfo();
                // Seven prompt objects are created up front, but the list takes its order from the
                // Add calls further down, not from these declarations.
                CLS_ReportQuestionInfo q7 = new CLS_ReportQuestionInfo();

                // @VerTotalFacturas and @Detalles are yes/no flags where 0 means no and 1 means
                // yes.
                q1.FilterName = "@VerTotalFacturas";
                q1.FilterPrompt = "Totales de facturas vigentes y canceladas(0 - No, 1 -Si).";
                q1.FieldType = "NUMERO";
                q1.CompareOperator = "Igual a";
                q1.Obligatorio = true;

                lst.Add(q1);

                // @Modulo codes are 0 for Guardata, 1 for AuditaNET and 2 for both. @ORIGEN codes
                // are 0 for all, 1 for suppliers and 2 for clients.
                q2.FilterName = "@Modulo";
                q2.FilterPrompt = "Modulos (0 - Guardata, 1 - AuditaNET, 2 - Ambos)";
                q2.FieldType = "NUMERO";
                q2.CompareOperator = "Igual a";
                q2.Obligatorio = true;

                lst.Add(q2);

                q3.FilterName = "@ORIGEN";
                q3.FilterPrompt = "Origen de datos(0 - Todos, 1 - Proveedores,2 - Clientes)";
                q3.FieldType = "NUMERO";
                q3.CompareOperator = "Igual a";
                q3.Obligatorio = true;

                lst.Add(q3);

                // The list order is VerTotalFacturas, Modulo, ORIGEN, Division, DivisionOrigen,
                // Empresa, Detalles. The q numbers do not follow it (q4 goes in sixth), so follow
                // the Add calls, not the variable names, when reordering.
                q5.FilterName = "@Division";
                q5.FilterPrompt = "Division ala que pertenece.";
                q5.FieldType = "TEXTO";
                q5.CompareOperator = "Igual a";
                q5.Obligatorio = true;

                lst.Add(q5);

                q6.FilterName = "@DivisionOrigen";
                q6.FilterPrompt = "Division Origen.";
                q6.FieldType = "TEXTO";
                q6.CompareOperator = "Igual a";
                q6.Obligatorio = true;

                lst.Add(q6);

                q4.FilterName = "@Empresa";
                q4.FilterPrompt = "Nombre de le empresa.";
                q4.FieldType = "TEXTO";
                q4.CompareOperator = "Igual a";
                q4.Obligatorio = true;

                lst.Add(q4);

                q7.FilterName = "@Detalles";
                q7.FilterPrompt = "Reporte con detalles(0 - No, 1 -Si).";
                q7.FieldType = "NUMERO";
                q7.CompareOperator = "Igual a";
                q7.Obligatorio = true;

                lst.Add(q7);

                // Save gets all seven required prompts in the Add order. A report run therefore
                // asks for VerTotalFacturas first and Detalles last.
                if (report.ActualizarPorChk)
                {
                    idReporte = reportBAL.Save(report, lst);
                }
                if (report.Id > 0)
                {
                    idReporte = report.Id;
                }
                // The return follows the same positive-Id-wins rule as the verification methods.
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportConcentradoXDivisionArticulo69: " + exc.Message);
            }
        }

        /// <summary>
        /// Article 69B per-division roll-up, with the same seven prompts in the same order as the
        /// Article 69 one.
        /// </summary>
        public int GetOrCreateReportConcentradoXDivisionArticulo69B()
        {
            try
            {
                int idReporte = 0;
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetConcentradoArticulo69B keeps the 69B roll-up separate from the 69 and 69BBis
                // ones.
                string ReportName = "GetConcentradoArticulo69B";
                CLS_ReportInfo report = reportBAL.GetReport(ReportName);

                if (report == null || report.Id <= 0)
                { report = new CLS_ReportInfo(); }
                report.Name = ReportName;
                report.Description = "Reporte para obtener RFCs que se encuentran en el articulo 69B, por division.";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The SQL comes from a new CLS_Articulo69BDAL.
                report.SQLStatement = new CLS_Articulo69BDAL().GetConcentradoXDivisionA69B();

                List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q3 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q4 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q5 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q6 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q7 = new CLS_ReportQuestionInfo();

                q1.FilterName = "@VerTotalFacturas";
                q1.FilterPrompt = "Totales de facturas vigentes y canceladas(0 - No, 1 -Si).";
                q1.FieldType = "NUMERO";
                q1.CompareOperator = "Igual a";
                q1.Obligatorio = true;
                // Each prompt here carries the same name, prompt text, field type and required
                // flag as in the Article 69 roll-up, so one set of answers serves all three
                // articles.
                lst.Add(q1);

                q2.FilterName = "@Modulo";
                q2.FilterPrompt = "Modulos (0 - Guardata, 1 - AuditaNET, 2 - Ambos)";
                q2.FieldType = "NUMERO";
                q2.CompareOperator = "Igual a";
                q2.Obligatorio = true;
                lst.Add(q2);

                q3.FilterName = "@ORIGEN";
                q3.FilterPrompt = "Origen de datos(0 - Todos, 1 - Proveedores,2 - Clientes)";
                q3.FieldType = "NUMERO";
                q3.CompareOperator = "Igual a";
                q3.Obligatorio = true;
                lst.Add(q3);

                q5.FilterName = "@Division";
                q5.FilterPrompt = "Division ala que pertenece.";
                q5.FieldType = "TEXTO";
                q5.CompareOperator = "Igual a";
                q5.Obligatorio = true;
                lst.Add(q5);

                q6.FilterName = "@DivisionOrigen";
                q6.FilterPrompt = "Division Origen.";
                q6.FieldType = "TEXTO";
                q6.CompareOperator = "Igual a";
                q6.Obligatorio = true;
                lst.Add(q6);

                // q4 (@Empresa) is added after DivisionOrigen, matching the Article 69 roll-up.
                q4.FilterName = "@Empresa";
                q4.FilterPrompt = "Nombre de le empresa.";
                q4.FieldType = "TEXTO";
                q4.CompareOperator = "Igual a";
                q4.Obligatorio = true;
                lst.Add(q4);

                q7.FilterName = "@Detalles";
                q7.FilterPrompt = "Reporte con detalles(0 - No, 1 -Si).";
                q7.FieldType = "NUMERO";
                q7.CompareOperator = "Igual a";
                q7.Obligatorio = true;
                lst.Add(q7);

                // The 69B roll-up is written only when its own definition's flag is set,
                // independently of the 69 and 69BBis roll-ups.
                if (report.ActualizarPorChk)
                {
                    idReporte = reportBAL.Save(report, lst);
                }
                if (report.Id > 0)
                {
                    idReporte = report.Id;
                }
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportConcentradoXDivisionArticulo69B: " + exc.Message);
            }
        }

        /// <summary>
        /// Article 69BBis per-division roll-up, with the same prompts and order as the other two.
        /// </summary>
        public int GetOrCreateReportConcentradoXDivisionArticulo69BBis()
        {
            try
            {
                int idReporte = 0;
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetConcentradoArticulo69BBis is the third per-division key.
                string ReportName = "GetConcentradoArticulo69BBis";
                CLS_ReportInfo report = reportBAL.GetReport(ReportName);
                if (report == null || report.Id <= 0)
                { report = new CLS_ReportInfo(); }
                report.Name = ReportName;
                report.Description = "Reporte para obtener RFCs que se encuentran en el articulo 69BBis, por division.";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The SQL comes from CLS_Articulo69BBisDAL.
                report.SQLStatement = new CLS_Articulo69BBisDAL().GetConcentradoXDivisionA69BBis();

                List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q3 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q4 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q5 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q6 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q7 = new CLS_ReportQuestionInfo();

                q1.FilterName = "@VerTotalFacturas";
                q1.FilterPrompt = "Totales de facturas vigentes y canceladas(0 - No, 1 -Si).";
                q1.FieldType = "NUMERO";
                q1.CompareOperator = "Igual a";
                q1.Obligatorio = true;
                lst.Add(q1);

                q2.FilterName = "@Modulo";
                q2.FilterPrompt = "Modulos (0 - Guardata, 1 - AuditaNET, 2 - Ambos)";
                q2.FieldType = "NUMERO";
                q2.CompareOperator = "Igual a";
                q2.Obligatorio = true;
                lst.Add(q2);

                q3.FilterName = "@ORIGEN";
                q3.FilterPrompt = "Origen de datos(0 - Todos, 1 - Proveedores,2 - Clientes)";
                q3.FieldType = "NUMERO";
                q3.CompareOperator = "Igual a";
                q3.Obligatorio = true;
                lst.Add(q3);

                q5.FilterName = "@Division";
                q5.FilterPrompt = "Division ala que pertenece.";
                q5.FieldType = "TEXTO";
                q5.CompareOperator = "Igual a";
                q5.Obligatorio = true;
                lst.Add(q5);

                q6.FilterName = "@DivisionOrigen";
                q6.FilterPrompt = "Division Origen.";
                q6.FieldType = "TEXTO";
                q6.CompareOperator = "Igual a";
                q6.Obligatorio = true;
                lst.Add(q6);

                q4.FilterName = "@Empresa";
                q4.FilterPrompt = "Nombre de le empresa.";
                q4.FieldType = "TEXTO";
                q4.CompareOperator = "Igual a";
                q4.Obligatorio = true;
                lst.Add(q4);

                q7.FilterName = "@Detalles";
                q7.FilterPrompt = "Reporte con detalles(0 - No, 1 -Si).";
                q7.FieldType = "NUMERO";
                q7.CompareOperator = "Igual a";
                q7.Obligatorio = true;
                lst.Add(q7);

                // As with the other two roll-ups, an unset flag leaves the previously stored
                // 69BBis statement and prompts in place.
                if (report.ActualizarPorChk)
                {
                    idReporte = reportBAL.Save(report, lst);
                }
                if (report.Id > 0)
                {
                    idReporte = report.Id;
                }
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportConcentradoXDivisionArticulo69BBis: " + exc.Message);
            }
        }

        #region ART69DOF
        /// <summary>
        /// Article 69B general verification fed from the DOF list. Unlike its siblings, it can take
        /// its SQL from an embedded script with table-name placeholders.
        /// </summary>
        public int getOrCreateReportVerificationResultGeneralDOF69B()
        {
            try
            {
                // CLS_MAESTRA is created first and carries this instance's ConnectionString. It is
                // used only in the branch that rewrites the resource script.
                CLS_MAESTRA headerBAL = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };
                int idReport = 0;
                // The DAL is created unconditionally but used only when the embedded script is
                // null or empty.
                CLS_RFCDOF69BDAL dal = new CLS_RFCDOF69BDAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = "GetLoadGeneralDOFA69B";
                // The embedded script is read on every call. Its presence alone decides whether
                // table-name substitution runs or the DAL query is stored.
                string scriptSQL = Properties.Resources.usp_RPT_REPORTE_GETLOADGENERALDOFA69B;
                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte Resultados de Verificacion General DOF A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The embedded script is preferred. The DAL query is used only when the resource
                // text is null or empty. The DAL query gets no table-name substitution here.
                if (!System.String.IsNullOrEmpty(scriptSQL))
                {
                    // The physical table names are resolved through the CLS_MAESTRA built with
                    // this instance's ConnectionString. This is the only place in the class where
                    // ConnectionString is passed on.
                    string HeaderRFCDOF69B = headerBAL.GetHeaderTableName("RFCDOF69B");
                    string HeaderClient = headerBAL.GetHeaderTableName("eClient");
                    string HeaderSupplier = headerBAL.GetHeaderTableName("eSupplier");
                    string HeaderDigitalizador69 = headerBAL.GetHeaderTableName("Digitalizador_Articulo69");

                    // string.Replace is ordinal and case-sensitive and rewrites every occurrence.
                    // Any text that contains one of these tokens is therefore replaced too,
                    // including inside a longer name such as @PROVEEDORES. The real prompt
                    // parameters of this report, @VERIFICAR and @ORIGEN, must not begin with any
                    // of these four tokens. Lowercase spellings of the tokens are left untouched.
                    scriptSQL = scriptSQL.Replace("@ECLIENT", HeaderClient);
                    scriptSQL = scriptSQL.Replace("@PROVEEDOR", HeaderSupplier);
                    scriptSQL = scriptSQL.Replace("@RFCDOF69B", HeaderRFCDOF69B);
                    scriptSQL = scriptSQL.Replace("@DIGARTICULO69", HeaderDigitalizador69);

                    // The table names are substituted before saving, so the stored SQL carries
                    // them as literals. If GetHeaderTableName later returns different names, this
                    // method must run again with ActualizarPorChk set for the saved statement to
                    // follow.
                    report.SQLStatement = scriptSQL;
                }
                else
                {
                    // This fallback statement is stored as the DAL returns it, with none of the
                    // four substitutions applied above.
                    report.SQLStatement = dal.GetListaRFCDOFGeneral69B();
                }
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                // Saving stores the substituted script or the DAL text, whichever branch ran,
                // together with the two verification prompts.
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportVerificationResultGeneralDOF69B: " + exc.Message);
            }
        }

        /// <summary>
        /// Article 69B general verification fed from notifications; the prompts and save rules
        /// match the other verification reports.
        /// </summary>
        public int getOrCreateReportVerificationResultGeneralNOT69B()
        {
            try
            {
                int idReport = 0;
                // CLS_RFCNotificaciones69BDAL supplies the notification-based 69B queries, used
                // here and by the individual notification report.
                CLS_RFCNotificaciones69BDAL dal = new CLS_RFCNotificaciones69BDAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetLoadGeneralNOTA69B keeps the notification definition apart from the DOF one,
                // GetLoadGeneralDOFA69B.
                string reportName = "GetLoadGeneralNOTA69B";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte Resultados de Verificacion General Notificaciones A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // Unlike the DOF general report, this statement always comes from the DAL; no
                // resource script or table-name substitution is involved.
                report.SQLStatement = dal.GetListaRFCNOTGeneral69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportVerificationResultGeneralNOT69B: " + exc.Message);
            }
        }

        /// <summary>
        /// Article 69B individual verification fed from the DOF list. Its SQL always comes from the
        /// DAL, with no resource script.
        /// </summary>
        public int getOrCreateReportVerificationResultIndividualDOF69B()
        {
            try
            {
                int idReport = 0;
                // The DOF DAL supplies the individual statement; this method creates no
                // CLS_MAESTRA and does not read ConnectionString.
                CLS_RFCDOF69BDAL dal = new CLS_RFCDOF69BDAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = "GetLoadIndividualDOFA69B";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte Resultados de Verificacion Individual DOF A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // GetListaRFCDOFIndividual69B is stored as returned, so any table names it holds
                // are whatever the DAL builds into it.
                report.SQLStatement = dal.GetListaRFCDOFIndividual69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportVerificationResultIndividualDOF69B: " + exc.Message);
            }
        }

        /// <summary>
        /// Article 69B individual verification fed from notifications.
        /// </summary>
        public int getOrCreateReportVerificationResultIndividualNOT69B()
        {
            try
            {
                int idReport = 0;
                CLS_RFCNotificaciones69BDAL dal = new CLS_RFCNotificaciones69BDAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetLoadIndividualNOTA69B is the individual notification key, paired with
                // GetLoadGeneralNOTA69B above.
                string reportName = "GetLoadIndividualNOTA69B";

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                // The description text is the same as the plain 69B individual report's, so only
                // Name separates the two definitions.
                report.Description = "Reporte Resultados de Verificacion Individual A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                report.SQLStatement = dal.GetListaRFCNOTIndividual69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportVerificationResultIndividualNOT69B: " + exc.Message);
            }
        }
        #endregion

        #region HeaderAndDetails
        /// <summary>
        /// Header part of the combined 69/69B/69BBis division roll-up, with six required prompts.
        /// </summary>
        public int GetOrCreateReportConcentradoXDivisionArticulo69And69BHeader()
        {
            try
            {
                int idReporte = 0;
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // The header part of the combined roll-up has its own key, apart from the details
                // and the combined definitions.
                string ReportName = "GetConcentradoArticulo69by69BHeader";
                CLS_ReportInfo report = reportBAL.GetReport(ReportName);

                if (report == null || report.Id <= 0)
                { report = new CLS_ReportInfo(); }
                report.Name = ReportName;
                report.Description = "Reporte para obtener RFCs que se encuentran en el articulo 69-69B-69BBis, por division Encabezado.";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // GetScriptsConcentratedHeader provides the statement; the six prompts below
                // supply its parameters by name.
                report.SQLStatement = new ComprobantesDAL().GetScriptsConcentratedHeader();

                List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q3 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q4 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q5 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q6 = new CLS_ReportQuestionInfo();

                // The company RFC is @RFCEMPRESA here, while the details report names the same
                // prompt @RFC. Each script has to use its own parameter name.
                q1.FilterName = "@RFCEMPRESA";
                q1.FilterPrompt = "RFC Empresa.";
                q1.FieldType = "TEXTO";
                q1.CompareOperator = "Igual a";
                q1.Obligatorio = true;

                lst.Add(q1);

                q2.FilterName = "@EMPRESA";
                q2.FilterPrompt = "Empresa.";
                q2.FieldType = "TEXTO";
                q2.CompareOperator = "Igual a";
                q2.Obligatorio = true;

                lst.Add(q2);

                // @CURRENTARTICLE codes are 0 for 69, 1 for 69B and 2 for 69BBis. @ORIGINTYPE uses
                // 0 for all, 1 for suppliers and 2 for clients.
                q3.FilterName = "@CURRENTARTICLE";
                q3.FilterPrompt = "Articulo(0 - 69, 1 -69B, 2 - 69BBis).";
                q3.FieldType = "NUMERO";
                q3.CompareOperator = "Igual a";
                q3.Obligatorio = true;

                lst.Add(q3);

                q4.FilterName = "@ORIGINTYPE";
                q4.FilterPrompt = "Origen(0 - Todos, 1 - Proveedores,2 - Clientes)";
                q4.FieldType = "NUMERO";
                q4.CompareOperator = "Igual a";
                q4.Obligatorio = true;

                lst.Add(q4);

                q5.FilterName = "@DIVISION";
                q5.FilterPrompt = "Division.";
                q5.FieldType = "TEXTO";
                q5.CompareOperator = "Igual a";
                q5.Obligatorio = true;

                lst.Add(q5);

                q6.FilterName = "@DIVISIONORIGEN";
                q6.FilterPrompt = "Division Origen.";
                q6.FieldType = "TEXTO";
                q6.CompareOperator = "Igual a";
                q6.Obligatorio = true;

                // Six required prompts go to Save in this order: company RFC, company, article,
                // origin, division, source division.
                lst.Add(q6);

                if (report.ActualizarPorChk)
                {
                    idReporte = reportBAL.Save(report, lst);
                }
                if (report.Id > 0)
                {
                    idReporte = report.Id;
                }
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportConcentradoXDivisionArticulo69And69BHeader: " + exc.Message);
            }
        }

        /// <summary>
        /// Details part of the combined roll-up, with four required prompts.
        /// </summary>
        public int GetOrCreateReportConcentradoXDivisionArticulo69And69BDetails()
        {
            try
            {
                int idReporte = 0;
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetConcentradoArticulo69by69BDetails is the details key, the counterpart of the
                // header key above.
                string ReportName = "GetConcentradoArticulo69by69BDetails";
                CLS_ReportInfo report = reportBAL.GetReport(ReportName);

                if (report == null || report.Id <= 0)
                { report = new CLS_ReportInfo(); }
                report.Name = ReportName;
                report.Description = "Reporte para obtener RFCs que se encuentran en el articulo 69-69B-69BBis, por division Detalles.";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // GetScriptsConcentratedDetails provides the statement for the four prompts below.
                report.SQLStatement = new ComprobantesDAL().GetScriptsConcentratedDetails();

                List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q3 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q4 = new CLS_ReportQuestionInfo();

                // Per its prompt text, @RFC here carries the company RFC, the value the header
                // report takes as @RFCEMPRESA.
                q1.FilterName = "@RFC";
                q1.FilterPrompt = "RFC Empresa.";
                q1.FieldType = "TEXTO";
                q1.CompareOperator = "Igual a";
                q1.Obligatorio = true;

                lst.Add(q1);

                // The article codes are 0 for 69, 1 for 69B and 2 for 69BBis, the same as in the
                // header report.
                q2.FilterName = "@CURRENTARTICLE";
                q2.FilterPrompt = "Articulo(0 - 69, 1 -69B, 2-69BBis).";
                q2.FieldType = "NUMERO";
                q2.CompareOperator = "Igual a";
                q2.Obligatorio = true;

                lst.Add(q2);

                q3.FilterName = "@ORIGINTYPE";
                q3.FilterPrompt = "Origen(0 - Todos, 1 - Proveedores,2 - Clientes)";
                q3.FieldType = "NUMERO";
                q3.CompareOperator = "Igual a";
                q3.Obligatorio = true;

                lst.Add(q3);

                // Here the parameter is @MODULO; the combined header-and-details report uses
                // @MODULE.
                q4.FilterName = "@MODULO";
                q4.FilterPrompt = "Modulos (0 - Guardata, 1 - AuditaNET, 2 - Ambos)";
                q4.FieldType = "NUMERO";
                q4.CompareOperator = "Igual a";
                q4.Obligatorio = true;

                lst.Add(q4);

                if (report.ActualizarPorChk)
                {
                    idReporte = reportBAL.Save(report, lst);
                }
                if (report.Id > 0)
                {
                    idReporte = report.Id;
                }
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportConcentradoXDivisionArticulo69And69BDetails: " + exc.Message);
            }
        }

        /// <summary>
        /// Combined header-and-details roll-up, with two required prompts.
        /// </summary>
        public int GetOrCreateReportConcentradoXDivisionHeaderAndDetails()
        {
            try
            {
                int idReporte = 0;
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // GetConcentradoHeaderAndDetails keys the combined definition, which asks for only
                // an article and a module.
                string ReportName = "GetConcentradoHeaderAndDetails";
                CLS_ReportInfo report = reportBAL.GetReport(ReportName);

                if (report == null || report.Id <= 0)
                { report = new CLS_ReportInfo(); }
                report.Name = ReportName;
                report.Description = "Reporte para concentrado, por division encabezado + detalles.";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // GetScriptsConcentratedHeaderAndDetails supplies the combined statement.
                report.SQLStatement = new ComprobantesDAL().GetScriptsConcentratedHeaderAndDetails();

                List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();

                // This prompt lists only 0 (69) and 1 (69B).
                q1.FilterName = "@CURRENTARTICLE";
                q1.FilterPrompt = "Articulo(0 - 69, 1 -69B).";
                q1.FieldType = "NUMERO";
                q1.CompareOperator = "Igual a";
                q1.Obligatorio = true;

                lst.Add(q1);

                // @MODULE is declared TEXTO, while the prompt shows numeric codes.
                q2.FilterName = "@MODULE";
                q2.FilterPrompt = "Modulos (0 - Guardata, 1 - AuditaNET)";
                q2.FieldType = "TEXTO";
                q2.CompareOperator = "Igual a";
                q2.Obligatorio = true;

                lst.Add(q2);

                // Both required prompts reach Save in the order @CURRENTARTICLE, then @MODULE.
                if (report.ActualizarPorChk)
                {
                    idReporte = reportBAL.Save(report, lst);
                }
                if (report.Id > 0)
                {
                    idReporte = report.Id;
                }
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportConcentradoXDivisionHeaderAndDetails: " + exc.Message);
            }
        }
        #endregion

        /// <summary>
        /// Verification log report; the name comes from ReportNameBitacoras, used both for the
        /// lookup and for the saved name.
        /// </summary>
        public int GetOrCreateReportBitacoraVerification69And69B()
        {
            try
            {
                int idReporte = 0;
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // The constant is read directly in the lookup, and the same constant is assigned
                // to Name below.
                CLS_ReportInfo report = reportBAL.GetReport(CLS_ReportsBAL.ReportNameBitacoras);

                if (report == null || report.Id <= 0)
                { report = new CLS_ReportInfo(); }
                report.Name = CLS_ReportsBAL.ReportNameBitacoras;
                report.Description = "Reporte de bitacoras de verificacion.";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The log statement comes from CLS_Articulo69DAL, even though the report covers
                // both 69 and 69B.
                report.SQLStatement = new CLS_Articulo69DAL().GetBitacoraVerification69And69B();

                List<CLS_ReportQuestionInfo> lst = new List<CLS_ReportQuestionInfo>();

                CLS_ReportQuestionInfo q1 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q2 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q3 = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo q4 = new CLS_ReportQuestionInfo();

                // @ARTICULO lists only 0 (69) and 1 (69B).
                q1.FilterName = "@ARTICULO";
                q1.FilterPrompt = "Articulo(0 - 69, 1 -69B).";
                q1.FieldType = "NUMERO";
                q1.CompareOperator = "Igual a";
                q1.Obligatorio = true;

                lst.Add(q1);

                // @EMPRESA, @DIVISION and @CARGAR follow @ARTICULO as required prompts, four in
                // all.
                q2.FilterName = "@EMPRESA";
                q2.FilterPrompt = "Empresa Origen";
                q2.FieldType = "TEXTO";
                q2.CompareOperator = "Igual a";
                q2.Obligatorio = true;

                lst.Add(q2);

                q3.FilterName = "@DIVISION";
                q3.FilterPrompt = "Division de la Empresa";
                q3.FieldType = "TEXTO";
                q3.CompareOperator = "Igual a";
                q3.Obligatorio = true;

                lst.Add(q3);

                // @CARGAR is 0 to load data and 1 to skip loading, the reverse of the 0/1 yes/no
                // flags used by @Detalles.
                q4.FilterName = "@CARGAR";
                q4.FilterPrompt = "Cargar (0 - Con carga de datos , 1 - Sin cargar datos)";
                q4.FieldType = "NUMERO";
                q4.CompareOperator = "Igual a";
                q4.Obligatorio = true;

                lst.Add(q4);

                if (report.ActualizarPorChk)
                {
                    idReporte = reportBAL.Save(report, lst);
                }
                if (report.Id > 0)
                {
                    idReporte = report.Id;
                }
                return idReporte;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportBitacoraVerification69And69B: " + exc.Message);
            }
        }

        public int getOrCreateReportSummaryGeneral69B()
        {
            try
            {
                int idReport = 0;
                // The SQL for every summary method comes from a CLS_ResumenGenLNBAL; each method
                // creates its own instance.
                CLS_ResumenGenLNBAL bal = new CLS_ResumenGenLNBAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportSummaryGeneral69B;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte resumen de verificacion general A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // ScriptsLoadResumenGeneral69B supplies the statement; the key comes from the
                // public constant ReportSummaryGeneral69B.
                report.SQLStatement = bal.ScriptsLoadResumenGeneral69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportSummaryGeneral69B: " + exc.Message);
            }
        }

        /// <summary>
        /// General summary for 69BBis.
        /// </summary>
        public int getOrCreateReportSummaryGeneral69BBis()
        {
            try
            {
                int idReport = 0;
                CLS_ResumenGenLNBAL bal = new CLS_ResumenGenLNBAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportSummaryGeneral69BBis;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte resumen de verificacion general A69BBis";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The 69BBis general summary script is fetched the same way, so a change in the
                // BAL reaches storage at the next save.
                report.SQLStatement = bal.ScriptsLoadResumenGeneral69BBis();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportSummaryGeneral69BBis: " + exc.Message);
            }
        }

        /// <summary>
        /// Individual summary for 69B.
        /// </summary>
        public int getOrCreateReportSummaryIndividual69B()
        {
            try
            {
                int idReport = 0;
                CLS_ResumenGenLNBAL bal = new CLS_ResumenGenLNBAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportSummaryIndividual69B;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte resumen de verificacion individual A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The individual 69B summary uses ScriptsLoadResumenIndividual69B, under the key
                // from ReportSummaryIndividual69B.
                report.SQLStatement = bal.ScriptsLoadResumenIndividual69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportSummaryIndividual69B: " + exc.Message);
            }
        }

        /// <summary>
        /// Individual summary for 69BBis.
        /// </summary>
        public int getOrCreateReportSummaryIndividual69BBis()
        {
            try
            {
                int idReport = 0;
                CLS_ResumenGenLNBAL bal = new CLS_ResumenGenLNBAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportSummaryIndividual69BBis;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte resumen de verificacion individual A69BBis";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // ScriptsLoadResumenIndividual69BBis completes the four 69B and 69BBis summary
                // statements.
                report.SQLStatement = bal.ScriptsLoadResumenIndividual69BBis();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportSummaryIndividual69BBis: " + exc.Message);
            }
        }

        /// <summary>
        /// New-listing report for Article 69. It takes a day range and a user name, and neither
        /// prompt is marked required.
        /// </summary>
        public int getOrCreateReportNewRFCSA69()
        {
            try
            {
                int idReport = 0;
                // The Article 69 new-listing SQL comes from CLS_Articulo69BAL, a BAL rather than a
                // DAL.
                CLS_Articulo69BAL bal = new CLS_Articulo69BAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportNewRFCA69;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte de Nuevos RFC Listas Negras A69";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // ScriptsNewRFCsA69 is stored as the SQL. Its parameters are expected to be @RANGO
                // and @USUARIO, as prompted below.
                report.SQLStatement = bal.ScriptsNewRFCsA69();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionRango = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionUser = new CLS_ReportQuestionInfo();

                // @RANGO is a number of days to look back over, per the prompt, and @USUARIO is
                // free text.
                questionRango.FilterName = "@RANGO";
                questionRango.FilterPrompt = "Rango de dias a validar.";
                questionRango.FieldType = "NUMERO";
                questionRango.CompareOperator = "Igual a";
                lstQuestions.Add(questionRango);

                questionUser.FilterName = "@USUARIO";
                questionUser.FilterPrompt = "USUARIO.";
                questionUser.FieldType = "TEXTO";
                questionUser.CompareOperator = "Igual a";
                lstQuestions.Add(questionUser);

                // Both prompts reach Save with Obligatorio left unset, so their required state is
                // whatever a new CLS_ReportQuestionInfo holds.
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportNewRFCSA69: " + exc.Message);
            }
        }

        /// <summary>
        /// New-listing report for 69B; its SQL comes from CLS_Articulo69B_BAL.
        /// </summary>
        public int getOrCreateReportNewRFCSA69B()
        {
            try
            {
                int idReport = 0;
                CLS_Articulo69B_BAL bal = new CLS_Articulo69B_BAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportNewRFCA69B;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte de Nuevos RFC Listas Negras A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // ScriptsNewRFCsA69B provides the 69B new-listing statement under the
                // ReportNewRFCA69B key.
                report.SQLStatement = bal.ScriptsNewRFCsA69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionRango = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionUser = new CLS_ReportQuestionInfo();

                questionRango.FilterName = "@RANGO";
                questionRango.FilterPrompt = "Rango de dias a validar.";
                questionRango.FieldType = "NUMERO";
                questionRango.CompareOperator = "Igual a";
                lstQuestions.Add(questionRango);

                questionUser.FilterName = "@USUARIO";
                questionUser.FilterPrompt = "USUARIO.";
                questionUser.FieldType = "TEXTO";
                questionUser.CompareOperator = "Igual a";
                lstQuestions.Add(questionUser);

                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportNewRFCSA69B: " + exc.Message);
            }
        }

        /// <summary>
        /// New-listing report for 69BBis; its SQL comes from CLS_Articulo69BBis_BAL.
        /// </summary>
        public int getOrCreateReportNewRFCSA69BBis()
        {
            try
            {
                int idReport = 0;
                CLS_Articulo69BBis_BAL bal = new CLS_Articulo69BBis_BAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportNewRFCA69BBis;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte de Nuevos RFC Listas Negras A69BBis";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // ScriptsNewRFCsA69BBis provides the 69BBis statement under the
                // ReportNewRFCA69BBis key.
                report.SQLStatement = bal.ScriptsNewRFCsA69BBis();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionRango = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionUser = new CLS_ReportQuestionInfo();

                questionRango.FilterName = "@RANGO";
                questionRango.FilterPrompt = "Rango de dias a validar.";
                questionRango.FieldType = "NUMERO";
                questionRango.CompareOperator = "Igual a";
                lstQuestions.Add(questionRango);

                questionUser.FilterName = "@USUARIO";
                questionUser.FilterPrompt = "USUARIO.";
                questionUser.FieldType = "TEXTO";
                questionUser.CompareOperator = "Igual a";
                lstQuestions.Add(questionUser);

                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportNewRFCSA69BBis: " + exc.Message);
            }
        }

        /// <summary>
        /// New listings from the 69B DOF list. The SQL comes from CLS_RFCDOF69BBAL, and the prompts
        /// are the day range and user pair.
        /// </summary>
        public int getOrCreateReportNewRFCSDOFA69B()
        {
            try
            {
                int idReport = 0;
                CLS_RFCDOF69BBAL bal = new CLS_RFCDOF69BBAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportNewRFCDOF69B;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte de Nuevos RFC Listas Negras DOF A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // ScriptsNewRFCsDOFA69B is stored under ReportNewRFCDOF69B with the same two
                // prompts as the other new-listing reports.
                report.SQLStatement = bal.ScriptsNewRFCsDOFA69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionRango = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionUser = new CLS_ReportQuestionInfo();

                questionRango.FilterName = "@RANGO";
                questionRango.FilterPrompt = "Rango de dias a validar.";
                questionRango.FieldType = "NUMERO";
                questionRango.CompareOperator = "Igual a";
                lstQuestions.Add(questionRango);

                questionUser.FilterName = "@USUARIO";
                questionUser.FilterPrompt = "USUARIO.";
                questionUser.FieldType = "TEXTO";
                questionUser.CompareOperator = "Igual a";
                lstQuestions.Add(questionUser);

                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportNewRFCSDOFA69B: " + exc.Message);
            }
        }

        /// <summary>
        /// New listings from the 69B notifications list.
        /// </summary>
        public int getOrCreateReportNewRFCSNOTA69B()
        {
            try
            {
                int idReport = 0;
                CLS_RFCNotificaciones69BBAL bal = new CLS_RFCNotificaciones69BBAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportNewRFCNOT69B;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte de Nuevos RFC Listas Negras NOT A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // ScriptsNewRFCsNOTA69B is stored under ReportNewRFCNOT69B.
                report.SQLStatement = bal.ScriptsNewRFCsNOTA69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionRango = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionUser = new CLS_ReportQuestionInfo();

                questionRango.FilterName = "@RANGO";
                questionRango.FilterPrompt = "Rango de dias a validar.";
                questionRango.FieldType = "NUMERO";
                questionRango.CompareOperator = "Igual a";
                lstQuestions.Add(questionRango);

                questionUser.FilterName = "@USUARIO";
                questionUser.FilterPrompt = "USUARIO.";
                questionUser.FieldType = "TEXTO";
                questionUser.CompareOperator = "Igual a";
                lstQuestions.Add(questionUser);

                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportNewRFCSNOTA69B: " + exc.Message);
            }
        }

        /// <summary>
        /// New-listing summary for 69B, built from CLS_ResumenGenLNBAL.
        /// </summary>
        public int getOrCreateReportNewRFCSResumenA69B()
        {
            try
            {
                int idReport = 0;
                CLS_ResumenGenLNBAL bal = new CLS_ResumenGenLNBAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportNewRFCResumen69B;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte de Nuevos RFCs Resumen A69B";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The new-listing summaries take their SQL from CLS_ResumenGenLNBAL, like the
                // verification summaries, but ask for the day range and user prompts.
                report.SQLStatement = bal.ScriptsNewRFCsResumenA69B();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionRango = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionUser = new CLS_ReportQuestionInfo();

                questionRango.FilterName = "@RANGO";
                questionRango.FilterPrompt = "Rango de dias a validar.";
                questionRango.FieldType = "NUMERO";
                questionRango.CompareOperator = "Igual a";
                lstQuestions.Add(questionRango);

                questionUser.FilterName = "@USUARIO";
                questionUser.FilterPrompt = "USUARIO.";
                questionUser.FieldType = "TEXTO";
                questionUser.CompareOperator = "Igual a";
                lstQuestions.Add(questionUser);

                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportNewRFCSResumenA69B: " + exc.Message);
            }
        }

        /// <summary>
        /// New-listing summary for 69BBis.
        /// </summary>
        public int getOrCreateReportNewRFCSResumenA69BBis()
        {
            try
            {
                int idReport = 0;
                CLS_ResumenGenLNBAL bal = new CLS_ResumenGenLNBAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportNewRFCResumen69BBis;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte de Nuevos RFCs Resumen A69BBis";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // ScriptsNewRFCsResumenA69BBis is stored under ReportNewRFCResumen69BBis.
                report.SQLStatement = bal.ScriptsNewRFCsResumenA69BBis();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionRango = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionUser = new CLS_ReportQuestionInfo();

                questionRango.FilterName = "@RANGO";
                questionRango.FilterPrompt = "Rango de dias a validar.";
                questionRango.FieldType = "NUMERO";
                questionRango.CompareOperator = "Igual a";
                lstQuestions.Add(questionRango);

                questionUser.FilterName = "@USUARIO";
                questionUser.FilterPrompt = "USUARIO.";
                questionUser.FieldType = "TEXTO";
                questionUser.CompareOperator = "Igual a";
                lstQuestions.Add(questionUser);

                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportNewRFCSResumenA69BBis: " + exc.Message);
            }
        }

        /// <summary>
        /// General summary for Article 69.
        /// </summary>
        public int getOrCreateReportSummaryGeneral69()
        {
            try
            {
                int idReport = 0;
                CLS_ResumenGenLNBAL bal = new CLS_ResumenGenLNBAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportSummaryGeneral69;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte resumen de verificacion general A69";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // ScriptsLoadResumenGeneral69 supplies the Article 69 general summary statement
                // under ReportSummaryGeneral69.
                report.SQLStatement = bal.ScriptsLoadResumenGeneral69();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportSummaryGeneral69: " + exc.Message);
            }
        }

        /// <summary>
        /// Individual summary for Article 69.
        /// </summary>
        public int getOrCreateReportSummaryIndividual69()
        {
            try
            {
                int idReport = 0;
                CLS_ResumenGenLNBAL bal = new CLS_ResumenGenLNBAL();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                string reportName = CLS_ReportsBAL.ReportSummaryIndividual69;

                CLS_ReportInfo report = reportBAL.GetReport(reportName);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = reportName;
                report.Description = "Reporte resumen de verificacion individual A69";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // ScriptsLoadResumenIndividual69 supplies the Article 69 individual summary
                // statement under ReportSummaryIndividual69.
                report.SQLStatement = bal.ScriptsLoadResumenIndividual69();
                List<CLS_ReportQuestionInfo> lstQuestions = new List<CLS_ReportQuestionInfo>();
                CLS_ReportQuestionInfo questionMode = new CLS_ReportQuestionInfo();
                CLS_ReportQuestionInfo questionOrigen = new CLS_ReportQuestionInfo();

                questionMode.FilterName = "@VERIFICAR";
                questionMode.FilterPrompt = "Verificar(0) o Visualizar (1)";
                questionMode.FieldType = "NUMERO";
                questionMode.CompareOperator = "Igual a";
                lstQuestions.Add(questionMode);

                questionOrigen.FilterName = "@ORIGEN";
                questionOrigen.FilterPrompt = "Origen de datos(0,1,2)";
                questionOrigen.FieldType = "NUMERO";
                questionOrigen.CompareOperator = "Igual a";
                lstQuestions.Add(questionOrigen);
                if (report.ActualizarPorChk)
                {
                    idReport = reportBAL.Save(report, lstQuestions);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.getOrCreateReportSummaryIndividual69: " + exc.Message);
            }
        }
        #region StoreProceduresBD
        /// <summary>
        /// Supplier dashboard. It has no prompts, and its SQL is a resource with {0}/{1}
        /// placeholders.
        /// </summary>
        public int GetOrCreateReportDashBoardLN69And69B()
        {
            // idReport is declared outside the try in the dashboard methods, unlike the others,
            // but the catch does not read it. A failure still ends in the wrapped exception with
            // no value returned.
            int idReport = 0;
            try
            {
                // This CLS_MAESTRA is built without setting ConnectionString, unlike the one in
                // the DOF general method, so the instance's ConnectionString does not reach it.
                CLS_MAESTRA  maestra = new CLS_MAESTRA();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                // The constant is used directly as the lookup key, and the same value is assigned
                // to Name below.
                CLS_ReportInfo report = reportBAL.GetReport(ReportDashboardLN69And69B);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = ReportDashboardLN69And69B;
                // The version is read from the same resource on every run. The stored description
                // only shows a newer script version once the definition is saved again.
                report.Description = $"({GetQueryVersion(Properties.Resources.GetDashBoardLN_69_69b)}) Reporte para el DashBoard de listas negras del Art. 69, 69B y 69BBis - Proveedores";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The placeholders are swapped with Replace rather than string.Format. Other
                // braces in the SQL therefore pass through unchanged, whereas with Format a
                // literal brace would throw FormatException. {0} becomes the supplier header table
                // and {1} the ResumenGenLN header table.
                report.SQLStatement = Properties.Resources.GetDashBoardLN_69_69b.Replace("{0}", maestra.GetHeaderTableName("eSupplier")).Replace("{1}", maestra.GetHeaderTableName("ResumenGenLN"));
                if (report.ActualizarPorChk)
                {
                    // Dashboards are saved with a null question list. The Acuse reports pass an
                    // empty list, and the rest pass their prompts.
                    idReport = reportBAL.Save(report, (List<CLS_ReportQuestionInfo>)null);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                // With no prompts and no attachment, the dashboard's result depends only on the
                // lookup and the flag.
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportDashBoardLN69And69B: " + exc.Message);
            }
        }
        /// <summary>
        /// Client dashboard. The wrapped error message uses the suffix "_Client", which differs
        /// from the method name.
        /// </summary>
        public int GetOrCreateReportDashBoardLN69And69BClient()
        {
            int idReport = 0;
            try
            {
                // The client dashboard builds its own CLS_MAESTRA in the same way as the supplier
                // one.
                CLS_MAESTRA maestra = new CLS_MAESTRA();
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                CLS_ReportInfo report = reportBAL.GetReport(ReportDashboardLN69And69BClient);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = ReportDashboardLN69And69BClient;
                // The version shown comes from the client script resource, so the two dashboards
                // can report different versions.
                report.Description = $"({GetQueryVersion(Properties.Resources.GetDashboardLN_69_69B_Clients)}) Reporte para el DashBoard de listas negras del Art. 69, 69B y 69BBis - Clientes";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // Same substitution as the supplier dashboard, except that {0} is the client
                // header table.
                report.SQLStatement = Properties.Resources.GetDashboardLN_69_69B_Clients.Replace("{0}", maestra.GetHeaderTableName("eClient")).Replace("{1}", maestra.GetHeaderTableName("ResumenGenLN"));
                if (report.ActualizarPorChk)
                {
                    // Like the supplier dashboard, this one is saved with a null question list.
                    idReport = reportBAL.Save(report, (List<CLS_ReportQuestionInfo>)null);
                }
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportDashBoardLN69And69B_Client: " + exc.Message);
            }
        }
        /// <summary>
        /// Incidence-status dashboard. It is the only definition here that also records a stored
        /// procedure name.
        /// </summary>
        public int GetOrCreateReportDashboardEstatusIncidencia()
        {
            int idReport = 0;
            try
            {
                // The constant serves as the lookup key, as the saved Name and as the base of the
                // stored procedure name derived below.
                string storedProcedure = ReportDashboardEstatusIncidencia;
                CLS_ReportBAL reportBAL = new CLS_ReportBAL();
                CLS_ReportInfo report = reportBAL.GetReport(storedProcedure);
                if (report == null || report.Id <= 0)
                {
                    report = new CLS_ReportInfo();
                }
                report.Name = storedProcedure;
                report.Description = $"({GetQueryVersion(Properties.Resources.GetDashBoardLN_Incidencias)}) Reporte para el Dashboard de Listas Negras con Estatus de Incidencia";
                report.ReportType = CLS_ReportInfo.eReportType.REPORT;
                // The resource SQL is stored verbatim, with no table-name substitution.
                report.SQLStatement = Properties.Resources.GetDashBoardLN_Incidencias;
                // Worked example: ReportDashboardEstatusIncidencia is "DashBoardLN_Incidencias",
                // which gives "usp_RPT_DASHBOARDLN_INCIDENCIAS". Renaming the constant therefore
                // also changes the procedure name stored with the report. Only this dashboard sets
                // StoredProcedure; the other two carry only SQLStatement.
                report.StoredProcedure = $"usp_RPT_{storedProcedure.ToUpper()}";
                if (report.ActualizarPorChk)
                {
                    // The prompt list, including the help-id lookup for ORIGEN, is built only when
                    // saving. ORIGEN is required and defaults to "PROVEEDORES". TIPOSAT and
                    // TIPOART are optional with an empty default. TIPOART takes the article as
                    // text ("69" or "69B"), not the numeric codes used by the division reports.
                    idReport = reportBAL.Save(report, new List<CLS_ReportQuestionInfo> {
                        new CLS_ReportQuestionInfo() { Obligatorio = true, DefaultValue = "PROVEEDORES", FilterPrompt="ORIGEN: ", FilterName = "@ORIGEN", FieldType = "TEXTO", CompareOperator = "Igual a", HelpId = new CLS_HELP().GetHelpId("AYUDA-gOrigenLN_FilteredSinNomina")},
                        new CLS_ReportQuestionInfo() { Obligatorio = false, DefaultValue = "", FilterPrompt="TIPO SAT (FIRMES, CONDONADOS, ETC...): ", FilterName = "@TIPOSAT", FieldType = "TEXTO", CompareOperator = "Igual a"},
                        new CLS_ReportQuestionInfo() { Obligatorio = false, DefaultValue = "", FilterPrompt="TIPO ARTICULO (69 | 69B): ", FilterName = "@TIPOART", FieldType = "TEXTO", CompareOperator = "Igual a"}
                    });
                }
                // The prompt list and the HelpId lookup exist only inside the save branch, so the
                // return value does not depend on them.
                if (report.Id > 0)
                {
                    idReport = report.Id;
                }
                return idReport;
            }
            catch (Exception exc)
            {
                // A failure in the HelpId lookup inside the prompt list also ends up here, wrapped
                // with this method's label.
                throw new Exception("CLS_ReportsBAL.GetOrCreateReportDashboardEstatusIncidencia: " + exc.Message);
            }
        }
        #endregion
        /// <summary>
        /// Reads a version tag out of a SQL resource so the dashboard descriptions can show it.
        /// Regex.Match returns only the first matching line, so a second marker further down the
        /// script is ignored. Example: the line "--Version: !v2.3.1" matches in full, splitting on
        /// '!' leaves "v2.3.1", and the description becomes "(v2.3.1) Reporte para el DashBoard
        /// ...".
        /// </summary>
        public string GetQueryVersion(string Resource)
        {
            // The marker must start at the very beginning of a line, because Multiline makes ^
            // match after each newline. It is two dashes, optional word characters, optional
            // colons, optional whitespace, then '!', a v or V, and three numeric groups.
            // "--!V2.0.10" yields "V2.0.10" with its case kept. "--Version : !v1.2.3" does not
            // match, because the space comes before the colon. An indented "  --!v1.2.3" does not
            // match either.
            var version = Regex.Match(Resource, @"^--\w*:*\s{0,}![vV]\d{1,}.\d{1,}.\d{1,}\b", RegexOptions.Multiline).Value.Split('!').Last();
            // When no line matches, Match.Value is empty, so the split yields a single empty
            // element and the fallback below is returned.
            if(!string.IsNullOrEmpty(version))
                return version;
            // Used for resources with no marker and also for a malformed one, so "(v1.0.0)" in a
            // description does not show which script is stored.
            return "v1.0.0";
        }
    }
}
