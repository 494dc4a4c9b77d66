/*
 * Registers the iPaper module with the host: it supplies the name, description and icon from
 * resources and lists the book structures that its business classes define.
 * ExecuteAssemblyBookStructure runs a fixed chain of database and interface setup steps over one
 * set of connections and transactions that it opens itself. The chain covers book structures,
 * default error data, reports, subsets, stored procedures, views, functions, email templates,
 * indexes, a split function, outbox bodies, a menu tree, a ribbon page and a background image. It
 * commits only after the last step; any exception closes the wait form, rolls back and is rethrown
 * with a prefix. The menu helpers look entries up by caption, so a rerun reuses entries that
 * already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32;
using System.IO;
using DevExpress.Data;
using DevExpress.XtraSplashScreen;
using System.Windows.Forms;
using System.Drawing.Imaging;

using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.Clases;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.Clases.Exceptions;

using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common.CoreWinForms;

using LORVAVEX.MINETRA.CoreFoundation.Errors;
using LORVAVEX.MINETRA.CoreFoundation.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.Properties;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.Helpers;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.Factories;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.Controller;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.Factories;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.Interfaces;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.FactoryObjects;

using LORVAVEX.MINETRA.Satelites.iPaper.Core.Properties;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer.Controller;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller;

using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer;

using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;



namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer
{
    /// <summary>
    /// Overrides of CLS_AssemblyStructure supply this module's metadata and setup. The host calls
    /// ExecuteAssemblyBookStructure to bring the database and the menus up to date.
    /// </summary>
    public class ChkiPaper : CLS_AssemblyStructure
    {
        /// <summary>
        /// Serves as the program code for every book structure, menu entry and ribbon page and
        /// group created here. The menu lookup filters on it, so rows saved under another value
        /// would not be found.
        /// </summary>
        public const string m_AssemblyName = "iPaper";
        private const string m_AssemblyDescription = "";
        /// <summary>
        /// Every EXE menu option launches this executable. The options differ only in their caption
        /// and their parameter string.
        /// </summary>
        private const string m_DefaultiPaperExe = "iPaper.exe";

        public ChkiPaper()
        {
        }

        public override string GetAssemblyName()
        {
            // Reads the display name from resources rather than from m_AssemblyName, so the shown
            // name and the program code key may differ.
            return Properties.Resources.ProgramName;
        }

        public override string GetAssemblyDescription()
        {
            return Properties.Resources.ProgramDescription;
        }

        public override System.Drawing.Image GetAssemblyIcon()
        {
            return Properties.Resources.iPaperICON;
        }

        public override string GetAssemblyUrl()
        {
            // This module has no documentation URL and returns null.
            return null;
        }

        /// <summary>
        /// Builds the list in the order of the Add calls. Each business class is asked for its
        /// structure under the same program code, and a new instance is created for each call.
        /// </summary>
        public override List<CoreFoundation.eBook.BusinessLayer.CLS_BookStructure> GetDefaultBookStruct()
        {
            List<CoreFoundation.eBook.BusinessLayer.CLS_BookStructure> lista = new List<CoreFoundation.eBook.BusinessLayer.CLS_BookStructure>();
            CLS_Paper_BAL BALPaper = new CLS_Paper_BAL();
            lista.Add(BALPaper.GetBookStructure(m_AssemblyName));
            CLS_ConfPaper_BAL BALConfPaper = new CLS_ConfPaper_BAL();
            lista.Add(BALConfPaper.GetBookStructure(m_AssemblyName));
            CLS_PaperB2B_BAL BALPaperB2B = new CLS_PaperB2B_BAL();
            lista.Add(BALPaperB2B.GetBookStructure(m_AssemblyName));

            CLS_PDirectorio_BAL BALDirectorio = new CLS_PDirectorio_BAL();
            lista.Add(BALDirectorio.GetBookStructure(m_AssemblyName));
            CLS_PProveedores_BAL BALProveedores = new CLS_PProveedores_BAL();
            lista.Add(BALProveedores.GetBookStructure(m_AssemblyName));

            CLS_OutBoxPaper_BAL BALOutBox = new CLS_OutBoxPaper_BAL();
            lista.Add(BALOutBox.GetBookStructure(m_AssemblyName));
            CLS_BitacoraPaper_BAL BALBitacora = new CLS_BitacoraPaper_BAL();
            lista.Add(BALBitacora.GetBookStructure(m_AssemblyName));
            CLS_Errores_Paper_BAL BALErrores = new CLS_Errores_Paper_BAL();
            lista.Add(BALErrores.GetBookStructure(m_AssemblyName));
            CLS_ExcluirComplementosPaper_BAL BALExcluirComplementos = new CLS_ExcluirComplementosPaper_BAL();
            lista.Add(BALExcluirComplementos.GetBookStructure(m_AssemblyName));
            
            CLS_Bitacora_UpdateAndExclude_PaperBAL BALBitacoraExclusion = new CLS_Bitacora_UpdateAndExclude_PaperBAL();
            lista.Add(BALBitacoraExclusion.GetBookStructure(m_AssemblyName));
            CLS_ExcluirProveedoresAndErroresBAL BALExcluirProveedoresAndErrores = new CLS_ExcluirProveedoresAndErroresBAL();
            lista.Add(BALExcluirProveedoresAndErrores.GetBookStructure(m_AssemblyName));

            return lista;
        }

        public override int ExecuteAssemblyBookStructure()
        {
            // Created before the try block so that the catch block can roll back on the same
            // object.
            CLS_CHKConnections ChkConnections = new CLS_CHKConnections();
            int RecordsAffected = 0;
            try
            {
                ChkConnections.StartConnectionsAndTransactions();
                // Uses reflection to read every public property of the connections object. If all
                // of them are still null after StartConnectionsAndTransactions, the whole setup is
                // skipped and control falls through to return 0. In that case no commit, no
                // rollback and no wait form take place.
                if (!ChkConnections.GetType().GetProperties().All(p => p.GetValue(ChkConnections) == null))
                {
                    // Publishes the connections on the static SqlHelper holder. The catch block
                    // reads this same static to decide whether to roll back.
                    SqlHelper.CHKConnections = ChkConnections;
                    //Inserto el splash
                    SplashScreenManager.ShowForm(new Form(), typeof(WaitForm1), true, true, false);
                    SplashScreenManager.Default.SetWaitFormDescription("Verificando estructuras...");

                    //Aseguro el bookstruct en BD
                    RecordsAffected = base.ExecuteAssemblyBookStructure();

                    //Default data source
                    fillDefaultDataSource();

                    //Create And Verify Report
                    verifyDefaultReport();

                    //Create And Verify Subsets
                    verifyDefaultSubsets();

                    //Create And Verify Indices
                    verifyDefaultIntegrador();

                    //Create And Verify Stored Procedures
                    verifyDefaultStoredProcedures();

                    //Create And Verify Views
                    verifyDefaultViews();

                    //Create And Verify Functions
                    verifyDefaultFunctions();

                    //Create Templates
                    CreateTemplates();

                    //Create Index
                    CreateIndex();

                    //Alter Function UTILfn_Split
                    Alter_UTILfn_Split();

                    // Actualizar bandeja y body
                    CLS_OutBoxPaper_DAL OutboxDal=new CLS_OutBoxPaper_DAL();
                    // Rewrites the stored bodies of the outbox messages within the same
                    // transaction as the other steps.
                    OutboxDal.ActualizarBodyBandeja();

                    // The menu must come before the ribbon, because the ribbon groups refer to
                    // menu options by their captions.
                    verifyiPaperMenu();
                    verifyiPaperRibbon();

                    //Install BackgoundImage
                    InstallBackgroundImage();

                    // The commit happens only after every step above has finished without
                    // throwing. Any exception before this point skips it and goes to the rollback
                    // path.
                    ChkConnections.CloseWithCommit();
                    // The null-conditional operator tolerates a case where
                    // SplashScreenManager.Default is not set.
                    SplashScreenManager.Default?.CloseWaitForm();
                    return RecordsAffected;
                }
            }
            catch (Exception ex)
            {
                // Closes the wait form before rethrowing, so the form does not stay on screen
                // while the error propagates.
                SplashScreenManager.Default?.CloseWaitForm();
                // Rolls back only if the static holder is set, which the success path does as soon
                // as any connection property is non-null.
                if (SqlHelper.CHKConnections != null)
                {
                    ChkConnections.CloseWithRollBack();
                }
                // Only the message is carried over, with a prefix. For example, a failure message
                // "Timeout" is rethrown as "ExecuteAssemblyBookStructure: Timeout".
                throw new Exception(string.Format("ExecuteAssemblyBookStructure: {0}", ex.Message));
            }
            // Reached only when every connection property was null. RecordsAffected is still 0
            // here.
            return RecordsAffected;
        }

        private void fillDefaultDataSource()
        {
            CLS_Errores_Paper_BAL BALErroresPaper = new CLS_Errores_Paper_BAL();
            // Fills the default error catalog through the business class. This is the only data
            // step before the reports are checked.
            BALErroresPaper.Default_Errores();
        }

        /// <summary>
        /// Asks the report business class for four reports by name of method. Each call is of the
        /// get-or-create kind, so a rerun reuses reports that already exist.
        /// </summary>
        private void verifyDefaultReport()
        {
            CLS_Reports_BAL Report = new CLS_Reports_BAL();
            Report.getOrCreateReportPaper();
            Report.getOrCreateReportBitacoraExclusiones();
            Report.getOrCreateReportBitacoraExclusionesCreditMemo();
            Report.getOrCreateReportBitacoraModificaciones();
        }

        /// <summary>
        /// Ensures five subsets exist through one business instance. The subsets cover the
        /// exclusion, credit memo and modification logs, plus providers and contacts.
        /// </summary>
        private void verifyDefaultSubsets()
        {
            CLS_Bitacora_UpdateAndExclude_PaperBAL BitacoraExclusion = new CLS_Bitacora_UpdateAndExclude_PaperBAL();
            BitacoraExclusion.GetSubsetBitacoraExclusiones();
            BitacoraExclusion.GetSubsetBitacoraExclusionesCreditMemo();
            BitacoraExclusion.GetSubsetBitacoraModificaciones();
            BitacoraExclusion.GetSubsetProveedoresPaper();
            BitacoraExclusion.GetSubsetContactosPaper();
        }

        private void verifyDefaultIntegrador()
        {
        }

        /// <summary>
        /// Verifies two default stored procedures through a fresh report business instance.
        /// </summary>
        private void verifyDefaultStoredProcedures()
        {
            CLS_Reports_BAL Report = new CLS_Reports_BAL();
            Report.VerifyDefaultProceduresPaper();
            Report.VerifyDefaultProcedurePaper02();
        }

        /// <summary>
        /// Verifies the single default function through its own report business instance.
        /// </summary>
        private void verifyDefaultFunctions()
        {
            CLS_Reports_BAL Report = new CLS_Reports_BAL();
            Report.VerifyDefaultFunctionBL_ALL();
        }

        /// <summary>
        /// Reads the company's RazonSocial once and passes it to each of the six body generators.
        /// Each template is looked up by its fixed name, and a new one is built only when the
        /// lookup returns null. Save runs in both cases, so templates that already exist are saved
        /// again as they were loaded.
        /// </summary>
        private void CreateTemplates()
        {
            string sNombreDeLaCompania = string.Empty;
            CLS_CompaniaBAL BALCompania = new CLS_CompaniaBAL();
            CLS_CompaniaInfo Compania = new CLS_CompaniaInfo();

            // The object created on the line above is replaced by this call's result. The next
            // line reads RazonSocial from the result, so a null result would throw there.
            Compania = BALCompania.GetCompaniaInfo();

            sNombreDeLaCompania = Compania.RazonSocial;
            
            #region Templatemail
            
            CLS_EmailTemplate BALemailConfig = new CLS_EmailTemplate();
            CLS_EmailTemplateInfo Email = new CLS_EmailTemplateInfo();
            LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_EstuderConfigurationInfo ConfigEstuder = new CoreFoundation.Estuder.EntityObjects.CLS_EstuderConfigurationInfo();
            LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration FileConfig = new CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration();
            
            CLS_Paper_BAL BlPlantilla = new CLS_Paper_BAL();

            // Loads the client configuration once. Its SmtpLogin becomes the sender of every
            // template created in this method.
            ConfigEstuder =  FileConfig.GetConfig();



            Email = BALemailConfig.GetEmailTemplate("Plantilla 1");
            // The first template is the only one with display name "Notificación de Pago". All six
            // share the same subject text.
            if (Email == null)
            {
                Email = new CLS_EmailTemplateInfo();
                Email.Name = "Plantilla 1";
                Email.DisplayName = "Notificación de Pago";
                Email.Body = BlPlantilla.GetEmailBodyPapertemplate01(sNombreDeLaCompania);
                Email.EmailSender = ConfigEstuder.SmtpLogin;
                Email.Subject = string.Format("{0}", "Solicitud CFDI Complemento de Pago");
            }
            // Saves the template whether it was just built or loaded, as in the five blocks that
            // follow.
            BALemailConfig.Save(Email);

            Email = BALemailConfig.GetEmailTemplate("Plantilla 2");
            if (Email == null)
            {
                Email = new CLS_EmailTemplateInfo();
                Email.Name = "Plantilla 2";
                Email.DisplayName = "Solicitud de Complemento";
                Email.Body = BlPlantilla.GetEmailBodyPapertemplate02(sNombreDeLaCompania);
                Email.EmailSender = ConfigEstuder.SmtpLogin;
                Email.Subject = string.Format("{0}", "Solicitud CFDI Complemento de Pago");
            }
            BALemailConfig.Save(Email);

            // Templates 2 to 5 share the display name "Solicitud de Complemento" and differ only
            // in the generator that builds their body.
            Email = BALemailConfig.GetEmailTemplate("Plantilla 3");
            if (Email == null)
            {
                Email = new CLS_EmailTemplateInfo();
                Email.Name = "Plantilla 3";
                Email.DisplayName = "Solicitud de Complemento";
                Email.Body = BlPlantilla.GetEmailBodyPapertemplate03(sNombreDeLaCompania);
                Email.EmailSender = ConfigEstuder.SmtpLogin;
                Email.Subject = string.Format("{0}", "Solicitud CFDI Complemento de Pago");
            }
            BALemailConfig.Save(Email);

            Email = BALemailConfig.GetEmailTemplate("Plantilla 4");
            if (Email == null)
            {
                Email = new CLS_EmailTemplateInfo();
                Email.Name = "Plantilla 4";
                Email.DisplayName = "Solicitud de Complemento";
                Email.Body = BlPlantilla.GetEmailBodyPapertemplate04(sNombreDeLaCompania);
                Email.EmailSender = ConfigEstuder.SmtpLogin;
                Email.Subject = string.Format("{0}", "Solicitud CFDI Complemento de Pago");
            }
            BALemailConfig.Save(Email);

            Email = BALemailConfig.GetEmailTemplate("Plantilla 5");
            if (Email == null)
            {
                Email = new CLS_EmailTemplateInfo();
                Email.Name = "Plantilla 5";
                Email.DisplayName = "Solicitud de Complemento";
                Email.Body = BlPlantilla.GetEmailBodyPapertemplate05(sNombreDeLaCompania);
                Email.EmailSender = ConfigEstuder.SmtpLogin;
                Email.Subject = string.Format("{0}", "Solicitud CFDI Complemento de Pago");
            }
            BALemailConfig.Save(Email);

            // The sixth template uses its own display name, "Suspensión de Servicios ó Compras",
            // but keeps the common subject.
            Email = BALemailConfig.GetEmailTemplate("Plantilla 6");
            if (Email == null)
            {
                Email = new CLS_EmailTemplateInfo();
                Email.Name = "Plantilla 6";
                Email.DisplayName = "Suspensión de Servicios ó Compras";
                Email.Body = BlPlantilla.GetEmailBodyPapertemplate06(sNombreDeLaCompania);
                Email.EmailSender = ConfigEstuder.SmtpLogin;
                Email.Subject = string.Format("{0}", "Solicitud CFDI Complemento de Pago");
            }
            BALemailConfig.Save(Email);
            #endregion

            
        }

        /// <summary>
        /// Creates the indexes on the two master tables through their own business classes.
        /// </summary>
        private void CreateIndex()
        {
            CLS_Paper_BAL Paper_BAL = new CLS_Paper_BAL();
            CLS_PaperB2B_BAL PaperB2B_BAL = new CLS_PaperB2B_BAL();
            Paper_BAL.CreateMaestraSAPIndex();
            PaperB2B_BAL.CreateMaestraB2BIndex();
        }

        /// <summary>
        /// Public and not part of the setup chain. It updates payment ids over a range from a fixed
        /// start date up to DateTime.Today, which is midnight of the current day.
        /// </summary>
        public void UpdateIdPayment()
        {
            AuditaNET.Core.DataLayer.CLS_gMaestraSAT_DAL MaestraSAT = new AuditaNET.Core.DataLayer.CLS_gMaestraSAT_DAL();
            MaestraSAT.UpdatePaymentId(new DateTime(2017, 12, 6), DateTime.Today);
        }

        /// <summary>
        /// Public and not part of the setup chain. It delegates the correction of duplicated
        /// related documents to the data layer.
        /// </summary>
        public void CorregirDocRel()
        {
            CLS_Paper_DAL DAL = new CLS_Paper_DAL();
            DAL.FnCorregirDuplicidadDocRel();
        }

        private void CorregirPaper(int yyyy, int mm)
        {
            CLS_Paper_DAL DAL = new CLS_Paper_DAL();
            DAL.CorregirDocumentosRelacionados(yyyy, mm);
        }

        /// <summary>
        /// Runs near the end of setup, after templates and indexes, within the same transaction.
        /// </summary>
        private void Alter_UTILfn_Split()
        {
            CLS_Paper_DAL DAL = new CLS_Paper_DAL();
            DAL.Alter_UTILfn_Split();
        }

        /// <summary>
        /// Fetches the existing menus once, using a filter of ParentId 0 and the program code. The
        /// list is not refreshed as items are created, so every lookup in this run sees only the
        /// entries that existed before it started. Each Create call returns either an existing id
        /// or a new one, and that id becomes the parent of the next level.
        /// </summary>
        private void verifyiPaperMenu()
        {
            try
            {
                CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo MenuConfig = new CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo();

                MenuConfig.ParentId = 0;
                MenuConfig.ProgramCode = m_AssemblyName;

                CoreFoundation.Estuder.BusinessLayer.CLS_MENU MenuBAL = new CoreFoundation.Estuder.BusinessLayer.CLS_MENU();
                List<CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo> Menus = MenuBAL.FindBy(MenuConfig);

                // Creates the root item, captioned with the program code. Its id is the parent of
                // the Configuración, Operación, Reportes and Procesos sections.
                int ParentId = CreateMenuItem(MenuBAL, Menus, 0, m_AssemblyName, string.Empty, m_AssemblyName);

                #region configuración

                int LocalConfigItemId = CreateMenuItem(MenuBAL, Menus, ParentId, "Configuración", string.Empty, m_AssemblyName);

                int BasicItemId_1 = CreateMenuItem(MenuBAL, Menus, LocalConfigItemId, "Configuración Básica", string.Empty, m_AssemblyName);

                // Each option passes its parameter string to iPaper.exe as written. The strings
                // share the &USR &PASS prefix and differ only in their trailing code.
                CreateMenuOption(MenuBAL, Menus, BasicItemId_1, "Configuración de Directorios", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAC", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, BasicItemId_1, "Configuración Automática SAP/B2B", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAG", null, string.Empty, m_AssemblyName);
                
                #endregion

                #region Operación

                int OperationItemId = CreateMenuItem(MenuBAL, Menus, ParentId, "Operación", string.Empty, m_AssemblyName);
                int DailyItemId = CreateMenuItem(MenuBAL, Menus, OperationItemId, "Diaria", string.Empty, m_AssemblyName);
                
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Importación SAP", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAB", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Importación B2B", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAF", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Importar Proveedores/Contactos", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAI", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Plantillas de Correos", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAJ", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Bandeja de Correos", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAK", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Bitácora de Registros", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAL", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Eliminar Registros de SAP", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAM", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Pagos Excluidos de Complementos de Pagos", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAN", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Modificar Registros de Interfase SAP", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAO", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Excluir Proveedor de Validación de Errores", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAP", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Exclusión de Proveedores", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAQ", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Cambiar Schema a [dbo]", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAR", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, DailyItemId, "Excluir NC de Interfase SAP", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAS", null, string.Empty, m_AssemblyName);

                #endregion

                #region Reportes

                int ReportItemId = CreateMenuItem(MenuBAL, Menus, ParentId, "Reportes", string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, ReportItemId, "Reporte Buzón Tributario", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAD", null, string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, ReportItemId, "Reporte Complementos de Pago", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAH", null, string.Empty, m_AssemblyName);
                // This option's caption matches its section's caption. Because the lookup ignores
                // the parent, on a rerun both this call and the section call at 408 resolve to
                // whichever "Reportes" entry comes first in Menus.
                CreateMenuOption(MenuBAL, Menus, ReportItemId, "Reportes", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAE", null, string.Empty, m_AssemblyName);

                #endregion

                #region "Procesos"


                int OptionItemIdProceso = CreateMenuItem(MenuBAL, Menus, ParentId, "Procesos", string.Empty, m_AssemblyName);
                CreateMenuOption(MenuBAL, Menus, OptionItemIdProceso, "Verificación de tablas", string.Empty, "EXE", m_DefaultiPaperExe, "&USR &PASS IPAA", null, string.Empty, m_AssemblyName);
                #endregion
            }
            catch (Exception ex)
            {
                // Rethrows with only the original message, as verifyiPaperRibbon does.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Matches on OptionName alone. When Menus is null, the lookup is skipped and the item is
        /// always created.
        /// </summary>
        public int CreateMenuItem(CoreFoundation.Estuder.BusinessLayer.CLS_MENU MenuBAL, List<CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo> Menus, CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo MenuConfig, CoreFoundation.Estuder.EntityObjects.CLS_MenuOptionInfo OptionConfig)
        {
            if (Menus != null)
            {
                CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo Menu = Menus.Find(x => x.OptionName == MenuConfig.OptionName);
                if (Menu != null)
                {
                    return Menu.Id;
                }
            }
            return MenuBAL.CreateMenuItem(MenuConfig, OptionConfig);
        }

        /// <summary>
        /// Example: if Menus holds an entry with OptionName "Operación" and Id 57, this returns 57
        /// without calling MenuBAL, whatever ParentId was passed. The parent is used only when a
        /// new item is created.
        /// </summary>
        public int CreateMenuItem(CoreFoundation.Estuder.BusinessLayer.CLS_MENU MenuBAL, List<CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo> Menus, int ParentId, string Caption, string Description, string ProgramCode)
        {
            if (Menus != null)
            {
                CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo Menu = Menus.Find(x => x.OptionName == Caption);
                if (Menu != null)
                {
                    return Menu.Id;
                }
            }
            return MenuBAL.CreateMenuItem(ParentId, Caption, Description, ProgramCode);
        }

        /// <summary>
        /// Same lookup by caption. On a miss it creates an option that references an option id,
        /// passing an empty string as the final argument.
        /// </summary>
        public int CreateMenuOption(CoreFoundation.Estuder.BusinessLayer.CLS_MENU MenuBAL, List<CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo> Menus, int ParentId, string Caption, string Description, string OptionType, int OptionId, byte[] Icon, string UrlDocumentation, string ProgramCode)
        {
            if (Menus != null)
            {
                CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo Menu = Menus.Find(x => x.OptionName == Caption);
                if (Menu != null)
                {
                    return Menu.Id;
                }
            }
            return MenuBAL.CreateMenuOption(ParentId, Caption, Description, OptionType, OptionId, Icon, UrlDocumentation, ProgramCode, string.Empty);
        }

        /// <summary>
        /// The overload used by verifyiPaperMenu. On a miss it creates an option that runs an
        /// assembly path with parameters; otherwise it returns the id of the first entry with the
        /// same caption.
        /// </summary>
        public int CreateMenuOption(CoreFoundation.Estuder.BusinessLayer.CLS_MENU MenuBAL, List<CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo> Menus, int ParentId, string Caption, string Description, string OptionType, string AssemblyPath, string Parameters, byte[] Icon, string UrlDocumentacion, string ProgramCode)
        {
            if (Menus != null)
            {
                CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo Menu = Menus.Find(x => x.OptionName == Caption);
                if (Menu != null)
                {
                    return Menu.Id;
                }
            }
            return MenuBAL.CreateMenuOption(ParentId, Caption, Description, OptionType, AssemblyPath, Parameters, Icon, UrlDocumentacion, ProgramCode, string.Empty);
        }

        /// <summary>
        /// Adds or finds the iPaper page, fixes the program code of its groups and cleans the
        /// obsolete "Básico" and "Configuración" groups. It then fills three groups at positions 0,
        /// 1 and 2. Each group's item list is passed to RibbonAddItems and then to
        /// RibbonRemoveMissingItems with the same contents.
        /// </summary>
        private void verifyiPaperRibbon()
        {
            CoreFoundation.Estuder.BusinessLayer.CLS_RibbonConfiguration RibbonBAL = new CoreFoundation.Estuder.BusinessLayer.CLS_RibbonConfiguration();
            try
            {
                int PageId = RibbonBAL.RibbonAddPage(m_AssemblyName, m_AssemblyName);

                RibbonBAL.RibbonFixGroupProgramCode(PageId, m_AssemblyName);
                RibbonBAL.RibbonCleanObsoleteGroup(PageId, "Básico", m_AssemblyName);
                RibbonBAL.RibbonCleanObsoleteGroup(PageId, "Configuración", m_AssemblyName);

                // The second argument is the group position: Importación 0, Consultas 1, Reportes
                // 2.
                int GroupId = RibbonBAL.RibbonAddGroup(PageId, 0, "Importación", m_AssemblyName);
                List<string> ItemNames = new List<string>();
                ItemNames.Add("Importación SAP");
                ItemNames.Add("Importación B2B");
                ItemNames.Add("Importar Proveedores/Contactos");
                RibbonBAL.RibbonAddItems(GroupId, ItemNames, m_AssemblyName);
                // Receives the same list that was just added, so the add call and the removal call
                // agree on the group's items.
                RibbonBAL.RibbonRemoveMissingItems(GroupId, ItemNames);

                GroupId = RibbonBAL.RibbonAddGroup(PageId, 1, "Consultas", m_AssemblyName);
                ItemNames = new List<string>();
                ItemNames.Add("Plantillas de Correos");
                ItemNames.Add("Bandeja de Correos");
                ItemNames.Add("Bitácora de Registros");
                ItemNames.Add("Eliminar Registros de SAP");
                // Ribbon items are listed by the menu captions created in verifyiPaperMenu.
                ItemNames.Add("Pagos Excluidos de Complementos de Pagos");
                ItemNames.Add("Modificar Registros de Interfase SAP");
                ItemNames.Add("Excluir Proveedor de Validación de Errores");
                ItemNames.Add("Exclusión de Proveedores");
                ItemNames.Add("Cambiar Schema a [dbo]");
                ItemNames.Add("Excluir NC de Interfase SAP");
                RibbonBAL.RibbonAddItems(GroupId, ItemNames, m_AssemblyName);
                RibbonBAL.RibbonRemoveMissingItems(GroupId, ItemNames);

                GroupId = RibbonBAL.RibbonAddGroup(PageId, 2, "Reportes", m_AssemblyName);
                ItemNames = new List<string>();
                ItemNames.Add("Reporte Buzón Tributario");
                ItemNames.Add("Reporte Complementos de Pago");
                ItemNames.Add("Reportes");
                RibbonBAL.RibbonAddItems(GroupId, ItemNames, m_AssemblyName);
                RibbonBAL.RibbonRemoveMissingItems(GroupId, ItemNames);

                // Runs last, so groups left empty by the cleanup calls above are removed after the
                // three groups are filled.
                RibbonBAL.RibbonRemoveEmptyGroups(PageId);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Writes the embedded PNG resource into the process's current directory only when no file
        /// of that name exists there. An existing file is kept as it is. The second Exists check
        /// means the image is installed only if the file is present after the write attempt. The
        /// method returns true on every path.
        /// </summary>
        private bool InstallBackgroundImage()
        {
            string filename = "iPaperBackground.png";
            // Environment.CurrentDirectory is the working directory of the process, which is not
            // necessarily the folder of the executable.
            string imageFile = Path.Combine(Environment.CurrentDirectory, filename);
            if(!File.Exists(imageFile))
            {
                byte[] reportImage = CLS_Image.ConvertImageToByteArray(Properties.Resources.iPaperBackground, ImageFormat.Png);
                CLS_FileAccess.WriteFile(imageFile, reportImage);
            }
            if (File.Exists(imageFile))
            {
                CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration BALClientConfiguration = new CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration();
                BALClientConfiguration.InstallBackgroundImage(imageFile);
            }

            return true;
        }

        /// <summary>
        /// Verifies the two default views. This step runs after the stored procedures and before
        /// the functions.
        /// </summary>
        private void verifyDefaultViews()
        {
            CLS_Reports_BAL Report = new CLS_Reports_BAL();
            Report.VerifyDefaultViewPaper01();
            Report.VerifyDefaultViewPaper001();
        }

    }
}
