/*
 * Wraps one data-access object for the Article 69BBis blacklist book and adds the logic kept
 * outside it. Most public methods pass their arguments straight through, and some rethrow failures
 * with a method label in front of the message. The template methods build HTML bodies with @
 * placeholders and save them to the shared e-mail template store under fixed names.
 * CreateStoredProcedureTableTMP must run before ExecuteProcedureTMP, because the second loads and
 * runs the script the first saved by name. GetBookStructure uses CHK to choose a hard-coded field
 * list or one read from an XML file, and both feed the same placement loop.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Funciones;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
    using static LORVAVEX.PROCNASA.GLOBAL;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Business layer for the RFCArticulo69BBis book. It seeds e-mail templates, stores and runs
    /// the temporary-table procedure, and builds the field layout and book structure. Everything
    /// else goes to CLS_Articulo69BBisDAL through _Articulo69BBisDAO.
    /// </summary>
    public class CLS_Articulo69BBis_BAL
    {
        #region Literales

        //Variables
        private CLS_Articulo69BBisDAL _Articulo69BBisDAO = new CLS_Articulo69BBisDAL();
        DataTable dtSucursales = new DataTable();
        DataTable dtConcentrado = new DataTable();
        DataSet DsConcentrado = new DataSet();
        DataSet DsFacturas = new DataSet();
        DataTable dtFACTURAS = new DataTable();

        //Constantes
        public const string BookName = "RFCArticulo69BBis";
        public const string TemplateVersion = "4.2.3.4";
        /// <summary>
        /// Template name that MailTemplateArt69BBis both looks up and saves under. The nested
        /// EmailTemplateNames struct repeats this text as its own constant.
        /// </summary>
        public const string EnvioCorreoListaNegra = "EnvioCorreoArt69BBis";
        /// <summary>
        /// Name under which MailTemplateVerificationArticle69BBis stores the body produced by
        /// GetPlantillaArticulo69BBis.
        /// </summary>
        public const string EnvioVerificacionA69BBis = "VerificacionArticulo69BBis";
        /// <summary>
        /// Name under which MailTemplateDownloadSAT stores the body produced by
        /// GetPlantillaDownloadSAT.
        /// </summary>
        public const string DescargaSAT = "DescargaLocalSAT";
        public const string DescargaLocalNOT = "DescargaLocalNOT";
        /// <summary>
        /// Lookup key for the stored procedure record in both CreateStoredProcedureTableTMP and
        /// ExecuteProcedureTMP.
        /// </summary>
        public const string NameProcedureArt69BBis = "CREATE_RESULT_I_SAT69BBis";
        /// <summary>
        /// Written as the Code of the procedure record saved by CreateStoredProcedureTableTMP. Both
        /// the save path and ExecuteProcedureTMP look the record up by NameProcedureArt69BBis, not
        /// by this code.
        /// </summary>
        public const string CodeProcedureArt69BBis = "PROCEDURE_ART69BBis";
        /// <summary>
        /// Template name for the new-RFCs notice, seeded by
        /// MailTemplateVerificationArticle69BBisNew with the body from
        /// GetPlantillaArticulo69BBisNew.
        /// </summary>
        public const string EnvioNuevosRFCS = "EnviosNuevosRFCS_A69BBis";
        /// <summary>
        /// Only _Articulo69BBisDAO receives this value. DAL objects created inside methods, such as
        /// the one in CreateStoredProcedureTableTMP, are separate instances.
        /// </summary>
        public string ConnectionString { get { return _Articulo69BBisDAO.ConnectionString; } set { _Articulo69BBisDAO.ConnectionString = value; } }
        /// <summary>
        /// Default version for the dynamic layout. GetFieldCollectionStructureDinamic overwrites it
        /// from the file, and the new value stays on this instance for later calls.
        /// </summary>
        public string TemplateVersionDinamic = "4.2.3.1";

        /// <summary>
        /// True selects the fixed field list and TemplateVersion in GetBookStructure; false reads
        /// the layout file.
        /// </summary>
        public bool CHK { get; set; }

        /// <summary>
        /// A struct with no instance fields, so only its constant is reachable, as
        /// EmailTemplateNames.EnvioCorreoListaNegra.
        /// </summary>
        public struct EmailTemplateNames
        {
            /// <summary>
            /// Same value as the outer EnvioCorreoListaNegra. The two are separate constants, so a
            /// change to one does not carry over to the other.
            /// </summary>
            public const string EnvioCorreoListaNegra = "EnvioCorreoArt69BBis";
        }

        #endregion Literales
        #region Metodos públicos

        /// <summary>
        /// Each one-line member from here to LoadConcentradoXDivisionA69BBis hands its arguments
        /// unchanged to _Articulo69BBisDAO and returns that result. None of them catch anything, so
        /// data-layer exceptions reach the caller exactly as thrown.
        /// </summary>
        public int AlterBook69BBis() { return _Articulo69BBisDAO.AlterBook69BBis(); }
        public void VerifyDefaultProceduresA69BBis(bool FromCHK) { _Articulo69BBisDAO.VerifyDefaultProceduresA69BBis(FromCHK); }
        /// <summary>
        /// The connection is passed straight through; this class neither opens nor disposes it.
        /// </summary>
        public DataTable LoadGridIndividualA69BBis(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion, CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, SqlConnection Connection) { return _Articulo69BBisDAO.LoadGridIndividualA69BBis(Origen, Verificacion, TipoVerificacion, RFCs, Connection); }
        /// <summary>
        /// The argument order follows the data layer and differs from LoadGridIndividualA69BBis:
        /// the load type comes first and the origin last, so positional callers must not copy one
        /// call into the other.
        /// </summary>
        public DataTable LoadGridGeneralA69BBis(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection) { return _Articulo69BBisDAO.LoadGridGeneralA69BBis(Verificar, TipoVerificacion, Origen, Connection); }
        public DataTable InsertBookA69BBis(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection) { return _Articulo69BBisDAO.InsertBookA69BBis(Origen, Usuario, Connection); }
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus) { return _Articulo69BBisDAO.CambiarEstatusInvestigacion(ListaID, Estatus); }
        /// <summary>
        /// The public name differs from the data-layer method it calls, GetRFCSListaNegra. The five
        /// arguments go across in the same order.
        /// </summary>
        public DataTable GetListaRFCSucursales(string ConexionSucursales, string Empresa, string Division, CLS_Enums_Info.OriginType OriginType, string DivisionOrigen) { return _Articulo69BBisDAO.GetRFCSListaNegra(ConexionSucursales, Empresa, Division, OriginType, DivisionOrigen); }
        /// <summary>
        /// Takes the connection as a string rather than an open SqlConnection, unlike the grid and
        /// insert forwarders above. The data layer receives the string unchanged.
        /// </summary>
        public DataTable LoadConcentradoXDivisionA69BBis(CLS_Enums_Info.TotalInvoices TotalFacturas, CLS_Enums_Info.InvoicesModule Modulo, CLS_Enums_Info.OriginType OriginType,
                                                         string Division, string DivisionOrigen, string Empresa, CLS_Enums_Info.ConcentratedReport Detalles, string Connection) { return _Articulo69BBisDAO.LoadConcentradoXDivisionA69BBis(TotalFacturas, Modulo, OriginType, Division, DivisionOrigen, Empresa, Detalles, Connection); }
        public string GetPlantillaArticulo69BBis()
        {
            try
            {
                StringBuilder plantilla = new StringBuilder();
                plantilla.AppendLine("<p> <b><center>");
                plantilla.AppendLine("<p>Listado de RFC bajo el Articulo 69BBis SAT </p>");
                plantilla.AppendLine("</center></b>");
                // @FechaVerificacionSAT also appears in GetPlantillaArticulo69BBisNew, so the same
                // token name is used across both bodies.
                plantilla.AppendLine("<p><center>El proceso inicio: @FechaVerificacionSAT </center></p>");
                plantilla.AppendLine("<hr />");
                plantilla.AppendLine("<center> <table width='1496' border='1'>");
                plantilla.AppendLine("  <tr>");
                plantilla.AppendLine("    <td width='112'><b>Total RFC Verificados</b></td>");
                plantilla.AppendLine("    <td width='120'><b>Total RFCs encontrados</b></td>");
                plantilla.AppendLine("    <td width='151'><b>Total RFCs Clientes</b></td>");
                plantilla.AppendLine("    <td width='129'><b>Clientes con cambio de estatus</b></td>");
                plantilla.AppendLine("    <td width='148'><b>Total RFCs Proveedores</b></td>");
                plantilla.AppendLine("    <td width='157'><b>Proveedores con cambio de estatus</b></td>");
                plantilla.AppendLine("    <td width='141'><b>Reg. Clientes con cambio de estatus</b></td>");
                plantilla.AppendLine("    <td width='172'><b>Reg. Proveedores con cambio de estatus</b></td>");
                plantilla.AppendLine("    <td width='122'><b>Total RFCs con cambio de estatus</b></td>");
                plantilla.AppendLine("    <td width='180'><b>Total RFCs no Registrados</b></td>");
                plantilla.AppendLine("  </tr>");
                plantilla.AppendLine("  <tr>");
                plantilla.AppendLine("    <td>@Tot_Ver_SAT</td>");
                plantilla.AppendLine("    <td>@Cant_Enc_SAT</td>");
                plantilla.AppendLine("    <td>@Cant_RFC_Clie_SAT</td>");
                plantilla.AppendLine("    <td>@Clie_Rep_SAT</td>");
                plantilla.AppendLine("    <td>@Cant_RFCProv_SAT</td>");
                plantilla.AppendLine("    <td>@Prov_Rep_SAT</td>");
                plantilla.AppendLine("    <td>@Reg_Clie_Rep_SAT</td>");
                plantilla.AppendLine("    <td>@RegProv_Rep_SAT</td>");
                plantilla.AppendLine("    <td>@Reg_Rep_SAT</td>");
                plantilla.AppendLine("    <td>@Cant_RFC_SN_Reg_SAT</td>");
                plantilla.AppendLine("  </tr>");
                plantilla.AppendLine("</table></center>");
                plantilla.AppendLine("<hr />");
                plantilla.AppendLine("<b>Estatus Verificacion SAT: </b> @EstatusSAT");
                plantilla.AppendLine("<hr />");
                return plantilla.ToString();
            }
            catch (Exception e) { throw new Exception("GetPlantillaArticulo69BBis: " + e.Message); }
        }
        /// <summary>
        /// The header and the details take different filters. The header narrows by division,
        /// origin division and company and receives a connection string. The details take the
        /// invoice module instead and receive nothing about division.
        /// </summary>
        public DataTable GetReportConcentratedHeader69BBis(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origin, string Division, string DivisionOrigen, string Empresa, string Connection) { return _Articulo69BBisDAO.GetReportConcentratedHeader69BBis(RFC, CurrentArticle, Origin, Division, DivisionOrigen, Empresa, Connection); }
        public DataTable GetReportConcentratedDetails69BBis(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origin, CLS_Enums_Info.InvoicesModule Module, string Connection) { return _Articulo69BBisDAO.GetReportConcentratedDetails69BBis(RFC, CurrentArticle, Origin, Module, Connection); }
        #endregion Metodos públicos
        #region Nuevos homologados del GAL

        /// <summary>
        /// Seeds the summary template. Its body is fixed text that points to an attachment and
        /// holds no @ tokens, so nothing is substituted into it.
        /// </summary>
        public void MailTemplateArt69BBis()
        {
            try
            {
                // A new CLS_EmailTemplate is created for each call, and the lookup and the save
                // both go through that one object.
                CLS_EmailTemplate MailTemplate = new CLS_EmailTemplate();
                // Only a null result counts as missing; any returned object, whatever its fields
                // hold, stops the seeding.
                CLS_EmailTemplateInfo MailTemplateInfo = MailTemplate.GetEmailTemplate(EnvioCorreoListaNegra);
                // Seeds the template only when none exists under this name. An existing one, even
                // if edited, is left as is, so changing the texts here does not reach databases
                // that already hold it. The other template methods follow the same rule.
                if (MailTemplateInfo == null)
                {
                    MailTemplateInfo = new CLS_EmailTemplateInfo();
                    // The Name must equal the lookup key used above. If the two differed, every
                    // later call would miss the saved template and save another copy.
                    MailTemplateInfo.Name = EnvioCorreoListaNegra;
                    MailTemplateInfo.EmailSender = "BlackListsNET@remitente.example";
                    MailTemplateInfo.DisplayName = "BlackListsNET";
                    MailTemplateInfo.Subject = "Resumen Consolidado Lista Negra";
                    MailTemplateInfo.Body = "<P><FONT face=Arial>El proceso autómatico para la verificación del Art. 69BBis se ha ejecutado. El resultado lo puede ver en el archivo adjunto.</FONT></P>";
                    MailTemplate.Save(MailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                // The rethrown Exception carries the original message behind a method label. The
                // original exception is not attached as InnerException.
                throw new Exception(string.Format("CLS_Articulo69BBis_BAL.MailTemplateArt69B: {0}", ex.Message));
            }
        }
        /// <summary>
        /// Seeds the verification report template with the ten-column table from
        /// GetPlantillaArticulo69BBis as its body. The Subject is fixed text without tokens.
        /// </summary>
        public void MailTemplateVerificationArticle69BBis()
        {
            try
            {
                CLS_EmailTemplate MailTemplate = new CLS_EmailTemplate();
                CLS_EmailTemplateInfo MailTemplateInfo = MailTemplate.GetEmailTemplate(EnvioVerificacionA69BBis);
                if (MailTemplateInfo == null)
                {
                    MailTemplateInfo = new CLS_EmailTemplateInfo();
                    MailTemplateInfo.Name = EnvioVerificacionA69BBis;
                    MailTemplateInfo.EmailSender = "BlackListsNET@remitente.example";
                    MailTemplateInfo.DisplayName = "BlackListsNET";
                    MailTemplateInfo.Subject = "Reporte de Estados de RFCs bajo el Articulo 69BBis SAT.";
                    // The body stores the @ tokens from GetPlantillaArticulo69BBis as literal
                    // text.
                    MailTemplateInfo.Body = GetPlantillaArticulo69BBis();
                    MailTemplate.Save(MailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CLS_Articulo69BBis_BAL.MailTemplateVerificationArticle69BBis: {0}", ex.Message));
            }
        }
        public void MailTemplateDownloadSAT()
        {
            try
            {
                CLS_EmailTemplate MailTemplate = new CLS_EmailTemplate();
                CLS_EmailTemplateInfo MailTemplateInfo = MailTemplate.GetEmailTemplate(DescargaSAT);
                if (MailTemplateInfo == null)
                {
                    MailTemplateInfo = new CLS_EmailTemplateInfo();
                    MailTemplateInfo.Name = DescargaSAT;
                    MailTemplateInfo.EmailSender = "BlackListsNET@remitente.example";
                    MailTemplateInfo.DisplayName = "BlackListsNET";
                    MailTemplateInfo.Subject = "Resultados de descarga de listas negras SAT";
                    MailTemplateInfo.Body = GetPlantillaDownloadSAT();
                    MailTemplate.Save(MailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CLS_Articulo69BBis_BAL.MailTemplateDownloadSAT: {0}", ex.Message));
            }
        }
        /// <summary>
        /// Builds the download-result body as a two-column table with a label on the left and an @
        /// token on the right. There is one row each for company, project, download folio, user,
        /// start date and the two publication dates, plus the result. Adding a value means adding a
        /// row with a new token.
        /// </summary>
        public string GetPlantillaDownloadSAT()
        {
            try
            {

                StringBuilder plantilla = new StringBuilder();
                plantilla.AppendLine("<h3 style='color: #5e9ca0; text-align: center;'><span style='color: #000000;'>Resultado de descarga de listas negras.</span></h3>");
                plantilla.AppendLine("<table style='margin - left: auto; margin - right: auto; '>");
                plantilla.AppendLine("<tr>");
                plantilla.AppendLine("<td style='text - align: right; width: 156px; '>Empresa:</td>");
                plantilla.AppendLine("<td style='text - align: left; width: 348.5px; '><strong>@EMPRESA</strong></td>");
                plantilla.AppendLine("</tr>");
                plantilla.AppendLine("<tr>");
                plantilla.AppendLine("<td style='text - align: right; width: 156px; '>Proyecto:</td>");
                plantilla.AppendLine("<td style='text - align: left; width: 348.5px; '><strong>@PROYECTO</strong></td>");
                plantilla.AppendLine("</tr>");
                plantilla.AppendLine("<tr>");
                plantilla.AppendLine("<td style='text - align: right; width: 156px; '>Folio Descarga:</td>");
                plantilla.AppendLine("<td style='text - align: left; width: 348.5px; '><strong>@FOLIODESCARGA</strong></td>");
                plantilla.AppendLine("</tr>");
                plantilla.AppendLine("<tr style='text - align: left; '>");
                plantilla.AppendLine("<td style='text - align: right; width: 156px; '>Usuario:</td>");
                plantilla.AppendLine("<td style='width: 348.5px; '><strong>@USUARIO</strong></td>");
                plantilla.AppendLine("</tr>");
                plantilla.AppendLine("<tr style='text - align: left; '>");
                plantilla.AppendLine("<td style='text - align: right; width: 156px; '>Feha de descarga:</td>");
                plantilla.AppendLine("<td style='width: 348.5px; '><strong>@FECHAINICIO</strong></td>");
                plantilla.AppendLine("</tr>");
                plantilla.AppendLine("<tr style='text - align: left; '>");
                // The accented letter is written as the HTML entity &oacute;, which keeps this
                // line within plain ASCII.
                plantilla.AppendLine("<td style='text - align: right; width: 156px; '>Fecha de Publicaci&oacute;n Art 69:</td>");
                plantilla.AppendLine("<td style='width: 348.5px; '><strong>@FECHAPUBLICACION69</strong></td>");
                plantilla.AppendLine("</tr>");
                plantilla.AppendLine("<tr style='text - align: left; '>");
                plantilla.AppendLine("<td style='text - align: right; width: 156px; '>Fecha de Publicaci&oacute;n Art 69-B:</td>");
                plantilla.AppendLine("<td style='width: 348.5px; '><strong>@FECHAPUBLICACION69B</strong></td>");
                plantilla.AppendLine("</tr>");
                plantilla.AppendLine("<tr style='text - align: left; '>");
                plantilla.AppendLine("<td style='text - align: right; width: 156px; '>Resultado:</td>");
                plantilla.AppendLine("<td style='width: 348.5px; '><strong>@RESULTADO</strong></td>");
                plantilla.AppendLine("</tr>");
                plantilla.AppendLine("</table>");
                // The &nbsp; gives the paragraph content, so it keeps its height and acts as a
                // spacer between the table and the results slot.
                plantilla.AppendLine("<p style='text - align: center; '>&nbsp;</p>");

                // This token comes after the summary table, so whatever replaces it appears below
                // the header rows.
                plantilla.AppendLine("@TABLARESULTADOS");
                return plantilla.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_Articulo69BBis_BAL.GetPlantillaDownloadSAT: " + ex.Message);
            }
        }

        //Nuevos
        public int CambiarEstatusInvestigacionSATGeneral(string ListaRfcs, string Estatus)
        {
            // A failure is rethrown with only the method label. Unlike the other wrappers, the
            // data layer's message is not appended.
            try { return _Articulo69BBisDAO.CambiarEstatusInvestigacionSATGeneral(ListaRfcs, Estatus); }
            catch (Exception) { throw new Exception("CLS_Articulo69BBis_BAL.CambiarEstatusInvestigacionSATGeneral"); }
        }
        public string CreateTableTMPArt69BBis()
        {
            try
            {
                // Returns the script text produced by the data layer.
                // CreateStoredProcedureTableTMP calls this same DAL method on a separate instance
                // to fill the stored procedure record.
                return _Articulo69BBisDAO.CreateTableTMPArt69BBis();
            }
            catch (Exception e)
            {
                throw new Exception("CLS_Articulo69BBis_BAL.CreateTableTMPArt69BBis: " + e.Message);
            }
        }
        /// <summary>
        /// From here to UpdateInfoSATDates the calls are forwarded with no catch. The methods that
        /// take a SqlConnection use the caller's connection and leave opening and closing it to the
        /// caller.
        /// </summary>
        public DataSet CreateInfoSATFieldsDS()
        {
            return _Articulo69BBisDAO.CreateInfoSATFieldsDS();
        }
        public DataTable GetDatesSAT(SqlConnection Connection)
        {
            return _Articulo69BBisDAO.GetDatesSAT(Connection);
        }
        public void CreateTableTempRFCArticulo69BBisInfoSAT(SqlConnection Connection)
        {
            _Articulo69BBisDAO.CreateTableTempRFCArticulo69BBisInfoSAT(Connection);
        }
        public void UpdateInfoSATDates(SqlConnection Connection)
        {
            _Articulo69BBisDAO.UpdateInfoSATDates(Connection);
        }
        /// <summary>
        /// Saves the temporary-table script as a named procedure record, creating it or updating
        /// it, and then refreshes the database object from the stored record. It returns Save's
        /// value, so zero or less tells the caller that the reload and UpdateBaseStoredProcedure
        /// were skipped.
        /// </summary>
        public int CreateStoredProcedureTableTMP()
        {
            try
            {
                CLS_Articulo69BBisDAL _Articulo69BBisDalNoCon = new CLS_Articulo69BBisDAL();
                CLS_FuncionesDAL FuncionesDAL = new CLS_FuncionesDAL();
                CLS_ProceduresDbBAL _ProceduresDbBAL = new CLS_ProceduresDbBAL();
                CLS_ProgramParametersBAL _ProgramParametersBAL = new CLS_ProgramParametersBAL();
                CLS_ProceduresDbInfo _ProceduresDbInfo = new CLS_ProceduresDbInfo();
                List<CLS_ProgramParametersInfo> Parametros = new List<CLS_ProgramParametersInfo>();
                int result = 0;

                // A record with a positive Id is kept, so Save receives that Id along with the
                // refreshed name, code and script. A null record, or one with an Id of zero or
                // less, is replaced by a new one.
                _ProceduresDbInfo = FuncionesDAL.GetProcedurebyName(NameProcedureArt69BBis);

                if (_ProceduresDbInfo == null || _ProceduresDbInfo.Id <= 0)
                    _ProceduresDbInfo = new CLS_ProceduresDbInfo();

                // Name, description and code are rewritten even on an existing record, so the
                // saved record always carries the current constants and freshly generated script.
                _ProceduresDbInfo.Name = NameProcedureArt69BBis;
                _ProceduresDbInfo.Description = "Procedimeinto para crear tabla #RESULT_I_SAT69BBis";
                _ProceduresDbInfo.Code = CodeProcedureArt69BBis;
                // The script comes from a new DAL instance, not from _Articulo69BBisDAO. The
                // ConnectionString set on this object is therefore not assigned to it.
                _ProceduresDbInfo.StoredProcedure = _Articulo69BBisDalNoCon.CreateTableTMPArt69BBis();

                result = _ProceduresDbBAL.Save(_ProceduresDbInfo);

                // Save's result is used as the record Id. A positive value reloads the stored
                // record before UpdateBaseStoredProcedure; zero or less skips that step and is
                // returned as is.
                if (result > 0)
                {
                    foreach (CLS_ProgramParametersInfo Parametro in Parametros) { _ProgramParametersBAL.Save(Parametro); }
                    // Reloading by the returned id makes UpdateBaseStoredProcedure receive the
                    // record as Save stored it, not the in-memory object built above.
                    _ProceduresDbInfo = _ProceduresDbBAL.GetEntityObjects(result);
                    _ProceduresDbBAL.UpdateBaseStoredProcedure(_ProceduresDbInfo);
                }
                return result;
            }
            catch (Exception e)
            {
                throw new Exception("CLS_Articulo69BBis_BAL.CreateStoredProcedureTableTMP: " + e.Message);
            }
        }
        /// <summary>
        /// Runs the saved temporary-table script on the caller's connection. Any failure, including
        /// the missing-record case below, reaches the caller with this method's label in front of
        /// the message.
        /// </summary>
        public void ExecuteProcedureTMP(SqlConnection Connection)
        {
            try
            {
                CLS_FuncionesDAL FuncionesDAL = new CLS_FuncionesDAL();
                // The record is looked up by name on every call; nothing is cached on this object
                // between calls.
                CLS_ProceduresDbInfo _ProceduresDbInfo = FuncionesDAL.GetProcedurebyName(NameProcedureArt69BBis);

                // Relies on CreateStoredProcedureTableTMP having stored a record under
                // NameProcedureArt69BBis. The message repeats that name literally, so renaming the
                // constant means changing this text too.
                if (_ProceduresDbInfo == null)
                {
                    throw new Exception("No se encontro el procedimiento CREATE_RESULT_I_SAT69BBis, favor de ejecutar el CHK");
                }

                // The stored script text, not the procedure name, goes to the data layer together
                // with the caller's connection.
                _Articulo69BBisDAO.ExecuteProcedureTMP(_ProceduresDbInfo.StoredProcedure, Connection);
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_Articulo69BBis_BAL.ExecuteProcedureTMP: " + ex.Message);
            }
        }
        public string ScriptsNewRFCsA69BBis()
        {
            // The script text comes from the data layer unchanged; only a failure is altered, by
            // prefixing the method label.
            try { return _Articulo69BBisDAO.ScriptsNewRFCsA69BBis(); }
            catch (Exception ex) { throw new Exception("CLS_Articulo69BBis_BAL.ScriptsNewRFCsA69BBis: " + ex.Message); }
        }
        public DataTable ExecReportNewRFCs(int Rango)
        {
            // The data-layer call always uses the report name "GetNuevosRFCA69BBis"; Rango is
            // passed through unchanged.
            try { return _Articulo69BBisDAO.ExecReportNewRFCs(CLS_ReportsBAL.ReportNewRFCA69BBis, Rango); }
            catch (Exception ex) { throw new Exception("CLS_Articulo69BBis_BAL.ExecReportNewRFCs: " + ex.Message); }
        }
        /// <summary>
        /// Seeds the new-RFCs notice template from GetPlantillaArticulo69BBisNew, saving it only
        /// when the lookup by EnvioNuevosRFCS returns null.
        /// </summary>
        public void MailTemplateVerificationArticle69BBisNew()
        {
            try
            {
                CLS_EmailTemplate MailTemplate = new CLS_EmailTemplate();
                CLS_EmailTemplateInfo MailTemplateInfo = MailTemplate.GetEmailTemplate(EnvioNuevosRFCS);
                if (MailTemplateInfo == null)
                {
                    MailTemplateInfo = new CLS_EmailTemplateInfo();
                    MailTemplateInfo.Name = EnvioNuevosRFCS;
                    MailTemplateInfo.EmailSender = "BlackListsNET@remitente.example";
                    MailTemplateInfo.DisplayName = "BlackListsNET";
                    MailTemplateInfo.Subject = "Nuevos RFCs en listas negras.";
                    MailTemplateInfo.Body = GetPlantillaArticulo69BBisNew();
                    MailTemplate.Save(MailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CLS_Articulo69BBis_BAL.MailTemplateVerificationArticle69BBisNew: {0}", ex.Message));
            }
        }
        public string GetPlantillaArticulo69BBisNew()
        {
            try
            {
                StringBuilder plantilla = new StringBuilder();
                plantilla.AppendLine("<strong>");
                plantilla.AppendLine("<center>");
                plantilla.AppendLine("  <p style='color:#2f5597'><strong>EMPRESA: @RFCEMPRESA - @NOMBRE - @PROYECTO</strong></p>");
                plantilla.AppendLine("  <p>RFCs Encontrados en Art. 69BBis.</p>");
                plantilla.AppendLine("</center>");
                plantilla.AppendLine("</strong>");
                plantilla.AppendLine("<center>");
                // The range runs from @FechaInicial to @FechaVerificacionSAT. The second token is
                // shared with the verification summary body.
                plantilla.AppendLine("  <p>Del <b>@FechaInicial</b> al <b>@FechaVerificacionSAT</b></p>");
                plantilla.AppendLine("  <p>&nbsp;</p>");
                plantilla.AppendLine("  <table width='541' height='27' border='0'>");
                plantilla.AppendLine("    <tr>");
                plantilla.AppendLine("      <td width='241'><strong>Verificacion SAT</strong></td>");
                plantilla.AppendLine("      <td width='104'>@EstatusSAT</td>");
                plantilla.AppendLine("      <td width='182'>@CANT_SAT Encontrados</td>");
                plantilla.AppendLine("    </tr>");
                plantilla.AppendLine("  </table>");
                plantilla.AppendLine("  <p>&nbsp;</p>");
                plantilla.AppendLine("  <p style='font - style:italic'>La información de los RFCs se encuentran en los archivos adjuntos a este correo.</p>");
                plantilla.AppendLine("  <p>&nbsp;</p>");
                plantilla.AppendLine("</center>");
                return plantilla.ToString();
            }
            catch (Exception ex) { throw new Exception("CLS_Articulo69BBis_BAL.GetPlantillaArticulo69BBisNew: " + ex.Message); }
        }
        /// <summary>
        /// These void forwarders return nothing; the data layer's work happens as a side effect.
        /// Failures come back wrapped with a label and the original message.
        /// </summary>
        public void GetNewDateLN()
        {
            try { _Articulo69BBisDAO.GetNewDateLN(); }
            catch (Exception ex) { throw new Exception("CLS_Articulo69BBis_BAL.GetNewDateLN: " + ex.Message); }
        }
        public void GetFECHAFORMATEADA()
        {
            try { _Articulo69BBisDAO.GetFECHAFORMATEADA(); }
            catch (Exception ex) { throw new Exception("CLS_Articulo69BBis_BAL.GetFECHAFORMATEADA: " + ex.Message); }
        }
        public void UpdateTypeA69BBis()
        {
            try { _Articulo69BBisDAO.UpdateTypeA69BBis(); }
            catch (Exception e) { throw new Exception("CLS_Articulo69BBisAL.UpdateTypeA69B: " + e.Message); }
        }

        #endregion Nuevos homologados del GAL
        #region Metodos eBook GAL

        /// <summary>
        /// Fixed layout, used when CHK is true and paired with TemplateVersion.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure()
        {
            CLS_Template_Field_Collection FieldCollection = new CLS_Template_Field_Collection();

            List<string> FieldsStructure = new List<string>();

            // Each entry has twelve comma-separated positions: 0 field name, 1 description, 2 type
            // (Texto, Clave, Numero, Fecha, Archivo, SINO), 3 length, 4 hidden, 5 mandatory, 6
            // base field, 7 multiline, 8 read-only, 9 e-mail, 10 default value, 11 section E or D.
            // A flag is true only when it is exactly "Si". No value may contain a comma, because
            // the loop below splits on commas.
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "RFC", "RFC", "Texto", "50", "No", "No", "0", "No", "No", "No", "", "E"));
            // Length 8000 is above the 500 cap, so this field gets width 500 while its Length
            // stays 8000.
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "RazonSocial", "RazonSocial", "Texto", "8000", "No", "No", "0", "No", "No", "No", "", "E"));
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "Tipo", "Tipo", "Texto", "50", "No", "No", "0", "No", "No", "No", "", "E"));
            // Length 500 equals the cap, so both width and Length end up 500.
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "NumYFechaOficioGlobalDefinitivoSAT", "NumYFechaOficioGlobalDefinitivoSAT", "Texto", "500", "No", "No", "0", "No", "No", "No", "", "E"));
            // Length 100 is below the 112 floor, so the width rises to 112 while Length stays 100.
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FechaPubSATDefinitivo", "FechaPubSATDefinitivo", "Texto", "100", "No", "No", "0", "No", "No", "No", "", "E"));
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "NumYFechaOficioGlobalDefinitivoDOF", "NumYFechaOficioGlobalDefinitivoDOF", "Texto", "500", "No", "No", "0", "No", "No", "No", "", "E"));
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FechaPubDOFDefinitivo", "FechaPubDOFDefinitivo", "Texto", "100", "No", "No", "0", "No", "No", "No", "", "E"));
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FechaListaSAT", "FechaListaSAT", "Texto", "500", "No", "No", "0", "No", "No", "No", "", "E"));
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FechaActualizacionLista", "FechaActualizacionLista", "Texto", "500", "No", "No", "0", "No", "No", "No", "", "E"));
            // The only date field. Its length "0" leaves Length unset and gives it the minimum
            // width of 112.
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FechaValidacionRFC", "FechaValidacionRFC", "Fecha", "0", "No", "No", "0", "No", "No", "No", "", "E"));
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "EstatusInvestigacion", "EstatusInvestigacion", "Texto", "500", "No", "No", "0", "No", "No", "No", "", "E"));
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "Origen", "Origen", "Texto", "50", "No", "No", "0", "No", "No", "No", "", "E"));
            // A SINO flag with length "0". Length stays unset and the width falls to 112, the same
            // as the date field.
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "Warning", "Warning", "SINO", "0", "No", "No", "0", "No", "No", "No", "", "E"));
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "ValorOriginal", "ValorOriginal", "Texto", "8000", "No", "No", "0", "No", "No", "No", "", "E"));
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "EstatusInvestigacionGeneral", "EstatusInvestigacionGeneral", "Texto", "500", "No", "No", "0", "No", "No", "No", "", "E"));
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "UsuarioCambioEstatusGeneral", "UsuarioCambioEstatusGeneral", "Texto", "50", "No", "No", "0", "No", "No", "No", "", "E"));
            // This is the last of seventeen entries. The loop places it at Y 5 + 17 × 20 = 345
            // with tab index 17 × 5 = 85.
            FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "SubTipo", "SubTipo", "Texto", "100", "No", "No", "0", "No", "No", "No", "", "E"));

            // The row step of 20 and the tab step of 5 are the only layout settings.
            // GetFieldCollectionStructureDinamic keeps its own copies, so changing them here does
            // not affect that layout.
            int CoordY = 5;
            int CoordY_Increment = 20;
            int TabIdx = 0;
            int TabIndex_Increment = 5;

            // The list order becomes the on-screen order and the tab order, because both counters
            // advance once per entry.
            foreach (string Field in FieldsStructure)
            {
                CLS_Template_Fields TemplateField = new CLS_Template_Fields();

                // String.Split keeps empty pieces, so the blank default value at position 10 still
                // fills its slot and the section code stays at index 11.
                string[] Fields = Field.Split(',');

                // Both counters advance before use. The first field sits at Y 25 with tab index 5,
                // the second at Y 45 with tab index 10, and so on; X is always 5.
                CoordY = CoordY + CoordY_Increment;
                TabIdx = TabIdx + TabIndex_Increment;

                TemplateField.Coord_X = 5;
                TemplateField.Coord_Y = CoordY;
                TemplateField.TabIndex = TabIdx;
                // Position 4 is compared case-sensitively, so "si" or "SI" reads as false.
                TemplateField.Hide = Fields[4] == "Si" ? true : false;
                TemplateField.isMandatory = Fields[5] == "Si" ? true : false;
                TemplateField.FieldName = Fields[0];
                TemplateField.Description = Fields[1];
                // A type not listed here leaves FieldType as the new CLS_Template_Fields holds it.
                switch (Fields[2])
                {
                    case "Texto":
                        TemplateField.FieldType = "TEXTO";
                        break;
                    case "Clave":
                        TemplateField.FieldType = "CLAVE";
                        break;
                    case "Numero":
                        TemplateField.FieldType = "NUMERO";
                        // Only numeric fields clear Letter; every other type keeps whatever value
                        // a new CLS_Template_Fields gives it.
                        TemplateField.Letter = "";
                        break;
                    case "Fecha":
                        TemplateField.FieldType = "FECHA";
                        break;
                    case "Archivo":
                        TemplateField.FieldType = "ARCHIVO";
                        break;
                    case "SINO":
                        TemplateField.FieldType = "SINO";
                        break;
                }
                // "0" means no declared length, so Length keeps its initial value. BaseField
                // follows the same "0" rule below.
                if (Fields[3] != "0")
                    TemplateField.Length = Convert.ToInt32(Fields[3]);
                // Every entry in this list passes "0" at position 6, so this list never sets
                // BaseField.
                if (Fields[6] != "0")
                    TemplateField.BaseField = Convert.ToInt32(Fields[6]);
                TemplateField.MultiLine = Fields[7] == "Si" ? true : false;
                TemplateField.IsEmail = Fields[9] == "Si" ? true : false;
                // Width is the declared length clamped to 112..500. "50" gives 112, "500" gives
                // 500, "8000" gives 500, and "0" (dates, flags, numbers) gives 112. Fields[3] must
                // parse as an int, or Convert.ToInt32 throws and no collection is returned.
                TemplateField.Width = Convert.ToInt32(Fields[3]) > 112 ? Convert.ToInt32(Fields[3]) > 500 ? 500 : Convert.ToInt32(Fields[3]) : 112;
                TemplateField.Read_Only = Fields[8] == "Si" ? true : false;
                // An empty string is assigned rather than skipped, because position 10 is blank in
                // every entry here.
                TemplateField.DefaultValue = Fields[10];
                // Only "E" and "D" set a section and ActualizaChecka; any other code leaves both
                // as initialised. Every entry built in this class uses "E".
                if (Fields[11] == "E")
                {
                    TemplateField.SectionType = 'E';
                    TemplateField.ActualizaChecka = true;
                }
                else if (Fields[11] == "D")
                {
                    TemplateField.SectionType = 'D';
                    TemplateField.ActualizaChecka = true;
                }

                FieldCollection.Add(TemplateField);
            }

            return FieldCollection;
        }
        /// <summary>
        /// Builds the layout from BlackList_A69BBis_Local.xml in the configured download folder.
        /// Each kept row of its Field table becomes an entry in the same twelve-position format as
        /// the fixed layout, then goes through the same placement loop.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructureDinamic()
        {
            CLS_Template_Field_Collection FieldCollection = new CLS_Template_Field_Collection();

            List<string> FieldsStructure = new List<string>();

            CLS_ConfiguracionLNBAL _ConfiguracionLNBAL = new CLS_ConfiguracionLNBAL();
            // The configuration is read here only for DirDescargaXML, the folder that must contain
            // the layout file.
            CLS_ConfiguracionLNInfo _ConfiguracionLNInfo = _ConfiguracionLNBAL.GetGeneralConfigInfo();

            DataSet ds = new DataSet();
            // DataSet.ReadXml throws if the file is missing or malformed. This method has no
            // catch, so that exception reaches the caller of GetBookStructure unchanged.
            ds.ReadXml(_ConfiguracionLNInfo.DirDescargaXML + "\\BlackList_A69BBis_Local.xml");

            // A file without a Field table, or with an empty one, yields an empty collection and
            // leaves TemplateVersionDinamic untouched.
            if (ds != null && ds.Tables.Contains("Field"))
                if (ds.Tables["Field"].Rows.Count > 0)
                {
                    // The version comes from the Version column of the first Layout row. A file
                    // with Field rows but no Layout rows keeps whatever TemplateVersionDinamic
                    // already held.
                    if (ds != null && ds.Tables.Contains("Layout"))
                        if (ds.Tables["Layout"].Rows.Count > 0)
                            TemplateVersionDinamic = ds.Tables["Layout"].Rows[0]["Version"].ToString();

                    foreach (DataRow dr in ds.Tables["Field"].Rows)
                    {
                        // These names are skipped whatever their case, because FieldName is
                        // upper-cased before each comparison.
                        if (dr["FieldName"].ToString().ToUpper() != "CVE_ENC" && dr["FieldName"].ToString().ToUpper() != "CVE_BLOQ"
                                && dr["FieldName"].ToString().ToUpper() != "FHA_ALTA" && dr["FieldName"].ToString().ToUpper() != "NUM_DOC"
                                && dr["FieldName"].ToString().ToUpper() != "FHA_CAMBIO" && dr["FieldName"].ToString().ToUpper() != "USUARIO"
                                && dr["FieldName"].ToString().ToUpper() != "ULTIMOUSR" && dr["FieldName"].ToString().ToUpper() != "ACTUALIZADO"
                                && dr["FieldName"].ToString().ToUpper() != "NUMDOCPADRE" && dr["FieldName"].ToString().ToUpper() != "BLQPADRE"
                                && dr["FieldName"].ToString().ToUpper() != "CONT_ENC")
                        {
                            // FieldType is compared upper-cased and decides the entry. TEXTO keeps
                            // FieldSize, with "MAX" turned into "5000". FECHA, BIT and NUMERO get
                            // length "0", and BIT becomes SINO. A row with any other FieldType is
                            // dropped without notice.
                            if (dr["FieldType"].ToString().ToUpper() == "TEXTO")
                                FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", dr["FieldName"].ToString(),
                                                            dr["FieldName"].ToString(), "Texto", dr["FieldSize"].ToString().ToUpper() == "MAX" ? "5000" : dr["FieldSize"].ToString(), "No", "No", "0", "No", "No", "No", "", "E"));
                            // These are separate ifs rather than else-ifs, but each tests a
                            // different value of the same upper-cased FieldType. A row therefore
                            // adds at most one entry.
                            if (dr["FieldType"].ToString().ToUpper() == "FECHA")
                                FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", dr["FieldName"].ToString(),
                                                            dr["FieldName"].ToString(), "Fecha", "0", "No", "No", "0", "No", "No", "No", "", "E"));
                            // BIT rows are written as SINO, which the loop below maps to field
                            // type SINO with width 112.
                            if (dr["FieldType"].ToString().ToUpper() == "BIT")
                                FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", dr["FieldName"].ToString(),
                                                            dr["FieldName"].ToString(), "SINO", "0", "No", "No", "0", "No", "No", "No", "", "E"));
                            // Number rows get length "0", so Length stays unset, Letter is cleared
                            // in the switch, and the width is 112.
                            if (dr["FieldType"].ToString().ToUpper() == "NUMERO")
                                FieldsStructure.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", dr["FieldName"].ToString(),
                                                            dr["FieldName"].ToString(), "Numero", "0", "No", "No", "0", "No", "No", "No", "", "E"));
                        }
                    }
                }
            // Placement and parsing from here repeat the fixed layout's loop line for line. A
            // change made in one copy does not reach the other.
            int CoordY = 5;
            int CoordY_Increment = 20;
            int TabIdx = 0;
            int TabIndex_Increment = 5;

            foreach (string Field in FieldsStructure)
            {
                CLS_Template_Fields TemplateField = new CLS_Template_Fields();

                // The entry is split on commas, so a FieldName from the file that contains a comma
                // moves every later value to the wrong index. For example, "A,B" pushes "Texto" to
                // index 3.
                string[] Fields = Field.Split(',');

                CoordY = CoordY + CoordY_Increment;
                TabIdx = TabIdx + TabIndex_Increment;

                TemplateField.Coord_X = 5;
                TemplateField.Coord_Y = CoordY;
                TemplateField.TabIndex = TabIdx;
                TemplateField.Hide = Fields[4] == "Si" ? true : false;
                TemplateField.isMandatory = Fields[5] == "Si" ? true : false;
                TemplateField.FieldName = Fields[0];
                TemplateField.Description = Fields[1];
                switch (Fields[2])
                {
                    case "Texto":
                        TemplateField.FieldType = "TEXTO";
                        break;
                    case "Clave":
                        TemplateField.FieldType = "CLAVE";
                        break;
                    case "Numero":
                        TemplateField.FieldType = "NUMERO";
                        TemplateField.Letter = "";
                        break;
                    case "Fecha":
                        TemplateField.FieldType = "FECHA";
                        break;
                    case "Archivo":
                        TemplateField.FieldType = "ARCHIVO";
                        break;
                    case "SINO":
                        TemplateField.FieldType = "SINO";
                        break;
                }
                // A text size from the file becomes Length as written. For example, FieldSize 250
                // gives Length 250 and, through the clamp below, width 250.
                if (Fields[3] != "0")
                    TemplateField.Length = Convert.ToInt32(Fields[3]);
                if (Fields[6] != "0")
                    TemplateField.BaseField = Convert.ToInt32(Fields[6]);
                TemplateField.MultiLine = Fields[7] == "Si" ? true : false;
                TemplateField.IsEmail = Fields[9] == "Si" ? true : false;
                // Same clamp as the fixed layout. A "MAX" size arrives here as "5000" and gets
                // width 500. Any other non-numeric FieldSize from the file makes Convert.ToInt32
                // throw.
                TemplateField.Width = Convert.ToInt32(Fields[3]) > 112 ? Convert.ToInt32(Fields[3]) > 500 ? 500 : Convert.ToInt32(Fields[3]) : 112;
                TemplateField.Read_Only = Fields[8] == "Si" ? true : false;
                TemplateField.DefaultValue = Fields[10];
                // Every dynamic entry is built with section "E", so this branch sets SectionType
                // 'E' and ActualizaChecka for each of them.
                if (Fields[11] == "E")
                {
                    TemplateField.SectionType = 'E';
                    TemplateField.ActualizaChecka = true;
                }
                else if (Fields[11] == "D")
                {
                    TemplateField.SectionType = 'D';
                    TemplateField.ActualizaChecka = true;
                }

                FieldCollection.Add(TemplateField);
            }

            // Empty when the file has no Field table, no Field rows, or only skipped or unknown
            // rows. GetBookStructure passes that empty collection on as is.
            return FieldCollection;
        }
        /// <summary>
        /// Combines the book record, its template and its field layout into one CLS_BookStructure
        /// for the given assembly name. When CHK is false, the call also updates
        /// TemplateVersionDinamic on this instance.
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // This description goes to the structure itself and differs from the
            // BookInfo.Description set below; both are fixed texts.
            string Description = "Book para almacenar RFC del Articulo 69B Bis.";

            CLS_BookInfo BookInfo = new CLS_BookInfo();
            // A new book starts numbering at folio 1.
            BookInfo.ActualFolio = 1;
            BookInfo.InitialFolio = 1;
            // LastUser is read from gUsuario, which comes into scope through the static using of
            // GLOBAL.
            BookInfo.LastUser = gUsuario.Login;
            BookInfo.Name = BookName;
            BookInfo.Description = "Tabla para almacenar RFC del Articulo 69B Bis.";
            // The header table takes the book's name, so a change to BookName changes both the
            // book name and its table name.
            BookInfo.HeaderTableName = BookName;
            BookInfo.Status = CLS_BookInfo.eStatus.Active;

            CLS_Template TemplateInfo = new CLS_Template();
            TemplateInfo.Description = BookName;
            // Fields must be assigned before Version. GetFieldCollectionStructureDinamic is what
            // copies the layout file's version into TemplateVersionDinamic. If these two lines
            // were swapped, the dynamic fields would be paired with the previous or default
            // version.
            TemplateInfo.Fields = CHK ? GetFieldCollectionStructure() : GetFieldCollectionStructureDinamic();
            TemplateInfo.Version = CHK ? TemplateVersion : TemplateVersionDinamic;

            return new CLS_BookStructure(AssemblyName, BookInfo, Description, TemplateInfo);
        }

        #endregion Metodos eBook GAL
    }
}
