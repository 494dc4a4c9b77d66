/*
 * Carries out one menu option, chosen by a key, for the iPaper module. PerformOption first points
 * the shared CONFIG connection settings at the project named by a "[ProjectId=N]" parameter. It
 * then strips that entry, so each handler sees only its own parameters, and dispatches on the key.
 * Most handlers build a form and pass it to performForm, which shows it inside the MDI parent or
 * modally without one. The CHKAUTO key instead runs the book-structure check with no UI. It
 * streams progress and errors as ASCII text to a local named pipe through the static ClientStream,
 * then ends the process.
 */
using System.IO.Pipes;
using System.Text.RegularExpressions;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using LORVAVEX.MINETRA.WinForms.Common;

namespace iPaper.Classes
{
    /// <summary>
    /// One instance handles one option key. PerformOption reads OptionKeys, m_ParameterList and
    /// ParentForm from BaseMenuOptions and matches the key against the literal keys in its switch.
    /// </summary>
    public class CLS_MenuOptions : BaseMenuOptions
    {
        /// <summary>
        /// Static and assigned only in ChkAuto. SendMessage writes to it, so it must be connected
        /// by ChkAuto before any progress or error message is sent.
        /// </summary>
        private static NamedPipeClientStream ClientStream;


        /// <summary>
        /// The client is built with only a name, so it targets a pipe with this exact name on the
        /// local machine. The server side must listen under the same name.
        /// </summary>
        public const string PipeName = "ConnectionServer";

        /// <summary>
        /// The key is passed straight to the base class, and nothing else happens until
        /// PerformOption is called.
        /// </summary>
        public CLS_MenuOptions(String OptionKey) : base(OptionKey) { }

        public override void PerformOption()
        {
            // This must run before the ProjectId entry is removed below, because it finds the
            // project by that entry. It also runs before any form opens, so every handler works
            // against the switched CONFIG. A null or empty list leaves CONFIG as it was.
            this.ChangeConfig99Connection(m_ParameterList);

            if (m_ParameterList != null && m_ParameterList.Count > 0)
            {
                // Only the first entry containing "[ProjectId=" is removed. For example,
                // ["[ProjectId=12]", "true"] becomes ["true"], so PerformMenuImport then reads
                // "true" at index 0.
                var item = m_ParameterList.Find(x => x.Contains("[ProjectId="));

                if (item != null && (!String.IsNullOrEmpty(item)))
                {
                    m_ParameterList.Remove(item);
                }
            }

            // Matching is exact and case-sensitive. A key not listed falls through and the call
            // does nothing.
            switch (OptionKeys)
	        {
                case "IPAA":
                    // The list is passed on even after the removal above. A null list here means
                    // the option was started interactively, and that case asks for confirmation.
                    this.PerformBookVerification(m_ParameterList);
                    break;
                case "IPAB":
                    this.PerformMenuImport(m_ParameterList);
                    break;
                case "IPAC":
                    this.PerformMenuConfig();
                    break;
                case "IPAD":
                    this.PerformMenuFilter();
                    break;
                case "IPAE":
                    this.PerformMenuReports();
                    break;
                case "IPAF":
                    this.PerformMenuImportB2B(m_ParameterList);
                    break;
                case "IPAG":
                    this.PerformMenuAutoImportConfig();
                    break;
                case "IPAH":
                    this.PerformMenuSATvsSAPPaymentFilter();
                    break;
                case "IPAI":
                    this.PerformMenuImportContactsOrSuppliersFromExcel();
                    break;
                case "IPAJ":
                    this.PerformMenuTemplates();
                    break;
                case "IPAK":
                    this.PerformMenuMailBox();
                    break;
                case "IPAL":
                    this.PerformMenuBinnacle();
                    break;
                case "IPAM":
                    this.PerformMenuDeleteSAPRecords();
                    break;
                case "IPAN":
                    this.PerformMenuListOfPaymentsExcludedFromPaymentsComplement();
                    break;
                case "IPAO":
                    this.PerformMenuModifySAPInterfaseRecords();
                    break;
                case "IPAP":
                    this.PerformMenuExcludeErrorValidationSupplier();
                    break;
                case "IPAQ":
                    this.PerformMenuSupplierExclusion();
                    break;
                case "IPAR":
                    this.PerformMenuChangeSchema();
                    break;
                case "IPAS":
                    this.PerformMenuExcludeCreditNoteFromSAPInterfase();
                    break;
                case "CHKAUTO":
                    // ChkAuto ends the process in its finally block, so this case never returns to
                    // the caller.
                    this.ChkAuto();
                    break;

	        }           
        }

        /// <summary>
        /// Resolves the project like ChangeConfig99Connection, but the fallback is the SOAP license
        /// service with an authentication header. It copies the fields onto CONFIG one by one and
        /// tests the connection once, with no retry. Here all three databases share one server and
        /// one login.
        /// </summary>
        private void VerifySelectProject(List<string> paramList)
        {
            if (paramList != null && paramList.Count > 0)
            {
                var item = paramList.Find(x => x.Contains("[ProjectId="));
                if (!String.IsNullOrEmpty(item))
                {
                    var match = Regex.Match(item, @"\d+").Value;

                    var project = new CLS_Project();
                    var projectChk = project.GetProjectFromSys(Convert.ToInt32(match));
                    // Reached only when the local project list has no entry for this id.
                    if (projectChk == null)
                    {
                        using (var licenseService = new Service())
                        {
                            // Both header values go through CLS_Encryption.Encrypt before the
                            // GetProject call sends them.
                            licenseService.AuthSoapHdValue = new AuthSoapHd();
                            licenseService.AuthSoapHdValue.UserName = CLS_Encryption.Encrypt("license_user");
                            licenseService.AuthSoapHdValue.Password = CLS_Encryption.Encrypt("LICENSE_SERVICE_PASSWORD");

                            var projectLicenseService = licenseService.GetProject(Convert.ToInt32(match));
                            // The project is in neither source, so the user is told and the
                            // process ends with exit code 0.
                            if (projectLicenseService == null)
                            {
                                MessageBox.Show(String.Format("No fue posible encontrar al proyecto [{0}] especificado en el Projects.sys", match));
                                Environment.Exit(0);
                            }
                            else
                            {
                                // Builds the project record from the service result. IdSerial is
                                // fixed at 0 and LicenseSerial is empty, so CONFIG.LicenseCode
                                // below becomes "0".
                                projectChk = new LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo();
                                projectChk.EstuderDatabase = projectLicenseService.EstuderDatabsase;
                                projectChk.PasswordDatabase = projectLicenseService.PasswordDatabase;
                                projectChk.EbookDatabase = projectLicenseService.EbookDatabase;
                                projectChk.PasswordPassword = projectLicenseService.PasswordPassword;
                                projectChk.ConfigurationName = projectLicenseService.ConfigurationName;
                                projectChk.PasswordServer = projectLicenseService.PasswordServer;
                                projectChk.PasswordUser = projectLicenseService.PasswordUser;
                                projectChk.IdSerial = 0;
                                projectChk.Id = projectLicenseService.Id;
                                projectChk.LicenseObjectId = projectLicenseService.LicenseObjectId;
                                projectChk.LicenseSerial = String.Empty;
                            }
                        }
                    }

                    // projectChk cannot be null here, because the not-found path above exits the
                    // process.
                    CONFIG.DbEstuder = projectChk.EstuderDatabase;
                    CONFIG.DbPass = projectChk.PasswordDatabase;
                    CONFIG.DbSystem = projectChk.EbookDatabase;
                    CONFIG.Password = projectChk.PasswordPassword;
                    CONFIG.ProjectName = projectChk.ConfigurationName;
                    CONFIG.Server = projectChk.PasswordServer;
                    CONFIG.Username = projectChk.PasswordUser;
                    CONFIG.LicenseCode = projectChk.IdSerial.ToString();
                    CONFIG.ProjectCode = projectChk.Id.ToString();
                    CONFIG.LicenseObjectId = projectChk.LicenseObjectId;
                    CONFIG.LicenseSerial = projectChk.LicenseSerial;

                    // A non-empty user name selects a SQL login. An empty one selects Windows
                    // integrated security. In both branches the three strings differ only in the
                    // database name.
                    if (!String.IsNullOrEmpty(CONFIG.Username))
                    {
                        CONFIG.SystemConnectionString = String.Format("server={0};uid={1};pwd={2};database={3}", CONFIG.Server.ToString().Trim(), CONFIG.Username.ToString().Trim(), CONFIG.Password.ToString().Trim(), CONFIG.DbSystem.ToString().Trim());
                        CONFIG.PassConnectionString = String.Format("server={0};uid={1};pwd={2};database={3}", CONFIG.Server.ToString().Trim(), CONFIG.Username.ToString().Trim(), CONFIG.Password.ToString().Trim(), CONFIG.DbPass.ToString().Trim());
                        CONFIG.EstuderConnectionString = String.Format("server={0};uid={1};pwd={2};database={3}", CONFIG.Server.ToString().Trim(), CONFIG.Username.ToString().Trim(), CONFIG.Password.ToString().Trim(), CONFIG.DbEstuder.ToString().Trim());
                    }
                    else
                    {
                        CONFIG.SystemConnectionString = String.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}", CONFIG.DbSystem.ToString().Trim(), CONFIG.Server.ToString().Trim());
                        CONFIG.PassConnectionString = String.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}", CONFIG.DbPass.ToString().Trim(), CONFIG.Server.ToString().Trim());
                        CONFIG.EstuderConnectionString = String.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}", CONFIG.DbEstuder.ToString().Trim(), CONFIG.Server.ToString().Trim());
                    }

                    // CONN_STRING_SIST takes the Estuder string and CONN_STRING_BOOK takes the
                    // system (Ebook) string, the same mapping ChangeConfig99Connection uses.
                    CONFIG.CONN_STRING_SIST = CONFIG.EstuderConnectionString;
                    CONFIG.CONN_STRING_PASS = CONFIG.PassConnectionString;
                    CONFIG.CONN_STRING_BOOK = CONFIG.SystemConnectionString;
                    CONFIG.CLAVE_SISTEMA = Properties.Resources.ProgramName;
                    

                    // Only the system database is tested, and a single failure ends the process.
                    if (!SqlHelper.VerifyDatabaseConnection(CONFIG.SystemConnectionString))
                    {
                        MessageBox.Show(String.Format("No fue posible contectarse al proyecto especificado: {0}", match));
                        Environment.Exit(0);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the project named by a "[ProjectId=N]" parameter, first from the local project
        /// list and then from the license service. It rebuilds the three connection strings and
        /// waits for the system database. Any exception ends the process with the same message as a
        /// failed connection, so the menu option never runs with the settings CONFIG held before.
        /// </summary>
        private void ChangeConfig99Connection(List<string> paramList)
        {
            try
            {
                if (paramList != null && paramList.Count > 0)
                {
                    var item = paramList.Find(x => x.Contains("[ProjectId="));
                    if (!String.IsNullOrEmpty(item))
                    {
                        // This takes the first run of digits, so "[ProjectId=12]" gives "12". If
                        // the entry has no digits the match is empty and Convert.ToInt32 throws a
                        // FormatException, which the catch below reports.
                        var match = Regex.Match(item, @"\d+").Value;

                        var project = new CLS_Project();
                        var projectChk = project.GetProjectFromSys(Convert.ToInt32(match));

                        // LicenseServiceActive is called before the null check, so it runs even
                        // when the local list already supplied the project.
                        var licenseServiceProxy = new CLS_LicenseServiceProxy();
                        licenseServiceProxy.LicenseServiceActive();

                        if (projectChk == null)
                            projectChk = licenseServiceProxy.GetProject(Convert.ToInt32(match));

                        // A project must be found and have a positive Id. Otherwise CONFIG is left
                        // untouched, and the check below tests the connection string CONFIG
                        // already held.
                        if (projectChk != null && projectChk.Id > 0)
                        {
                            CONFIG.ProjectName = projectChk.ConfigurationName;
                            CONFIG.LicenseSerial = projectChk.LicenseSerial;
                            CONFIG.LicenseObjectId = projectChk.LicenseObjectId;
                            CONFIG.ProjectCode = projectChk.Id.ToString();

                            // Each database gets its own server, user and password here, so the
                            // three may live on different servers.
                            CONFIG.SystemConnectionString = SqlHelper.BuildSQLConnectionString(projectChk.EbookServer, projectChk.EbookUser, projectChk.EbookPassword, projectChk.EbookDatabase);
                            CONFIG.EstuderConnectionString = SqlHelper.BuildSQLConnectionString(projectChk.EstuderServer, projectChk.EstuderUser, projectChk.EstuderPassword, projectChk.EstuderDatabase);
                            CONFIG.PassConnectionString = SqlHelper.BuildSQLConnectionString(projectChk.PasswordServer, projectChk.PasswordUser, projectChk.PasswordPassword, projectChk.PasswordDatabase);

                            CONFIG.CONN_STRING_SIST = CONFIG.EstuderConnectionString;
                            CONFIG.CONN_STRING_PASS = CONFIG.PassConnectionString;
                            CONFIG.CONN_STRING_BOOK = CONFIG.SystemConnectionString;
                        }

                        // Up to three checks, with a 2-second sleep after each failure. Failing
                        // all three gives i == 3 after about 6 seconds and ends the process.
                        // Success on the second try leaves i == 1 and continues.
                        var i = 0;
                        while (i < 3 && !SqlHelper.VerifyDatabaseConnection(CONFIG.SystemConnectionString))
                        {
                            Thread.Sleep(2000);
                            i++;
                        }

                        // i reaches 3 only when every attempt failed, because the loop stops early
                        // on the first successful check.
                        if (i >= 3)
                        {
                            MessageBox.Show(String.Format("No fue posible contectarse al proyecto especificado: {0}", match));
                            Environment.Exit(0);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message goes to the console as well as a dialog, so a run started without a
                // visible window still leaves a trace.
                Console.WriteLine(e.Message);
                MessageBox.Show(String.Format("No fue posible contectarse al proyecto especificado: {0}", e.Message));
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Run from the main menu, the form is an MDI child shown modeless inside it. Run from the
        /// command line (no parent), it is shown modally, and this call blocks until it closes.
        /// </summary>
        private void performForm(Form frm)
        {
            // ParentForm comes from the base class. Setting it before the check decides between
            // the two display modes in one step.
            frm.MdiParent = ParentForm;
            if (frm.MdiParent != null)
                frm.Show();
            else
                frm.ShowDialog();
        }

        public void PerformBookVerification(List<string> m_ParameterList)
        {
            // exec is never changed, so the catch always shows the error in a message box rather
            // than writing it to the console.
            bool exec = true;
            try
            {
                var assembly = new LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.ChkiPaper();

                // A null list means an interactive start, so the user must confirm before the
                // tables are checked.
                if (m_ParameterList == null)
                {
                    if (MessageBox.Show("¿Confirma que desea ejecutar el proceso de verificación de tabla?", "Pregunta", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The progress form is shown modeless while ExecuteAssemblyBookStructure
                        // runs synchronously on the calling thread. It is closed afterwards and
                        // then disposed by the using block.
                        using (var frmProgress = new xFrmProgress(assembly.ProgressTable))
                        {
                            frmProgress.Show();
                            assembly.ExecuteAssemblyBookStructure();
                            frmProgress.Close();
                        }
                        MessageBox.Show("Proceso de verificación de tablas terminado correctamente.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    // With a list present, the check runs only if some entry contains "AUTOSTART".
                    // If none does, nothing runs and no message appears.
                    if (m_ParameterList.FindAll(x => x.Contains("AUTOSTART")).Count > 0)
                    {
                        using (var frmProgress = new xFrmProgress(assembly.ProgressTable))
                        {
                            frmProgress.Show();
                            assembly.ExecuteAssemblyBookStructure();
                            frmProgress.Close();
                        }
                        MessageBox.Show("Proceso de verificación de tablas terminado correctamente.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }                
            }
            catch (Exception ex)
            {
                if (exec)
                    MessageBox.Show(String.Format("PerformBookVerification: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    Console.WriteLine(String.Format("PerformBookVerification: {0}", ex.Message));
            }           
        }

        private void PerformMenuImport(List<string> m_ParameterList)
        {
            // The first remaining parameter must be "true" or "false" (case-insensitive) for
            // Convert.ToBoolean. Any other text throws FormatException, which this method does not
            // catch. With no parameters the import starts manually.
            var startAutomatic = false;
            if (m_ParameterList != null && m_ParameterList.Count > 0)
                startAutomatic = Convert.ToBoolean(m_ParameterList[0]);

            // The initializer sets InicioAutomatico before performForm shows the form, so the form
            // can read it when it loads.
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100010
            {
                InicioAutomatico = startAutomatic
            };
            performForm(frm);
        }

        /// <summary>
        /// From here on, each handler creates a new form instance on every call and passes it to
        /// performForm. None of them reads the parameter list, except the B2B import below.
        /// </summary>
        private void PerformMenuConfig()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100011();
            this.performForm(frm);
        }

        private void PerformMenuFilter()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100013();
            this.performForm(frm);
        }

        private void PerformMenuReports()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100012();
            this.performForm(frm);
        }

        /// <summary>
        /// Reads index 0 the same way as PerformMenuImport, including the FormatException on text
        /// that is not a boolean.
        /// </summary>
        private void PerformMenuImportB2B(List<string> m_ParameterList)
        {
            var isAutomatic = false;

            if (m_ParameterList != null && m_ParameterList.Count > 0)
                isAutomatic = Convert.ToBoolean(m_ParameterList[0]);

            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100014
            {
                InicioAutomatico = isAutomatic
            };
            this.performForm(frm);
        }

        private void PerformMenuAutoImportConfig()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100015();
            this.performForm(frm);
        }

        private void PerformMenuSATvsSAPPaymentFilter()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100016();
            this.performForm(frm);
        }

        private void PerformMenuImportContactsOrSuppliersFromExcel()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100018();
            this.performForm(frm);
        }

        private void PerformMenuTemplates()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100019();
            this.performForm(frm);
        }

        private void PerformMenuMailBox()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100022();
            this.performForm(frm);
        }

        private void PerformMenuBinnacle()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100024();
            this.performForm(frm);
        }

        private void PerformMenuDeleteSAPRecords()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100026();
            this.performForm(frm);
        }

        private void PerformMenuListOfPaymentsExcludedFromPaymentsComplement()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100030();
            this.performForm(frm);
        }

        private void PerformMenuModifySAPInterfaseRecords()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100032();
            this.performForm(frm);
        }

        private void PerformMenuExcludeErrorValidationSupplier()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100034();
            this.performForm(frm);
        }

        private void PerformMenuSupplierExclusion()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100036();
            this.performForm(frm);
        }

        private void PerformMenuChangeSchema()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100038();
            this.performForm(frm);
        }
        private void PerformMenuExcludeCreditNoteFromSAPInterfase()
        {
            var frm = new LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100039();
            performForm(frm);
        }
        
        #region MENU DE CONSOLA
        /// <summary>
        /// A headless entry point that never returns. Success or failure, the finally block ends
        /// the process, and the result reaches the update service only through pipe messages.
        /// </summary>
        public void ChkAuto()
        {
            try
            {
                //Comunicación entre el proceso de inicio y el servicio de actualización
                ClientStream = new NamedPipeClientStream(PipeName);

                // Connect with no timeout waits until the update service has the pipe open. If no
                // server ever appears, this call does not return. It comes first, so that an error
                // of what follows reaches the service.
                ClientStream.Connect();
                var chkiPaper = new LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.ChkiPaper();

                // The handler is attached before the check starts, so every percentage the check
                // raises is forwarded as a pipe message.
                chkiPaper.ProgressPercent += this.ProgressPercent;                

                chkiPaper.ExecuteAssemblyBookStructure();
            }
            catch (Exception e)
            {
                // Errors are sent with the prefix "[ERROR]:". A message "Timeout" is sent as
                // "[ERROR]:Timeout".
                SendMessage(string.Format("[ERROR]:{0}",e.Message));
            }
            finally
            {
                // The exit code is 0 on both success and error. The service can tell them apart
                // only by the "[ERROR]:" prefix.
                Environment.Exit(0);                
            }

        }
        

        /// <summary>
        /// Forwards one progress value. For example, 45 is sent as "[PROGRESS]45", with no colon,
        /// unlike the error prefix.
        /// </summary>
        void ProgressPercent(int Percent)
        {
            SendMessage("[PROGRESS]" + Percent.ToString());
        }

        /// <summary>
        /// Metodo que nos envia los mensajes para escribir el log desde el proceso de inicio al servicio de actualización.
        /// <param name="Message">Mensajes que se escribira en el LOG.</param>
        /// </summary>
        private void SendMessage(String Message)
        {
            // ASCII encoding replaces any non-ASCII character, such as an accented letter in an
            // exception message, with '?'. Each write is raw bytes with no delimiter or length
            // prefix, so the receiver sees one continuous byte stream.
            byte[] outBuffer = System.Text.Encoding.ASCII.GetBytes(Message);
            ClientStream.Write(outBuffer, 0, outBuffer.Length);
        }
        
        #endregion MENU DE CONSOLA
    }
}
