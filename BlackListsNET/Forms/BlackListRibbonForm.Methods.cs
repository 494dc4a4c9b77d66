/*
 * Handles ribbon actions on the black-list form: it switches ribbon buttons when the tab changes,
 * applies an investigation status to the RFCs checked on the active tab, and emails a verification
 * report. The status handler uses the shared _dtEstatus table to turn the clicked item's caption
 * into a status, then reads the check-mark selection object that belongs to the active tab.
 * SendMailArticle reads the company RFC and the client SMTP configuration and fills an email
 * template from verification history records. It then exports the summary grid and the given
 * tables to Excel files in a Temp folder under the startup path, sends them as attachments and
 * tries to delete them afterwards. Each handler catches its own exceptions and shows them in a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Customization;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;

using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using DevExpress.XtraGrid;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using DevExpress.XtraPrinting;
using DevExpress.Export;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

namespace BlackListsNET.Forms
{
    public partial class BlackListRibbonForm
    {
        /// <summary>
        /// Keeps the ribbon in step with the selected tab. The summary tab turns off the
        /// digitalization, acknowledgement and investigation-status items and turns on the general
        /// status button; every other tab reverses this.
        /// </summary>
        private void xtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            try
            {
                // Comparison is by page reference, so only the summary page takes this branch; the
                // SAT, DOF and notification pages all fall into the else branch.
                if (xtraTabControl.SelectedTabPage == xtraTabPageResumen)
                {
                    DigitalizacionbarLargeButtonItem.Enabled = false;

                    barButtonItemAcuse.Enabled = false;

                    EstInvestbarSubItem.Enabled = false;
                    barButtonItemEstatusG.Enabled = true;
                }
                else
                {
                    DigitalizacionbarLargeButtonItem.Enabled = true;

                    // The acknowledgement button is turned on only when the Acuse flag is set.
                    // When the flag is false it is left as it was, which is disabled if the
                    // summary tab was shown before.
                    if (Acuse)
                    {
                        barButtonItemAcuse.Enabled = true;
                    }

                    EstInvestbarSubItem.Enabled = true;
                    barButtonItemEstatusG.Enabled = false;
                }


            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than rethrown, so a failing toggle leaves
                // the buttons partly updated but the form keeps running.
                MessageBox.Show("xtraTabControl_SelectedPageChanged: " + ex.Message, "Eror", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies the status whose caption matches the clicked ribbon item to the RFCs checked in
        /// the grid of the active tab, after a Yes/No confirmation.
        /// </summary>
        private void ButtonEstatusG_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {

                string _msj = string.Empty;
                string _EstatusInv = string.Empty;



                // Finds the _dtEstatus row whose "Estatus" text equals the clicked item's caption.
                // The first match wins and stops the loop.
                foreach (DataRow _drEst in _dtEstatus.Rows)
                {
                    if (e.Item.Caption == _drEst["Estatus"].ToString())
                    {
                        // The "Remover Estatus" entry maps to an empty status, which the code
                        // below treats as a removal. If no row matches the caption, _EstatusInv
                        // also stays empty, so the user is asked about removing the status.
                        _EstatusInv = string.Equals(_drEst["Estatus"].ToString(), "Remover Estatus") ? string.Empty : _drEst["Estatus"].ToString();
                        break;
                    }
                }


                // Each tab has its own selection object, and only the one for the visible page is
                // read. The four branches build the same prompt and differ only in which selection
                // they pass on and whether the article is checked.
                if (xtraTabControl.SelectedTabPage == xtraTabPageSAT)
                {
                    // With nothing checked, the user sees a stop message and no status call is
                    // made.
                    if (TempGridCheckMarkSelectionSATGeneral.SelectedCount > 0)
                    {
                        if (string.IsNullOrWhiteSpace(_EstatusInv))
                        {
                            // The count picks the wording. With 1 selected the prompt reads "...a
                            // El RFC seleccionado? "; with 3 selected it reads "...a Los [3] RFCs
                            // seleccionados?".
                            _msj = "¿Desea Remover estatus a" + (TempGridCheckMarkSelectionSATGeneral.SelectedCount == 1 ? " El " : " Los ") +
                                 (TempGridCheckMarkSelectionSATGeneral.SelectedCount == 1 ?
                                 "RFC seleccionado? " : "[" + TempGridCheckMarkSelectionSATGeneral.SelectedCount.ToString() + "] RFCs seleccionados?");
                        }
                        else
                        {
                            _msj = "¿Desea Cambiar al Estatus [" + _EstatusInv + "]" + (TempGridCheckMarkSelectionSATGeneral.SelectedCount == 1 ? " El " : " Los ") +
                                   (TempGridCheckMarkSelectionSATGeneral.SelectedCount == 1 ?
                                   "RFC seleccionado? " : "[" + TempGridCheckMarkSelectionSATGeneral.SelectedCount.ToString() + "] RFCs seleccionados?");
                        }

                        // Only a Yes answer continues; No closes the prompt with nothing changed.
                        if (MessageBox.Show(_msj,
                           "Seleccione una opción", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // On the SAT tab the change is sent whatever CurrentArticle is, unlike
                            // the other three tabs.
                            VerificationBAL.CambiarEstatusInvestigacionGeneral(TempGridCheckMarkSelectionSATGeneral, _EstatusInv);
                        }

                    }
                    else
                    {
                        // Nothing is checked on the SAT grid, so the handler ends after this
                        // message.
                        MessageBox.Show("No se ha seleccionado RFCs", "Información", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else if (xtraTabControl.SelectedTabPage == xtraTabPageDOF)
                {
                    if (TempGridCheckMarkSelectionDOFGeneral.SelectedCount > 0)
                    {
                        if (string.IsNullOrWhiteSpace(_EstatusInv))
                        {
                            _msj = "¿Desea Remover estatus a" + (TempGridCheckMarkSelectionDOFGeneral.SelectedCount == 1 ? " El " : " Los ") +
                                 (TempGridCheckMarkSelectionDOFGeneral.SelectedCount == 1 ?
                                 "RFC seleccionado? " : "[" + TempGridCheckMarkSelectionDOFGeneral.SelectedCount.ToString() + "] RFCs seleccionados?");
                        }
                        else
                        {
                            _msj = "¿Desea Cambiar al Estatus [" + _EstatusInv + "]" + (TempGridCheckMarkSelectionDOFGeneral.SelectedCount == 1 ? " El " : " Los ") +
                                   (TempGridCheckMarkSelectionDOFGeneral.SelectedCount == 1 ?
                                   "RFC seleccionado? " : "[" + TempGridCheckMarkSelectionDOFGeneral.SelectedCount.ToString() + "] RFCs seleccionados?");
                        }

                        if (MessageBox.Show(_msj,
                           "Seleccione una opción", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // On the DOF tab the change is applied only for Articulo69B. For any
                            // other article the user still confirms, but
                            // nothing is sent.
                            if (CurrentArticle == ArticleType.Art69B)
                            {
                                VerificationBAL.CambiarEstatusInvestigacionGeneral(TempGridCheckMarkSelectionDOFGeneral, _EstatusInv);
                            }
                        }

                    }
                    else
                    {
                        MessageBox.Show("No se ha seleccionado RFCs", "Información", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else if (xtraTabControl.SelectedTabPage == xtraTabPageNot)
                {
                    if (TempGridCheckMarkSelectionNOTGeneral.SelectedCount > 0)
                    {
                        if (string.IsNullOrWhiteSpace(_EstatusInv))
                        {
                            _msj = "¿Desea Remover estatus a" + (TempGridCheckMarkSelectionNOTGeneral.SelectedCount == 1 ? " El " : " Los ") +
                                 (TempGridCheckMarkSelectionNOTGeneral.SelectedCount == 1 ?
                                 "RFC seleccionado? " : "[" + TempGridCheckMarkSelectionNOTGeneral.SelectedCount.ToString() + "] RFCs seleccionados?");
                        }
                        else
                        {
                            _msj = "¿Desea Cambiar al Estatus [" + _EstatusInv + "]" + (TempGridCheckMarkSelectionNOTGeneral.SelectedCount == 1 ? " El " : " Los ") +
                                   (TempGridCheckMarkSelectionNOTGeneral.SelectedCount == 1 ?
                                   "RFC seleccionado? " : "[" + TempGridCheckMarkSelectionNOTGeneral.SelectedCount.ToString() + "] RFCs seleccionados?");
                        }

                        if (MessageBox.Show(_msj,
                           "Seleccione una opción", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The notification tab follows the same rule as the DOF tab: after a
                            // Yes, the change is sent only when CurrentArticle is Art69B.
                            if (CurrentArticle == ArticleType.Art69B)
                            {
                                VerificationBAL.CambiarEstatusInvestigacionGeneral(TempGridCheckMarkSelectionNOTGeneral, _EstatusInv);
                            }
                        }

                    }
                    else
                    {
                        MessageBox.Show("No se ha seleccionado RFCs", "Información", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else if (xtraTabControl.SelectedTabPage == xtraTabPageResumen)
                {
                    if (TempGridCheckMarkSelectionGeneral.SelectedCount > 0)
                    {
                        if (string.IsNullOrWhiteSpace(_EstatusInv))
                        {
                            _msj = "¿Desea Remover estatus a" + (TempGridCheckMarkSelectionGeneral.SelectedCount == 1 ? " El " : " Los ") +
                                 (TempGridCheckMarkSelectionGeneral.SelectedCount == 1 ?
                                 "RFC seleccionado? " : "[" + TempGridCheckMarkSelectionGeneral.SelectedCount.ToString() + "] RFCs seleccionados?");
                        }
                        else
                        {
                            _msj = "¿Desea Cambiar al Estatus [" + _EstatusInv + "]" + (TempGridCheckMarkSelectionGeneral.SelectedCount == 1 ? " El " : " Los ") +
                                   (TempGridCheckMarkSelectionGeneral.SelectedCount == 1 ?
                                   "RFC seleccionado? " : "[" + TempGridCheckMarkSelectionGeneral.SelectedCount.ToString() + "] RFCs seleccionados?");
                        }

                        if (MessageBox.Show(_msj,
                           "Seleccione una opción", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The summary tab also sends the change only for Art69B; for any other
                            // article the confirmed prompt has no effect.
                            if (CurrentArticle == ArticleType.Art69B)
                            {
                                VerificationBAL.CambiarEstatusInvestigacionGeneral(TempGridCheckMarkSelectionGeneral, _EstatusInv);
                            }
                        }

                    }
                    else
                    {
                        MessageBox.Show("No se ha seleccionado RFCs", "Información", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure, including one inside CambiarEstatusInvestigacionGeneral, ends up
                // here as an information-style stop message.
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void RibbonControl_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Envio de correo electrónico
        /// </summary>
        /// <remarks>
        /// Datos requeridos:
        /// 1. Correo configurado para envío y su respectiva contraseña
        /// 2. Dirección de servidor SMTP que se esta consumiendo
        /// 3. Puerto que comsume el servidor SMTP
        /// 4. RFC de la compañía
        /// </remarks>
        public void SendMailArticle(int IdBitacora, ArticleType CurrentArticle, DataTable dt,
            string EmailTo, string EmailCC, DataTable _dtDOF = null, DataTable _dtNOT = null, DataTable _dtResumen = null)
        {
            // Any failure while building or sending the mail is shown to the user.
            try
            {
                #region Compania

                // The company RFC is used only to build the Excel file names below.
                string comp_rfc = string.Empty;
                CLS_CompaniaInfo _cia = new CLS_CompaniaBAL().GetCompaniaInfo();
                if (_cia == null)
                {
                    // With no company record, a fixed marker text takes the RFC's place, so the
                    // file names can still be built.
                    comp_rfc = "SIN_RFC_CONFIGURADO";
                }
                else
                {
                    comp_rfc = _cia.Rfc;
                }

                #endregion

                // The client configuration supplies the SMTP login that decides whether a mail is
                // sent at all, and it also supplies the administrator address list used as the
                // default recipient.
                LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_EstuderConfigurationInfo _cliEstuderInfoConfig = new LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration().GetConfig();

                // A mail is built only when an SMTP login is configured and it differs from the
                // fixed login value checked here. Otherwise the method returns without sending,
                // creating files or telling the user.
                if (_cliEstuderInfoConfig.SmtpLogin != "default.sender@example.com" && !string.IsNullOrEmpty(_cliEstuderInfoConfig.SmtpLogin))
                {
                    // A second configuration read; its SMTP server, port, login, password and SSL
                    // flag are the values passed to the send call.
                    LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_EstuderConfigurationInfo _cliEstuderInfo = new LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration().GetConfig();
                    string currentbody = string.Empty;
                    string _EmailTemplate = "";

                    // The template name follows the article: Art69 and Art69B each have their own
                    // template key.
                    if (CurrentArticle == ArticleType.Art69)
                    {
                        _EmailTemplate = CLS_Articulo69BAL.EnvioVerificacionA69;
                    }

                    if (CurrentArticle == ArticleType.Art69B)
                    {
                        _EmailTemplate = CLS_Articulo69B_BAL.EnvioVerificacionA69B;
                    }

                    LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_EmailTemplateInfo _emailInfo = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_EmailTemplate().GetEmailTemplate(_EmailTemplate);
                    CLS_HistorialVerificacionArticulo69BAL HisVerBL = new CLS_HistorialVerificacionArticulo69BAL("");
                    // The history record for IdBitacora supplies the counts for Art69. For Art69B
                    // it supplies the verification key used to fetch the related records.
                    CLS_HistorialVerificacionArticulo69Info HisVerInfo = HisVerBL.GetEntityObject(IdBitacora);

                    // If either the template or the history record is missing, currentbody stays
                    // empty, yet the code still goes on to the export and send steps.
                    if (_emailInfo != null && HisVerInfo != null)
                    {

                        if (CurrentArticle == ArticleType.Art69)
                        {
                            // For Art69, every placeholder ends in _SAT and is replaced with the
                            // matching count from the single history record, formatted through
                            // "{0}".
                            currentbody = _emailInfo.Body;

                            currentbody = currentbody.Replace("@FechaVerificacionSAT", string.Format("{0}", HisVerInfo.FechaVerificacion));

                            currentbody = currentbody.Replace("@Tot_Ver_SAT", string.Format("{0}", HisVerInfo.TotalVericacion));
                            currentbody = currentbody.Replace("@Cant_Enc_SAT", string.Format("{0}", HisVerInfo.CantidadEncontrados));
                            currentbody = currentbody.Replace("@Cant_RFC_Clie_SAT", string.Format("{0}", HisVerInfo.CantidadRFCClientes));
                            currentbody = currentbody.Replace("@Clie_Rep_SAT", string.Format("{0}", HisVerInfo.ClientesDuplicados));
                            currentbody = currentbody.Replace("@Cant_RFCProv_SAT", string.Format("{0}", HisVerInfo.CantidadRFCProveedores));
                            currentbody = currentbody.Replace("@Prov_Rep_SAT", string.Format("{0}", HisVerInfo.ProveedoresDuplicados));
                            currentbody = currentbody.Replace("@Reg_Clie_Rep_SAT", string.Format("{0}", HisVerInfo.RegClientesDuplicados));
                            currentbody = currentbody.Replace("@RegProv_Rep_SAT", string.Format("{0}", HisVerInfo.RegProveedoresDuplicados));
                            currentbody = currentbody.Replace("@Reg_Rep_SAT", string.Format("{0}", HisVerInfo.RegistrosDuplicados));
                            currentbody = currentbody.Replace("@Cant_RFC_SN_Reg_SAT", string.Format("{0}", HisVerInfo.CantidadRFC_SN_Registrar));

                            // ToUpper makes the check case-insensitive, so "ok" and "Ok" also
                            // count as success.
                            if (HisVerInfo.Message.ToUpper() == "OK")
                            {
                                // Success is wrapped in bold green (#093); any other message is
                                // wrapped in bold red (#F00).
                                currentbody = currentbody.Replace("@EstatusSAT", "<b style='color:#093'>" + HisVerInfo.Message + "</b>");
                            }
                            else
                            {
                                currentbody = currentbody.Replace("@EstatusSAT", "<b style='color:#F00'>" + HisVerInfo.Message + "</b>");
                            }
                        }
                        else if (CurrentArticle == ArticleType.Art69B)
                        {
                            // Loads every history record that shares this verification key, one
                            // per list, so a single mail can report the SAT, DOF and notification
                            // runs together.
                            List<CLS_HistorialVerificacionArticulo69Info> HisVerInfoList = HisVerBL.GetEntityObjectByClave(HisVerInfo.ClaveVerificacion);
                            if (HisVerInfoList != null)
                            {
                                if (HisVerInfoList.Count > 0)
                                {
                                    // The body is taken from the template only when at least one
                                    // record exists. An empty or null list leaves the body empty.
                                    currentbody = _emailInfo.Body;

                                    foreach (CLS_HistorialVerificacionArticulo69Info loopHisVerInfo in HisVerInfoList)
                                    {
                                        // The record's Articulo text picks the placeholder suffix:
                                        // the DOF list name gives "DOF", the notification list
                                        // name gives "NOT", and the literal "69B" gives "SAT".
                                        string ListType = string.Empty;

                                        if(loopHisVerInfo.Articulo == ArticleType.Articulo69BListaClientesDOF.ToString())
                                        {
                                            ListType = "DOF";
                                        }

                                        if (loopHisVerInfo.Articulo == ArticleType.Articulo69BNotificacionesClientesANTAISAT.ToString())
                                        {
                                            ListType = "NOT";
                                        }

                                        if (loopHisVerInfo.Articulo == "69B")
                                        {
                                            ListType = "SAT";
                                        }

                                        // If Articulo matches none of the three values, ListType
                                        // stays empty, and this record fills the bare placeholders
                                        // such as "@FechaVerificacion" and the "@Tot_Ver_" prefix
                                        // instead of a suffixed one.
                                        currentbody = currentbody.Replace("@FechaVerificacion" + ListType, string.Format("{0}", loopHisVerInfo.FechaVerificacion));
                                        currentbody = currentbody.Replace("@Tot_Ver_" + ListType, string.Format("{0}", loopHisVerInfo.TotalVericacion));
                                        currentbody = currentbody.Replace("@Cant_Enc_" + ListType, string.Format("{0}", loopHisVerInfo.CantidadEncontrados));
                                        currentbody = currentbody.Replace("@Cant_RFC_Clie_" + ListType, string.Format("{0}", loopHisVerInfo.CantidadRFCClientes));
                                        currentbody = currentbody.Replace("@Clie_Rep_" + ListType, string.Format("{0}", loopHisVerInfo.ClientesDuplicados));
                                        currentbody = currentbody.Replace("@Cant_RFCProv_" + ListType, string.Format("{0}", loopHisVerInfo.CantidadRFCProveedores));
                                        currentbody = currentbody.Replace("@Prov_Rep_" + ListType, string.Format("{0}", loopHisVerInfo.ProveedoresDuplicados));
                                        currentbody = currentbody.Replace("@Reg_Clie_Rep_" + ListType, string.Format("{0}", loopHisVerInfo.RegClientesDuplicados));
                                        currentbody = currentbody.Replace("@RegProv_Rep_" + ListType, string.Format("{0}", loopHisVerInfo.RegProveedoresDuplicados));
                                        currentbody = currentbody.Replace("@Reg_Rep_" + ListType, string.Format("{0}", loopHisVerInfo.RegistrosDuplicados));
                                        currentbody = currentbody.Replace("@Cant_RFC_SN_Reg_" + ListType, string.Format("{0}", loopHisVerInfo.CantidadRFC_SN_Registrar));

                                        // The status text and colour come from the current loop
                                        // row, so each list shows its own status.
                                        if (loopHisVerInfo.Message.ToUpper() == "OK")
                                        {
                                            currentbody = currentbody.Replace("@Estatus" + ListType, "<b style='color:#093'>" + loopHisVerInfo.Message + "</b>");
                                        }
                                        else
                                        {
                                            currentbody = currentbody.Replace("@Estatus" + ListType, "<b style='color:#F00'>" + loopHisVerInfo.Message + "</b>");
                                        }
                                    }
                                }
                            }
                        }
                    }

                    #region Excel

                    // Paths left empty here stay empty for the tables that are not exported.
                    string excelpath_SAT = string.Empty;
                    string excelpath_DOF = string.Empty;
                    string excelpath_NOT = string.Empty;
                    string excelpath_Resumen = string.Empty;

                    // Ensures the Temp folder exists; CreateDirectory does nothing when the folder
                    // is already there.
                    System.IO.Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + "\\Temp");
                    // The timestamp joins unpadded numbers, so month 1 day 12 and month 11 day 2
                    // both produce "112". Each path reads DateTime.Now again, so names built a
                    // second apart can carry different stamps.
                    excelpath_Resumen = System.Windows.Forms.Application.StartupPath + "\\Temp\\" + "RESUMEN" + "_" + comp_rfc + "_" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + ".xlsx";

                    // Master-detail and print options are set on the summary view right before the
                    // export, so the WYSIWYG export below uses them.
                    gridViewResumen.OptionsDetail.EnableMasterViewMode = true;
                    gridViewResumen.OptionsDetail.DetailMode = DetailMode.Default;
                    gridViewResumen.OptionsDetail.AllowZoomDetail = true;
                    gridViewResumen.OptionsDetail.AutoZoomDetail = true;
                    gridViewResumen.OptionsPrint.ExpandAllDetails = true;
                    gridViewResumen.OptionsPrint.ExpandAllGroups = true;
                    gridViewResumen.OptionsPrint.PrintDetails = true;

                    // WYSIWYG export writes the grid as it is laid out on screen rather than as
                    // raw data.
                    XlsxExportOptionsEx expoptEx = new XlsxExportOptionsEx
                    {
                        ExportType = ExportType.WYSIWYG
                    };

                    // The summary file is written straight from the grid control and is attached
                    // without compression.
                    gridControlResumen.ExportToXlsx(excelpath_Resumen,expoptEx);

                    // The SAT path is always built, because the SAT table dt is always exported.
                    excelpath_SAT = System.Windows.Forms.Application.StartupPath + "\\Temp\\" + "SAT" + "_" + comp_rfc +
                             "_" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + ".xlsx";
                    // The DOF and notification paths are built only when the verification itself
                    // started this run; otherwise they stay empty.
                    if (OriginVer == OriginVerification.Verificacion)
                    {

                        excelpath_DOF = System.Windows.Forms.Application.StartupPath + "\\Temp\\" + "DOF" + "_" + comp_rfc +
                                 "_" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + ".xlsx";

                        excelpath_NOT = System.Windows.Forms.Application.StartupPath + "\\Temp\\" + "NOTIFICACIONES" + "_" + comp_rfc +
                                 "_" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + ".xlsx";

                    }

                    Funciones _funcion = new Funciones();
                    // The SAT table is exported whatever OriginVer is.
                    _funcion.ExportExcelXLSX(dt, excelpath_SAT);
                    // The path returned by the compression step replaces the SAT path. From here
                    // on, the returned path is the file that is attached and later deleted.
                    excelpath_SAT = _funcion.ComprimirXLSXFile(excelpath_SAT);

                    if (OriginVer == OriginVerification.Verificacion)
                    {
                        // A null DOF or notification table is skipped in the export and, below, in
                        // the attachment list.
                        if (_dtDOF != null)
                        {
                            //Export Excel
                            _funcion.ExportExcelXLSX(_dtDOF, excelpath_DOF);
                            excelpath_DOF = _funcion.ComprimirXLSXFile(excelpath_DOF);
                        }

                        if (_dtNOT != null)
                        {
                            //Export Excel
                            _funcion.ExportExcelXLSX(_dtNOT, excelpath_NOT);
                            excelpath_NOT = _funcion.ComprimirXLSXFile(excelpath_NOT);
                        }
                    }

                    // Attachments go in a fixed order: SAT, summary, then DOF and notifications
                    // when they were produced.
                    List <string > excelpath = new List<string>();
                    excelpath.Add(excelpath_SAT);
                    excelpath.Add(excelpath_Resumen);

                    if (OriginVer == OriginVerification.Verificacion)
                    {
                        if (_dtDOF != null)
                        {
                            excelpath.Add(excelpath_DOF);
                        }

                        if (_dtNOT != null)
                        {
                            excelpath.Add(excelpath_NOT);
                        }
                    }


                    #endregion

                    #region Destinatarios

                    // To and CC are built from semicolon-separated strings.
                    List<string> To = new List<string>();
                    List<string> CC = new List<string>();

                    // With no explicit recipient, the administrator list from the configuration is
                    // used, or the SMTP login itself when that list is empty.
                    if (string.IsNullOrEmpty(EmailTo))
                    {
                        if (!string.IsNullOrEmpty(_cliEstuderInfoConfig.AdministratorEmail.ToString()))
                        {
                            // Entries from the administrator list are added without filtering, so
                            // a trailing ';' adds an empty recipient.
                            foreach (string _To in _cliEstuderInfoConfig.AdministratorEmail.ToString().Split(';'))
                            {
                                To.Add(_To);
                            }
                        }
                        else
                        {
                            To.Add(_cliEstuderInfoConfig.SmtpLogin);
                        }
                    }
                    else
                    {
                        // Empty pieces are dropped here. For example, "a;b;" gives two recipients,
                        // "a" and "b".
                        foreach (string _To in EmailTo.Split(';'))
                        {
                            if(!string.IsNullOrEmpty(_To))
                            {
                                To.Add(_To);
                            }
                        }

                        // CC is read only when EmailTo is given; with the fallback recipients,
                        // EmailCC is ignored.
                        if (!string.IsNullOrEmpty(EmailCC))
                        {
                            foreach (string _CC in EmailCC.Split(';'))
                            {
                                if (!string.IsNullOrEmpty(_CC))
                                {
                                    CC.Add(_CC);
                                }
                            }
                        }
                    }

                    // The call without a CC list is used when no CC entry was collected; otherwise
                    // the same call also receives CC.
                    if (CC.Count == 0)
                    {
                        LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.SendEmailMessage(_cliEstuderInfo.SmtpServer,
                         _cliEstuderInfo.SmtpPort,
                         _cliEstuderInfo.SmtpLogin,
                         _cliEstuderInfo.SmtpPass,
                         _cliEstuderInfo.SmtpLogin,
                         _emailInfo.Subject,
                         To,
                         _emailInfo.Subject,
                         currentbody,
                         false, true, excelpath, _cliEstuderInfo.SmtpSSL);
                    }
                    else
                    {
                        LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.SendEmailMessage(_cliEstuderInfo.SmtpServer,
                         _cliEstuderInfo.SmtpPort,
                         _cliEstuderInfo.SmtpLogin,
                         _cliEstuderInfo.SmtpPass,
                         _cliEstuderInfo.SmtpLogin,
                         _emailInfo.Subject,
                         To,
                         _emailInfo.Subject,
                         currentbody,
                         false, true, excelpath, _cliEstuderInfo.SmtpSSL, CC);
                    }



                    // File cleanup is best-effort. A failed delete is swallowed so that it cannot
                    // turn a successful send into an error message.
                    try
                    {
                        // Besides the returned path, the same name with ".zip" replaced by ".xlsx"
                        // is deleted too.
                        if (System.IO.File.Exists(excelpath_SAT))
                        {
                            System.IO.File.Delete(excelpath_SAT);
                            System.IO.File.Delete((excelpath_SAT.Replace(".zip", ".xlsx")));
                        }
                        // The DOF, notification and summary deletions run only when OriginVer is
                        // Verificacion. Each one is guarded by File.Exists, which is false for the
                        // empty paths.
                        if (OriginVer == OriginVerification.Verificacion)
                        {

                            if (System.IO.File.Exists(excelpath_DOF))
                            {
                                System.IO.File.Delete(excelpath_DOF);
                                System.IO.File.Delete((excelpath_DOF.Replace(".zip", ".xlsx")));

                            }
                            if (System.IO.File.Exists(excelpath_NOT))
                            {
                                System.IO.File.Delete(excelpath_NOT);
                                System.IO.File.Delete((excelpath_NOT.Replace(".zip", ".xlsx")));

                            }

                            if (System.IO.File.Exists(excelpath_Resumen))
                            {
                                System.IO.File.Delete(excelpath_Resumen);
                                System.IO.File.Delete((excelpath_Resumen.Replace(".zip", ".xlsx")));

                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        //No se pudo borrar los archivos
                    }

                    #endregion
                }

            }
            catch (Exception ex)
            {
                // Errors from configuration, template, export or sending all end here, and none of
                // them are rethrown.
                MessageBox.Show("No se pudo mandar el correo: " + ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        protected override void Dispose(bool disposing)
        {
            // components is the designer's container and is null when the form holds no designer
            // components. It is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
