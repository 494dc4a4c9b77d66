/*
 * Registers the "BlackListsNET" program with the host and installs or updates what it needs in the
 * database and the client. GetDefaultBookStruct gathers the book structures that the
 * business-layer classes supply. ExecuteAssemblyBookStructure then opens shared connections and
 * transactions and runs the base installation. After that it runs a fixed sequence of setup steps:
 * integrators, helpers, reports, dashboards, functions, menu, ribbon, background image, book
 * alterations, stored procedures, subsets, configuration and mail templates. It then commits, or
 * rolls back and rethrows on any failure. The menu helpers look an entry up by caption before
 * creating it, so running the installation again reuses existing entries instead of adding copies.
 */
using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.States;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Eventos;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.Properties;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.Clases;
using LORVAVEX.PROCNASA.Clases.Enumerations;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Digitalizador;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
using System.IO;
using DevExpress.Images;
using System.Text;
using Ionic.Zip;
using ClosedXML.Excel;
using System.Data;
using FuncionesHelper = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Host-facing installer for the program: the overrides report its identity and book
    /// structures, and ExecuteAssemblyBookStructure performs the install inside one set of
    /// transactions.
    /// </summary>
    public class CHKBlackListsNET : CLS_AssemblyStructure
    {

        /// <summary>
        /// Program code stamped on every book structure, menu entry, ribbon page and rename.
        /// GetAssemblyName does not return it; that method returns the resource ProgramName.
        /// </summary>
        public const string m_AssemblyName = "BlackListsNET";
        /// <summary>
        /// Returned as is by GetAssemblyUrl.
        /// </summary>
        private const string m_AssemblyDescription = "";
        /// <summary>
        /// Executable set as the AssemblyPath of every "EXE" menu option. Each option passes
        /// "&amp;USR &amp;PASS" followed by its own code and arguments, unchanged.
        /// </summary>
        private const string m_DefaultBlackListsExe = "BlackListsNET.exe";
        public CHKBlackListsNET()
        {
           
        }

        /// <summary>
        /// Display name comes from the resource file, so it can differ from the m_AssemblyName
        /// program code used for lookups.
        /// </summary>
        public override string GetAssemblyName()
        {
            return Resources.ProgramName;
        }

        public override string GetAssemblyDescription()
        {
            return Resources.ProgramDescription;
        }

        public override Image GetAssemblyIcon()
        {
            return Resources.ln_icono;
        }

        public override string GetAssemblyUrl()
        {
            return m_AssemblyDescription;
        }


        /// <summary>
        /// Builds the list of book structures, 25 in all, in the order the Add calls appear, each
        /// tagged with m_AssemblyName. Several business objects get CHK set to true before their
        /// structure is requested; the rest use their defaults. A new book needs an Add here, and
        /// its alteration or default values go in ExecuteAssemblyBookStructure.
        /// </summary>
        public override List<CLS_BookStructure> GetDefaultBookStruct()
        {
            List<CLS_BookStructure> bookStructures = new List<CLS_BookStructure>();

            // One instance supplies three structures, one for each of the 69, 69B and 69BBis
            // variants, each with an empty second argument.
            CLS_DowloadBAL downloadListNET69BCtrl = new CLS_DowloadBAL() { CHK = true };
            bookStructures.Add(downloadListNET69BCtrl.GetBookStructure69(m_AssemblyName, ""));
            bookStructures.Add(downloadListNET69BCtrl.GetBookStructure69B(m_AssemblyName, ""));
            bookStructures.Add(downloadListNET69BCtrl.GetBookStructure69BBis(m_AssemblyName, ""));

            CLS_ConfiguracionLNBAL ConfigMinetraLNBAL = new CLS_ConfiguracionLNBAL();
            bookStructures.Add(ConfigMinetraLNBAL.GetBookStructure(m_AssemblyName));

            CLS_BitacoraControl_LN_BAL bitacoraControlBAL = new CLS_BitacoraControl_LN_BAL();
            bookStructures.Add(bitacoraControlBAL.GetBookStructure(m_AssemblyName));

            CLS_Articulo69BAL articulo69BAL = new CLS_Articulo69BAL() { CHK = true };
            bookStructures.Add(articulo69BAL.GetBookStructure(m_AssemblyName));

            CLS_Articulo69B_BAL articulo69BBAL = new CLS_Articulo69B_BAL() { CHK = true };
            bookStructures.Add(articulo69BBAL.GetBookStructure(m_AssemblyName));

            CLS_Articulo69BBis_BAL articulo69BBisBAL = new CLS_Articulo69BBis_BAL() { CHK = true };
            bookStructures.Add(articulo69BBisBAL.GetBookStructure(m_AssemblyName));

            // The constructor argument is an empty string, matching the instance created later in
            // ExecuteAssemblyBookStructure.
            CLS_HistorialVerificacionArticulo69BAL verificacionArticulo69BAL = new CLS_HistorialVerificacionArticulo69BAL("");
            bookStructures.Add(verificacionArticulo69BAL.GetBookStructure(m_AssemblyName));

            CLS_EstatusInvestigacionBAL estatusInvestigacionBAL = new CLS_EstatusInvestigacionBAL();
            bookStructures.Add(estatusInvestigacionBAL.GetBookStructure(m_AssemblyName));

            CLS_CompaniaBAL companiaBAL = new CLS_CompaniaBAL();
            bookStructures.Add(companiaBAL.GetCompanyInfoBookStructure(m_AssemblyName));

            Client cliente = new Client();
            bookStructures.Add(cliente.GetClientsBookStructure(m_AssemblyName));

            CLS_SupplierBAL supplierBAL = new CLS_SupplierBAL();
            bookStructures.Add(supplierBAL.GetBookStructure(m_AssemblyName));

            CLS_Digitalizador_BAL digitalizador = new CLS_Digitalizador_BAL();
            bookStructures.Add(digitalizador.GetBookStructure(m_AssemblyName));

            CLS_LN69BNOTIFICACIONESBAL lN69BNOTIFICACIONES = new CLS_LN69BNOTIFICACIONESBAL() { CHK = true };
            bookStructures.Add(lN69BNOTIFICACIONES.GetBookStructure(m_AssemblyName, ""));

            CLS_LN69BDOFBAL dofBAL = new CLS_LN69BDOFBAL() { CHK = true };
            bookStructures.Add(dofBAL.GetBookStructure(m_AssemblyName, ""));

            CLS_BitacoraDOFBAL bitacoraDOFBAL = new CLS_BitacoraDOFBAL();
            bookStructures.Add(bitacoraDOFBAL.GetBookStructure(m_AssemblyName));

            CLS_BitacoraNotificacionesBAL bitacoraNotificacionesBAL = new CLS_BitacoraNotificacionesBAL();
            bookStructures.Add(bitacoraNotificacionesBAL.GetBookStructure(m_AssemblyName));

            CLS_RFCDOF69BBAL rfcDOF69BBAL = new CLS_RFCDOF69BBAL() { CHK = true};
            bookStructures.Add(rfcDOF69BBAL.GetBookStructure(m_AssemblyName));

            CLS_RFCNotificaciones69BBAL rfcNotificaciones69BBAL = new CLS_RFCNotificaciones69BBAL() { CHK = true };
            bookStructures.Add(rfcNotificaciones69BBAL.GetBookStructure(m_AssemblyName));

            CLS_EnviosConcentradoBAL enviosConcentradoBAL = new CLS_EnviosConcentradoBAL();
            bookStructures.Add(enviosConcentradoBAL.GetBookStructure(m_AssemblyName));

            CLS_BitacoraResumenLNBAL bitacoraResumenLNBAL = new CLS_BitacoraResumenLNBAL();
            bookStructures.Add(bitacoraResumenLNBAL.GetBookStructure(m_AssemblyName));

            CLS_ResumenGenLNBAL resumenGenLNBAL = new CLS_ResumenGenLNBAL();
            bookStructures.Add(resumenGenLNBAL.GetBookStructure(m_AssemblyName));

            CLS_FechasBAL fechasBAL = new CLS_FechasBAL();
            bookStructures.Add(fechasBAL.GetBookStructure(m_AssemblyName));

            CLS_RFCS_NotificadosBAL rfcs_NotificadosBAL = new CLS_RFCS_NotificadosBAL();
            bookStructures.Add(rfcs_NotificadosBAL.GetBookStructure(m_AssemblyName));

            return bookStructures;
        }

        /// <summary>
        /// Runs the whole installation inside the transactions that CLS_CHKConnections opens. The
        /// base installation runs first and its result is held until the commit. Every later step
        /// runs in the order shown, and any exception rolls the work back. The method returns the
        /// base result on success and 0 when no connection was opened.
        /// </summary>
        public override int ExecuteAssemblyBookStructure()
        {
            CLS_CHKConnections CHKConnections = new CLS_CHKConnections();
            try
            {
                CHKConnections.StartConnectionsAndTransactions();
                // Uses reflection to test whether every public property of the connection holder
                // is still null after starting. If all are null, the whole installation is skipped
                // and the method falls through to return 0 with no commit and no rollback. A type
                // with no public properties also makes All true and skips the work.
                if (!CHKConnections.GetType().GetProperties().All(p => p.GetValue(CHKConnections) == null))
                {
                    // Stores the holder in the static SqlHelper.CHKConnections. The catch block
                    // checks that static field, not the local variable, before it rolls back.
                    SqlHelper.CHKConnections = CHKConnections;
                    // The base installation runs before the steps below, which alter books and add
                    // procedures. Its return value is kept and returned only after the commit
                    // succeeds.
                    int retval = base.ExecuteAssemblyBookStructure();

                    verifyDefaultIntegrador();
                    HelpersF4();
                    Reportes();
                    // verifyDashboards must run before verifyBlackListsNETMenu, because the menu
                    // step asks CLS_DashboardBAL for the ids of the two dashboard options it
                    // creates.
                    verifyDashboards();
                    Funciones();
                    // The menu must exist before verifyRibbon, which adds ribbon items by the same
                    // captions the menu step creates or renames.
                    verifyBlackListsNETMenu();
                    verifyRibbon();
                    InstallBackgroundImage();

                    // These instances are reused after CreateTemplateMail for the UpdateType
                    // calls, so each book is altered here and has its types updated at the end.
                    CLS_Articulo69BAL articulo69BAL = new CLS_Articulo69BAL();
                    articulo69BAL.AlterBook69();

                    CLS_Articulo69B_BAL articulo69BBAL = new CLS_Articulo69B_BAL();
                    articulo69BBAL.AlterBook69B();

                    CLS_Articulo69BBis_BAL articulo69BBisBAL = new CLS_Articulo69BBis_BAL();
                    articulo69BBisBAL.AlterBook69BBis();

                    CLS_HistorialVerificacionArticulo69BAL verificacionArticulo69BAL = new CLS_HistorialVerificacionArticulo69BAL("");
                    verificacionArticulo69BAL.AlterBookHistorial();

                    CLS_EstatusInvestigacionBAL estatusInvestigacionBAL = new CLS_EstatusInvestigacionBAL();
                    estatusInvestigacionBAL.InstallDefaultValues();

                    // Procedures are created after the book alterations above and before Subset
                    // and the default configuration.
                    ProceduresDefault();
                    Subset();

                    CLS_ConfiguracionLNBAL ConfigMinetraLNBAL = new CLS_ConfiguracionLNBAL();
                    ConfigMinetraLNBAL.InsertDefaultConfig();

                    CLS_Digitalizador_BAL digitalizador = new CLS_Digitalizador_BAL();
                    digitalizador.AlterBook();

                    CreateTemplateMail();
                    articulo69BAL.UpdateTypeA69();
                    articulo69BBAL.UpdateTypeA69B();
                    articulo69BBisBAL.UpdateTypeA69BBis();

                    // Commits only on this success path. Any exception thrown earlier skips it and
                    // reaches the rollback.
                    CHKConnections.CloseWithCommit();
                    return retval;
                }
            }
            catch (Exception ex)
            {
                if (!ReferenceEquals(SqlHelper.CHKConnections, null))
                {
                    // Rolls back through the local holder. The exception is then rethrown with
                    // only its message, prefixed with the method name. The original exception is
                    // not attached as the inner exception, so its stack trace is lost.
                    CHKConnections.CloseWithRollBack();
                }
                throw new Exception(String.Format("ExecuteAssemblyBookStructure: {0}", ex.Message));
            }
            // Reached only when the property check above found every connection property null.
            return 0;
        }

        /// <summary>
        /// For the default supplier integrador and then the default client integrador, gets or
        /// creates the record and passes its Id to addButtonIntegrador.
        /// </summary>
        private void verifyDefaultIntegrador() 
        {
            CLS_VerificationBAL businessVerification = new CLS_VerificationBAL();
            CLS_SupplierBAL businessSupplier = new CLS_SupplierBAL();
            businessSupplier.GetOrCreateDefaultIntegrador();
            businessVerification.addButtonIntegrador(businessSupplier.GetOrCreateDefaultIntegrador().Id);
            Client bclient = new Client();
            bclient.GetOrCreateDefaultIntegrador();
            businessVerification.addButtonIntegrador(bclient.GetOrCreateDefaultIntegrador().Id);

           
        }


        /// <summary>
        /// Installs database procedures in four groups, in this order: default procedures for each
        /// list (each called with true), the summary procedures, the procedures behind the
        /// temporary tables, and the event procedures for invoice summaries.
        /// </summary>
        public void ProceduresDefault()
        {
            CLS_Articulo69BAL articulo69BAL = new CLS_Articulo69BAL();
            CLS_Articulo69B_BAL articulo69BBAL = new CLS_Articulo69B_BAL();
            CLS_Articulo69BBis_BAL articulo69BBisBAL = new CLS_Articulo69BBis_BAL();
            CLS_RFCDOF69BBAL RFCDOF69BBAL = new CLS_RFCDOF69BBAL();
            CLS_RFCNotificaciones69BBAL RFCNot69BBAL = new CLS_RFCNotificaciones69BBAL();
            CLS_ResumenGenLNBAL resumenBAL = new CLS_ResumenGenLNBAL();
            CLS_Eventos_BAL eventos_BAL = new CLS_Eventos_BAL();

            articulo69BAL.VerifyDefaultProceduresA69(true);
            articulo69BBAL.VerifyDefaultProceduresA69B(true);
            articulo69BBisBAL.VerifyDefaultProceduresA69BBis(true);
            RFCDOF69BBAL.VerifyDefaultProceduresDOFA69B(true);
            RFCNot69BBAL.VerifyDefaultProceduresNOTA69B(true);


            resumenBAL.VerifyProceduresResumenA69BBis();
            resumenBAL.VerifyProceduresResumenA69B();
            resumenBAL.VerifyProceduresResumenA69();


            articulo69BBAL.CreateStoredProcedureTableTMP();
            articulo69BBisBAL.CreateStoredProcedureTableTMP();
            RFCDOF69BBAL.CreateStoredProcedureTableTMP();
            RFCNot69BBAL.CreateStoredProcedureTableTMP();
            articulo69BAL.CreateStoredProcedureTableTMP();

            eventos_BAL.CreateProcedureSP_GetInvoicesSummary();
            eventos_BAL.CreateProcedureSP_GetFacturasEventos();
            eventos_BAL.CreateProcedureSP_GetGeneralSummary();


        }


        /// <summary>
        /// Installs the database functions that the 69B and DOF business objects provide, one per
        /// call.
        /// </summary>
        public void Funciones()
        {
            CLS_RFCDOF69BBAL RFCDOF69BBAL = new CLS_RFCDOF69BBAL();
            CLS_Articulo69B_BAL articulo69BBAL = new CLS_Articulo69B_BAL();
            
            RFCDOF69BBAL.GetDifferenceDateDOFFunction();
            articulo69BBAL.GetNewDateLN();
            articulo69BBAL.GetFECHAFORMATEADA();
        }

        /// <summary>
        /// Calls the reports business object once for each report, 39 calls in all. The last two
        /// dashboard reports use the constants ReportDashboardLN69And69B and
        /// ReportDashboardLN69And69BClient, which the menu step passes to CLS_DashboardBAL.GetId.
        /// </summary>
        public void Reportes()
        {
            CLS_ReportsBAL reportsBAL = new CLS_ReportsBAL();
            reportsBAL.getOrCreateReportVerificationResultIndividual69();
            reportsBAL.getOrCreateReportVerificationResultGeneral69();
            reportsBAL.getOrCreateReportVerificationResultGeneral69B();
            reportsBAL.getOrCreateReportVerificationResultGeneral69BBis();
            reportsBAL.getOrCreateReportVerificationResultIndividual69B();
            reportsBAL.getOrCreateReportVerificationResultIndividual69BBis();
            reportsBAL.getOrCreateReportAcuseVerificacionArt69();
            reportsBAL.getOrCreateReportAcuseVerificacionArt69B();
            reportsBAL.getOrCreateReportAcuseVerificacionArt69BBis();
            reportsBAL.GetOrCreateReporteFacturasAuditaNET();
            reportsBAL.GetOrCreateReportePagosAuditaNET();
            reportsBAL.GetOrCreateReporteFacturasGuardata();
            reportsBAL.GetOrCreateReportePagosGuardata();
            reportsBAL.GetOrCreateReportConcentradoXDivisionArticulo69();
            reportsBAL.GetOrCreateReportConcentradoXDivisionArticulo69B();
            reportsBAL.GetOrCreateReportConcentradoXDivisionArticulo69BBis();
            reportsBAL.getOrCreateReportVerificationResultGeneralDOF69B();
            reportsBAL.getOrCreateReportVerificationResultGeneralNOT69B();
            reportsBAL.getOrCreateReportVerificationResultIndividualDOF69B();
            reportsBAL.getOrCreateReportVerificationResultIndividualNOT69B();
            reportsBAL.GetOrCreateReportConcentradoXDivisionArticulo69And69BHeader();
            reportsBAL.GetOrCreateReportConcentradoXDivisionArticulo69And69BDetails();
            reportsBAL.GetOrCreateReportConcentradoXDivisionHeaderAndDetails();
            reportsBAL.GetOrCreateReportBitacoraVerification69And69B();
            reportsBAL.getOrCreateReportSummaryGeneral69BBis();
            reportsBAL.getOrCreateReportSummaryGeneral69B();
            reportsBAL.getOrCreateReportSummaryGeneral69();
            reportsBAL.getOrCreateReportSummaryIndividual69B();
            reportsBAL.getOrCreateReportSummaryIndividual69BBis();
            reportsBAL.getOrCreateReportSummaryIndividual69();
            reportsBAL.getOrCreateReportNewRFCSA69();
            reportsBAL.getOrCreateReportNewRFCSA69B();
            reportsBAL.getOrCreateReportNewRFCSA69BBis();
            reportsBAL.getOrCreateReportNewRFCSDOFA69B();
            reportsBAL.getOrCreateReportNewRFCSNOTA69B();
            reportsBAL.getOrCreateReportNewRFCSResumenA69B();
            reportsBAL.getOrCreateReportNewRFCSResumenA69BBis();
            reportsBAL.GetOrCreateReportDashBoardLN69And69B();
            reportsBAL.GetOrCreateReportDashBoardLN69And69BClient();
        }

        /// <summary>
        /// Gets or creates the two dashboards, one for suppliers and one for clients, before the
        /// menu step looks up their ids.
        /// </summary>
        private void verifyDashboards()
        {
            CLS_DashboardsBAL dashboardsBAL = new CLS_DashboardsBAL();
            dashboardsBAL.GetOrCreateDashLN69And69B();
            dashboardsBAL.GetOrCreateDashLN69And69BClient();
        }

        /// <summary>
        /// Installs the mail templates for the 69, 69B and 69BBis verifications and for the SAT,
        /// DOF and notification downloads, including the newer verification templates added by the
        /// last three calls.
        /// </summary>
        private void CreateTemplateMail()
        {
            CLS_Articulo69BAL articulo69BAL = new CLS_Articulo69BAL();
            CLS_Articulo69B_BAL articulo69BBAL = new CLS_Articulo69B_BAL();
            CLS_Articulo69BBis_BAL articulo69BBisBAL = new CLS_Articulo69BBis_BAL();
            CLS_RFCDOF69BBAL RFCDOF69BBAL = new CLS_RFCDOF69BBAL();
            CLS_RFCNotificaciones69BBAL RFCNot69BBAL = new CLS_RFCNotificaciones69BBAL();

            articulo69BBAL.MailTemplateArt69B();
            articulo69BAL.MailTemplateArt69();
            articulo69BAL.MailTemplateVerificationArticle69();
            articulo69BBAL.MailTemplateVerificationArticle69B();
            articulo69BBisBAL.MailTemplateVerificationArticle69BBis();
            articulo69BBAL.MailTemplateDownloadSAT();

            RFCNot69BBAL.MailTemplateDownloadNOT69B();
            RFCDOF69BBAL.MailTemplateDownloadDOF69B();

            articulo69BAL.MailTemplateVerificationArticle69new();
            articulo69BBAL.MailTemplateVerificationArticle69BNew();
            articulo69BBisBAL.MailTemplateVerificationArticle69BBisNew();
        }

        /// <summary>
        /// Builds the program's menu tree. Old unaccented captions are renamed first, so the
        /// captions used below match them. Every node and option then goes through the local
        /// CreateMenuItem and CreateMenuOption helpers, which return an existing id when the
        /// caption is already in the fetched list. Any exception is rethrown with only its message.
        /// </summary>
        private void verifyBlackListsNETMenu()
        {
            try
            {
                CLS_MenuInfo menu = new CLS_MenuInfo();
                menu.ParentId = 0;
                menu.ProgramCode = m_AssemblyName;

                CLS_MENU MenuBAL = new CLS_MENU();
                // The list is fetched again after the renames below, so renamed entries are found
                // under their new captions. Entries created later in this method are not in it. A
                // caption used under two parents, such as "Datos de la Empresa" under "Inicializa
                // Sistema" and "Configuración Básica", is therefore created twice on a first run.
                // On later runs both calls return the id of an existing entry with that caption.
                List<CLS_MenuInfo> menus = MenuBAL.FindBy(menu);
                CLS_Book BookBAL = new CLS_Book();
                CLS_BookInfo Book = BookBAL.GetBook("ConfiguracionLN");


                // Each call runs its own SQL batch. A rename whose old caption is no longer found
                // finds @ID = 0 and changes nothing. The duplicated renames further down are
                // therefore harmless on every run.
                UpdateMenuOptionName(m_AssemblyName, "Verificación Articulo 69", "Verificación Artículo 69");
                UpdateMenuOptionName(m_AssemblyName, "General Articulo 69", "General Artículo 69");
                UpdateMenuOptionName(m_AssemblyName, "Individual Articulo 69", "Individual Artículo 69");
                UpdateMenuOptionName(m_AssemblyName, "Verificación Articulo 69B", "Verificación Artículo 69B");
                UpdateMenuOptionName(m_AssemblyName, "General Articulo 69B", "General Artículo 69B");
                UpdateMenuOptionName(m_AssemblyName, "Individual Articulo 69B", "Individual Artículo 69B");
                UpdateMenuOptionName(m_AssemblyName, "Verificación Articulo 69 WS", "Verificación Artículo 69 WS");
                UpdateMenuOptionName(m_AssemblyName, "Individual Articulo 69 WS", "Individual Artículo 69 WS");
                UpdateMenuOptionName(m_AssemblyName, "Verificación Articulo 69B WS", "Verificación Artículo 69B WS");
                UpdateMenuOptionName(m_AssemblyName, "General Articulo 69B WS", "General Artículo 69B WS");
                UpdateMenuOptionName(m_AssemblyName, "Individual Articulo 69B WS", "Individual Artículo 69B WS");
                UpdateMenuOptionName(m_AssemblyName, "Bitacoras Verificación", "Bitácoras Verificación");
                UpdateMenuOptionName(m_AssemblyName, "V. Concentrado x Division A.69", "V. Concentrado x División A.69");
                UpdateMenuOptionName(m_AssemblyName, "V. Concentrado x Division A.69B", "V. Concentrado x División A.69B");
                UpdateMenuOptionName(m_AssemblyName, "Concentrado x division Art.69", "Concentrado x división Art.69");
                UpdateMenuOptionName(m_AssemblyName, "Concentrado x division Art.69B", "Concentrado x división Art.69B");
                UpdateMenuOptionName(m_AssemblyName, "Concentrado x division y Permisos", "Concentrado x división y Permisos");
                UpdateMenuOptionName(m_AssemblyName, "Concentrado x division Art.69", "Concentrado x división Art.69");
                UpdateMenuOptionName(m_AssemblyName, "Concentrado x division Art.69B", "Concentrado x división Art.69B");
                UpdateMenuOptionName(m_AssemblyName, "Verificacion RFC Local", "Verificación RFC Local");
                UpdateMenuOptionName(m_AssemblyName, "Bitacoras Verificacion", "Bitácoras Verificación");
                UpdateMenuOptionName(m_AssemblyName, "Verificacion RFC Web Service", "Verificación RFC Web Service");
                UpdateMenuOptionName(m_AssemblyName, "General Articulo 69 WS", "General Artículo 69 WS");
                UpdateMenuOptionName(m_AssemblyName, "Catalogos", "Catálogos");
                menus = MenuBAL.FindBy(menu);

                // The root node's caption is the program code itself, under parent 0. Every other
                // node hangs from the id returned here, whether that id is new or existing.
                int NodeConfig = CreateMenuItem(MenuBAL, menus, 0, m_AssemblyName, "", m_AssemblyName);
                int GrpNodeConfig = CreateMenuItem(MenuBAL, menus, NodeConfig, "Configuración", "", m_AssemblyName);
                int GrpNodeInit = CreateMenuItem(MenuBAL, menus, GrpNodeConfig, "Inicializa Sistema", "", m_AssemblyName);
                // All options use the same executable. The first token after "&USR &PASS" differs
                // per option and is passed through unchanged as the parameter string.
                CreateMenuOption(MenuBAL, menus, GrpNodeInit, "Asistente de Configuración", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAK", CLS_Image.ConvertImageToByteArray(Resources.Configuration_Wizard, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, GrpNodeInit, "Datos de la Empresa", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAH", CLS_Image.ConvertImageToByteArray(Resources.Company_icon2, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                int GrpNodeConfigB = CreateMenuItem(MenuBAL, menus, GrpNodeConfig, "Configuración Básica", "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, GrpNodeConfigB, "Configuración General", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAE", CLS_Image.ConvertImageToByteArray(Resources.Configuration_Wizard, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, GrpNodeConfigB, "Datos de la Empresa", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAH", CLS_Image.ConvertImageToByteArray(Resources.Company_icon2, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, GrpNodeConfigB, "Proveedores", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAF", CLS_Image.ConvertImageToByteArray(Resources.Group, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, GrpNodeConfigB, "Clientes", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAG", CLS_Image.ConvertImageToByteArray(Resources.Group, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);

                int GrpNodeOperacion = CreateMenuItem(MenuBAL, menus, NodeConfig, "Operación", "", m_AssemblyName);
                int GrpNode = CreateMenuItem(MenuBAL, menus, GrpNodeOperacion, "Diaria", "", m_AssemblyName);
                // The caption matches the renamed "Verificacion RFC Local", so an older
                // installation reuses its node here instead of getting a second one.
                int GrpNodeVerification = CreateMenuItem(MenuBAL, menus, GrpNode, "Verificación RFC Local", "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, GrpNodeVerification, "Descargar Listas SAT Local", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAB 0 0", CLS_Image.ConvertImageToByteArray(Resources.DownSAT, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, GrpNodeVerification, "Descargar Listas DOF Local", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAO 0 0", CLS_Image.ConvertImageToByteArray(Resources.DownloadDOF, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, GrpNodeVerification, "Descargar Listas NOT Local", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAP 0 0", CLS_Image.ConvertImageToByteArray(Resources.DownloadNOT, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                int NodeVerificationA69 = CreateMenuItem(MenuBAL, menus, GrpNodeVerification, "Verificación Artículo 69", "", m_AssemblyName);
                // General and individual options take the same trailing numbers and differ only in
                // their leading code. The second number changes between the 69 and 69B pairs.
                CreateMenuOption(MenuBAL, menus, NodeVerificationA69, "General Artículo 69", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAQ 1 0 0 0 0 0 3", CLS_Image.ConvertImageToByteArray(Resources.A69, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeVerificationA69, "Individual Artículo 69", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAR 1 0 0 0 0 0 3", CLS_Image.ConvertImageToByteArray(Resources.A69, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                int NodeVerificationA69B = CreateMenuItem(MenuBAL, menus, GrpNodeVerification, "Verificación Artículo 69B", "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeVerificationA69B, "General Artículo 69B", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAQ 1 1 0 0 0 0 3", CLS_Image.ConvertImageToByteArray(Resources.A69B, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeVerificationA69B, "Individual Artículo 69B", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAR 1 1 0 0 0 0 3", CLS_Image.ConvertImageToByteArray(Resources.A69B, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                int GrpNodeVerificationWS = CreateMenuItem(MenuBAL, menus, GrpNode, "Verificación RFC Web Service", "", m_AssemblyName);
                int NodeVerificationA69WS = CreateMenuItem(MenuBAL, menus, GrpNodeVerificationWS, "Verificación Artículo 69 WS", "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeVerificationA69WS, "General Artículo 69 WS", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAQ 0 0 0 0 0 0 3", CLS_Image.ConvertImageToByteArray(Resources.A69, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeVerificationA69WS, "Individual Artículo 69 WS", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAR 0 0 0 0 0 0 3", CLS_Image.ConvertImageToByteArray(Resources.A69, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                int NodeVerificationA69BWS = CreateMenuItem(MenuBAL, menus, GrpNodeVerificationWS, "Verificación Artículo 69B WS", "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeVerificationA69BWS, "General Artículo 69B WS", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAQ 0 1 0 0 0 0 3", CLS_Image.ConvertImageToByteArray(Resources.A69B, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeVerificationA69BWS, "Individual Artículo 69B WS", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAR 0 1 0 0 0 0 3", CLS_Image.ConvertImageToByteArray(Resources.A69B, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                int NodeVerificationA69BBISWS = CreateMenuItem(MenuBAL, menus, GrpNodeVerificationWS, "Verificación Artículo 69BBis WS", "", m_AssemblyName);
                // The 69BBis web-service pair uses its own codes, with 2 in the position where the
                // 69 and 69B options use 0 and 1.
                CreateMenuOption(MenuBAL, menus, NodeVerificationA69BBISWS, "General Artículo 69BBis WS", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAGBBIS 0 2 0 0 0 0 3", CLS_Image.ConvertImageToByteArray(Resources.A69BBisWS, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeVerificationA69BBISWS, "Individual Artículo 69BBis WS", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAIBBIS 0 2 0 0 0 0 3", CLS_Image.ConvertImageToByteArray(Resources.A69BBisWS, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);

                int NodeHistoriales = CreateMenuItem(MenuBAL, menus, GrpNode, "Historiales", "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeHistoriales, "Historial Archivos SAT", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAI", CLS_Image.ConvertImageToByteArray(Resources.HistorialSAT_New, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeHistoriales, "Historial RFCs", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAJ", CLS_Image.ConvertImageToByteArray(Resources.RFCX32_2, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                int NodeHistorialesDof = CreateMenuItem(MenuBAL, menus, NodeHistoriales, "DOF", "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeHistorialesDof, "Historial Archivos DOF.", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAT", CLS_Image.ConvertImageToByteArray(Resources.HISTORIAL_DOF, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                int NodeHistorialesNot = CreateMenuItem(MenuBAL, menus, NodeHistoriales, "Notificaciones", "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeHistorialesNot, "Historial Archivos NOT.", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAS", CLS_Image.ConvertImageToByteArray(Resources.HISTORIAL_NOT, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);

                int NodeBitacoras = CreateMenuItem(MenuBAL, menus, GrpNode, "Bitácoras Verificación", "", m_AssemblyName);
                // The two log options pass the same code followed by 0 or 1. Their captions match
                // the accented forms produced by the renames above.
                CreateMenuOption(MenuBAL, menus, NodeBitacoras, "V. Concentrado x División A.69", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAN 0", CLS_Image.ConvertImageToByteArray(Resources.bitacora69, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeBitacoras, "V. Concentrado x División A.69B", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAN 1", CLS_Image.ConvertImageToByteArray(Resources.bitacora69b, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                int GrpNodeOperacionMensual = CreateMenuItem(MenuBAL, menus, GrpNodeOperacion, "Mensual", "", m_AssemblyName);

     

                int GrpNodeReportes = CreateMenuItem(MenuBAL, menus, NodeConfig, "Reportes", "", m_AssemblyName);
                int NodeReportesOp = CreateMenuItem(MenuBAL, menus, GrpNodeReportes, "Operativos", "", m_AssemblyName);

                int NodeReportesGe = CreateMenuItem(MenuBAL, menus, GrpNodeReportes, "Gerenciales", "", m_AssemblyName);
                // These two captions are used again under NodeConcentrado below. The caption
                // lookup ignores the parent, so those two options behave like "Datos de la
                // Empresa" described above.
                CreateMenuOption(MenuBAL, menus, NodeReportesGe, "Concentrado x división Art.69", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAL 0 0 0 0 0 0 0", CLS_Image.ConvertImageToByteArray(Resources.ConcentradoA69, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeReportesGe, "Concentrado x división Art.69B", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAL 1 0 0 0 0 0 0", CLS_Image.ConvertImageToByteArray(Resources.ConcentradoA69B, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                int NodeConcentrado = CreateMenuItem(MenuBAL, menus, NodeReportesGe, "Concentrado x división y Permisos", "", m_AssemblyName);
                // Dashboard options use the overload that takes an int OptionId. The id comes from
                // CLS_DashboardBAL for the report constant, and the option type is "DASHBOARD"
                // instead of "EXE".
                CreateMenuOption(MenuBAL, menus, NodeReportesGe, "Dashboard Artículo 69 y 69B - C", "", "DASHBOARD", new CLS_DashboardBAL().GetId(CLS_ReportsBAL.ReportDashboardLN69And69BClient), CLS_Image.ConvertImageToByteArray(Resources.Chart, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeReportesGe, "Dashboard Artículo 69 y 69B - P", "", "DASHBOARD", new CLS_DashboardBAL().GetId(CLS_ReportsBAL.ReportDashboardLN69And69B), CLS_Image.ConvertImageToByteArray(Resources.Chart, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                // Its icon is loaded from the DevExpress image cache by resource path, not from
                // the program's own resources.
                CreateMenuOption(MenuBAL, menus, NodeReportesGe, "Eventos Artículo 69B", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAW", CLS_Image.ConvertImageToByteArray(ImageResourceCache.Default.GetImage("images/scheduling/calendar_32x32.png"), System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeConcentrado, "Concentrado x división Art.69", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAU 0 0 0 0 0", CLS_Image.ConvertImageToByteArray(Resources.ConcentradoA69, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeConcentrado, "Concentrado x división Art.69B", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAU 1 0 0 0 0", CLS_Image.ConvertImageToByteArray(Resources.ConcentradoA69B, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);
                CreateMenuOption(MenuBAL, menus, NodeConcentrado, "Configurar permisos", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAV", CLS_Image.ConvertImageToByteArray(Resources.Group_Configuration, System.Drawing.Imaging.ImageFormat.Png), "", m_AssemblyName);


                int NodeProceso = CreateMenuItem(MenuBAL, menus, NodeConfig, "Procesos", "", m_AssemblyName);
                // Created with no icon, passing null as the image bytes.
                CreateMenuOption(MenuBAL, menus, NodeProceso, "Verificación de tablas", "", "EXE", m_DefaultBlackListsExe, "&USR &PASS BLAA", null, "", m_AssemblyName);

            }
            catch (Exception ex)
            {
                // Keeps only the message, so the caller sees the text but not the original stack
                // trace.
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Builds the program's ribbon page with three groups at positions 0, 1 and 2. Each group
        /// is filled from a list of menu captions, and items missing from that list are then
        /// removed, so each group ends up with exactly the listed captions. Empty groups on the
        /// page are removed last.
        /// </summary>
        private void verifyRibbon()
        {
            try
            {
                CLS_RibbonConfiguration RibbonBAL = new CLS_RibbonConfiguration();
                // The page is keyed by the program code. The group program codes are then fixed on
                // that page before any group is added.
                int IdPage = RibbonBAL.RibbonAddPage(m_AssemblyName, m_AssemblyName);
                RibbonBAL.RibbonFixGroupProgramCode(IdPage, m_AssemblyName);



                int IdGroup = RibbonBAL.RibbonAddGroup(IdPage, 0, "Verificación x Web Service", m_AssemblyName);

                List<string> MenuItems = new List<string>();
                // These captions must match the menu option captions exactly. Because
                // UpdateMenuOptionName also updates the ribbon description of a renamed option,
                // older ribbons keep pointing at the same options.
                MenuItems.Add("General Artículo 69 WS");
                MenuItems.Add("Individual Artículo 69 WS");
                MenuItems.Add("General Artículo 69B WS");
                MenuItems.Add("Individual Artículo 69B WS");
                MenuItems.Add("General Artículo 69BBis WS");
                MenuItems.Add("Individual Artículo 69BBis WS");

                RibbonBAL.RibbonAddItems(IdGroup, MenuItems, m_AssemblyName);
                // Called right after adding the items, so every item in this group that is not in
                // MenuItems is removed.
                RibbonBAL.RibbonRemoveMissingItems(IdGroup, MenuItems);

                IdGroup = RibbonBAL.RibbonAddGroup(IdPage, 1, "Catalogos", m_AssemblyName);
                MenuItems = new List<string>();
                MenuItems.Add("Clientes");
                MenuItems.Add("Proveedores");
                RibbonBAL.RibbonAddItems(IdGroup, MenuItems, m_AssemblyName);
                RibbonBAL.RibbonRemoveMissingItems(IdGroup, MenuItems);

                IdGroup = RibbonBAL.RibbonAddGroup(IdPage, 2, "Reportes", m_AssemblyName);
                MenuItems = new List<string>();
                MenuItems.Add("Dashboard Artículo 69 y 69B - C");
                MenuItems.Add("Dashboard Artículo 69 y 69B - P");
                MenuItems.Add("Eventos Artículo 69B");
                RibbonBAL.RibbonAddItems(IdGroup, MenuItems, m_AssemblyName);
                RibbonBAL.RibbonRemoveMissingItems(IdGroup, MenuItems);
                // Runs after all three groups are filled, so a group whose items were all removed
                // does not stay on the page.
                RibbonBAL.RibbonRemoveEmptyGroups(IdPage);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// For the AuditaNET and then the Guardata invoice module, gets or creates the invoice
        /// subset by payments. Visual buttons are added only when a subset came back, so a null
        /// result skips that module silently.
        /// </summary>
        private void Subset() 
        {
            ComprobantesBAL comprobantesBAL = new ComprobantesBAL();
            CLS_SubsetInfo subsetAuditaNET = comprobantesBAL.GetCreateSubsetFacturasByPagos(CLS_Enums_Info.InvoicesModule.AuditaNET);

            if (subsetAuditaNET != null)
            {
                comprobantesBAL.AddBotonesVisualesToSubsetFacturas(subsetAuditaNET.Id, CLS_Enums_Info.InvoicesModule.AuditaNET);
            }

            CLS_SubsetInfo subsetGuardata = comprobantesBAL.GetCreateSubsetFacturasByPagos(CLS_Enums_Info.InvoicesModule.Guardata);


            if (subsetGuardata != null)
            {
                comprobantesBAL.AddBotonesVisualesToSubsetFacturas(subsetGuardata.Id, CLS_Enums_Info.InvoicesModule.Guardata);
            }

        }

        /// <summary>
        /// Returns the id of the first fetched entry whose OptionName equals the configured
        /// caption, and creates an entry only when there is none. The match uses C# string
        /// equality, which is ordinal and case-sensitive and ignores the parent, so "Catalogos"
        /// does not match "Catálogos". With a null list the entry is always created.
        /// </summary>
        public int CreateMenuItem(CLS_MENU MenuBAL, List<CLS_MenuInfo> Menus, CLS_MenuInfo MenuConfig, CLS_MenuOptionInfo OptionConfig)
        {
            if (Menus != null)
            {
                CLS_MenuInfo Menu = Menus.Find(x => x.OptionName == MenuConfig.OptionName);
                if (Menu != null)
                    return Menu.Id;
            }
            return MenuBAL.CreateMenuItem(MenuConfig, OptionConfig);
        }

        /// <summary>
        /// Same lookup as the overload above, but it takes the parent, caption, description and
        /// program code separately. Every menu node in verifyBlackListsNETMenu goes through this
        /// overload.
        /// </summary>
        public int CreateMenuItem(CLS_MENU MenuBAL, List<CLS_MenuInfo> Menus, int ParentId, string Caption, string Description, string ProgramCode)
        {
            if (Menus != null)
            {
                CLS_MenuInfo Menu = Menus.Find(x => x.OptionName == Caption);
                if (Menu != null)
                    return Menu.Id;
            }
            return MenuBAL.CreateMenuItem(ParentId, Caption, Description, ProgramCode);
        }

        /// <summary>
        /// Overload for options bound to an object by id, such as the dashboards. It uses the same
        /// caption lookup and passes an empty string as the last creation argument.
        /// </summary>
        public int CreateMenuOption(CLS_MENU MenuBAL, List<CLS_MenuInfo> Menus, int ParentId, string Caption, string Description, string OptionType, int OptionId, byte[] Icon, string UrlDocumentation, string ProgramCode)
        {
            if (Menus != null)
            {
                CLS_MenuInfo Menu = Menus.Find(x => x.OptionName == Caption);
                if (Menu != null)
                    return Menu.Id;
            }

            return MenuBAL.CreateMenuOption(ParentId, Caption, Description, OptionType, OptionId, Icon, UrlDocumentation, ProgramCode, "");
        }

        /// <summary>
        /// Overload for options that launch an executable with a parameter string. It uses the same
        /// caption lookup and passes an empty string as the last creation argument.
        /// </summary>
        public int CreateMenuOption(CLS_MENU MenuBAL, List<CLS_MenuInfo> Menus, int ParentId, string Caption, string Description, string OptionType, string AssemblyPath, string Parameters, byte[] Icon, string UrlDocumentacion, string ProgramCode)
        {
            if (Menus != null)
            {
                CLS_MenuInfo Menu = Menus.Find(x => x.OptionName == Caption);
                if (Menu != null)
                    return Menu.Id;
            }
            return MenuBAL.CreateMenuOption(ParentId, Caption, Description, OptionType, AssemblyPath, Parameters, Icon, UrlDocumentacion, ProgramCode, "");
        }

        /// <summary>
        /// Renames one menu entry of a program and the ribbon description tied to it, in a single
        /// T-SQL batch. The m_AssemblyName parameter hides the class constant inside this method.
        /// The method returns whatever SqlHelper.ExecuteNonQuery returns and rethrows failures with
        /// the method name prefixed.
        /// </summary>
        public int UpdateMenuOptionName(string m_AssemblyName, string old_name, string new_name)
        {
            try
            {
                StringBuilder SQLSelect = new StringBuilder();
                SQLSelect.AppendLine("declare @PROGRAMCODE00 nvarchar(50);");
                SQLSelect.AppendLine("declare @OLD_NAME nvarchar(200);");
                SQLSelect.AppendLine("declare @NEW_NAME nvarchar(200);");
                // Values are embedded as string literals. Null becomes an empty string, and each
                // single quote is doubled, so Art'69 becomes 'Art''69'. The variables are
                // nvarchar(50) and nvarchar(200), so SQL Server truncates longer values on
                // assignment.
                SQLSelect.AppendLine("set @PROGRAMCODE00 =  '" + (m_AssemblyName ?? "").Replace("'", "''") + "';");
                SQLSelect.AppendLine("set @OLD_NAME = '" + (old_name ?? "").Replace("'", "''") + "';");
                SQLSelect.AppendLine("set @NEW_NAME = '" + (new_name ?? "").Replace("'", "''") + "';");
                SQLSelect.AppendLine("declare @ID int;");
                SQLSelect.AppendLine("set @ID = 0;");
                // Only the first matching row is taken (top 1). If two entries of the program
                // share the old caption, each call renames only one of them.
                SQLSelect.AppendLine("SELECT top 1 @ID = ID FROM DBNIVMEN00 WHERE ID > 0 AND PROGRAMCODE00 = @PROGRAMCODE00 AND OPCION00 = @OLD_NAME;");
                // When no entry matches, @ID stays 0 and neither update runs, which makes repeated
                // renames do nothing.
                SQLSelect.AppendLine("if isnull(@ID,0) > 0 begin");
                SQLSelect.AppendLine("	update DBNIVMEN00 set OPCION00 = @NEW_NAME where ID = @ID");
                // Keeps any ribbon item linked through MenuOptionId in step with the new menu
                // caption.
                SQLSelect.AppendLine("	update DBRIBBONCONFIGURATION set [Description] = @NEW_NAME where MenuOptionId = @ID");
                SQLSelect.AppendLine("end");

                return SqlHelper.ExecuteNonQuery(SQLSelect.ToString(), CONFIG.EstuderConnectionString);
            }
            catch (Exception ex)
            {
                throw new Exception("UpdateMenuOptionName: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the background image into the current directory only if no file with that name
        /// exists, so an existing file is never overwritten. The file is then registered with the
        /// client configuration if it is present. The method returns true in every case, and the
        /// caller ignores the result.
        /// </summary>
        private bool InstallBackgroundImage()
        {
            string Name = "BlackListBackground.png";
            string Destination = Path.Combine(Environment.CurrentDirectory, Name);

            if (!File.Exists(Destination))
            {
                byte[] bytes = CLS_Image.ConvertImageToByteArray(Resources.BlackListBackground, ImageFormat.Png);
                CLS_FileAccess.WriteFile(Destination, bytes);
            }

            // Checked again so registration happens only when the file is actually on disk,
            // whether it already existed or was just written.
            if (File.Exists(Destination))
            {
                CLS_ClientConfiguration ConfigBAL = new CLS_ClientConfiguration();
                ConfigBAL.InstallBackgroundImage(Destination);
            }

            return true;
        }


        /// <summary>
        /// Installs the filtered-origin help through the shared Funciones helper, aliased at the
        /// top to avoid a clash with this class's Funciones method.
        /// </summary>
        public void HelpersF4()
        {
            FuncionesHelper FuncionesBAL = new FuncionesHelper();
            FuncionesBAL.AyudaOrigenFiltrado();
        }

    }
}
