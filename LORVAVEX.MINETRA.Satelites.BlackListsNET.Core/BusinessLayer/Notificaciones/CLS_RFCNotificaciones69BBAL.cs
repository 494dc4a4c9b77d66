/*
 * Manages the notification book's records and supporting setup, passing almost all database work
 * to one data-layer object whose connection string this class exposes. Single records are loaded
 * and saved, and insert, grid-load and status-change calls go straight to that layer, some of them
 * on a SqlConnection the caller supplies. The class also registers the SQL that creates a # result
 * table as a stored procedure and later runs it on the caller's connection. It creates an HTML
 * mail template only when none exists yet. Finally it builds the eBook template structure, either
 * from a fixed field list or from a local XML layout file, chosen by CHK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Notificaciones;
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones
{
    /// <summary>
    /// Wraps one data-layer instance. Most methods catch any exception and rethrow a plain
    /// Exception that keeps only the message, often prefixed with the method name.
    /// </summary>
    public class CLS_RFCNotificaciones69BBAL
    {
        /// <summary>
        /// Used both as the book's name and as its description in GetBookStructure.
        /// </summary>
        public const string BookName = "RFCNotificaciones69B";
        public const string TemplateVersion = "1.0.0.2";
        /// <summary>
        /// File name of the local layout that GetTemplateFieldCollectionDinamic reads from the
        /// configured XML download directory.
        /// </summary>
        public const string XMLName = "Notificaciones_A69B_Local.xml";
        /// <summary>
        /// Lookup key for the mail template, so this name must match whatever reads the template
        /// later.
        /// </summary>
        public const string DescargaLocalNOT69B = "DescargaLocalNOT69B";
        /// <summary>
        /// Name under which the # table creation script is stored and later looked up by
        /// ExecuteProcedureTMP.
        /// </summary>
        public const string NameProcedureNOT69B = "CREATE_RESULT_I_NOT69B";
        public const string CodeProcedureNOT69B = "PROCEDURE_NOT69B";
        /// <summary>
        /// Starts as TemplateVersion and is overwritten with the XML layout's version each time
        /// GetTemplateFieldCollectionDinamic finds a Layout row.
        /// </summary>
        public string TemplateVersionDinamic = TemplateVersion;
        /// <summary>
        /// One data-layer object per business object; the connection string and most delegated
        /// calls go through this instance.
        /// </summary>
        CLS_RFCNotificaciones69BDAL RFCNotificaciones69BDAL = new CLS_RFCNotificaciones69BDAL();
        #region Propiedades
        /// <summary>
        /// Forwards straight to the data-layer field. Data-layer objects created locally inside
        /// methods do not get this value from here.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return RFCNotificaciones69BDAL.ConnectionString;
            }
            set
            {
                RFCNotificaciones69BDAL.ConnectionString = value;
            }
        }
        
        /// <summary>
        /// When true, GetBookStructure uses the fixed field list and version; when false, it uses
        /// the XML layout and its version.
        /// </summary>
        public bool CHK { get; set; }
        #endregion

        

        /// <summary>
        /// Obtiene los datos de un objeto CLS_RFCNotificaciones69BInfo desde la base de datos
        /// a partir de un identificador y retorna una instancia del mismo
        /// </summary>
        /// <param name="Id">int que representa el Identificador</param>
        /// <returns>Instancia del objeto CLS_RFCNotificaciones69BInfo</returns>
        public CLS_RFCNotificaciones69BInfo GetEntityObject(int Id)
        {
            
            try
            {
                // The data layer may return an object with no real Id, so only a positive Id
                // counts as found.
                CLS_RFCNotificaciones69BInfo RFCNotificaciones69BInfo = RFCNotificaciones69BDAL.GetEntityObject(Id);
                // A missing row and a row with Id 0 or less both give null, so callers need only a
                // null check.
                if (RFCNotificaciones69BInfo != null && RFCNotificaciones69BInfo.Id > 0)
                {
                    return RFCNotificaciones69BInfo;
                }
                else
                    return null;
            }
            catch (Exception e)
            {
                // Rewrapping keeps only the message text, not the original exception type.
                throw new Exception(e.Message);
            }
        }
        
        /// <summary>
        /// Guarda los datos del objeto CLS_RFCNotificaciones69BInfo actualizándolos en la base de datos
        /// donde el Identificador corresponda al del usuario dado.
        /// </summary>
        /// <param name="RFCNotificaciones69BInfo">Instancia del objeto CLS_RFCNotificaciones69BInfo</param>
        /// <returns>Identificador del nuevo registro</returns>
        public int Save(CLS_RFCNotificaciones69BInfo RFCNotificaciones69BInfo)
        {
            
            try
            {
                // A null argument skips the database and falls through to return 0.
                if (RFCNotificaciones69BInfo != null)
                {
                    // Id 0 means a new record to insert. Any other Id, negative ones included,
                    // goes to Update, and the data layer's result is returned unchanged.
                    if (RFCNotificaciones69BInfo.Id == 0)
                        return RFCNotificaciones69BDAL.Insert(RFCNotificaciones69BInfo);
                    else
                        return RFCNotificaciones69BDAL.Update(RFCNotificaciones69BInfo);
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            // Reached only for a null argument, because both branches above return.
            return 0;
        }

        /// <summary>
        /// Unlike the methods around it, this one has no try/catch, so data-layer exceptions reach
        /// the caller with their original type.
        /// </summary>
        public int Delete(int Id)
        {
            return RFCNotificaciones69BDAL.Delete(Id);
        }
        #region Métodos para notificaciones

        /// <summary>
        /// FromCHK is passed through unchanged; how it changes the check is decided in the data
        /// layer.
        /// </summary>
        public void VerifyDefaultProceduresNOTA69B(bool FromCHK)
        {
            RFCNotificaciones69BDAL.VerifyDefaultProceduresNOTA69B(FromCHK);
        }
        /// <summary>
        /// Inserta la información obtenida de la consulta a Minetra a su tabla en Blacklistnet.
        /// </summary>
        public DataTable InsertBookNOTA69B(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection)
        {
            
            // Runs on the caller's connection, so any session-scoped objects made earlier on that
            // connection, such as # tables, are visible to it.
            return RFCNotificaciones69BDAL.InsertBookNOTA69B(Origen, Usuario, Connection);
        }
        /// <summary>
        /// Muestra la información insertada en su tabla de Blacklistnet, Agregando la bandera y/o obteniendo si ya existen RFC's en la misma tabla.
        /// </summary>
        public DataTable LoadGridNOTGeneralA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            
            // Verificar selects the load mode; the method returns the data layer's table
            // unchanged.
            return RFCNotificaciones69BDAL.LoadGridNOTGeneralA69B(Origen, Verificar, Connection);
        }
        /// <summary>
        /// Cambia el estatus de investigación de la tabla BookRFCsNOTA69B_nnnnn
        /// </summary>
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus)
        {
            // ListaID is a string, so several ids can arrive together; the data layer splits and
            // applies them and returns its int result.
            return RFCNotificaciones69BDAL.CambiarEstatusInvestigacion(ListaID, Estatus);
        }
        /// <summary>
        /// Muestra la información insertada en su tabla de Blacklistnet, Agregando la bandera y/o obteniendo si ya existen RFC's en la misma tabla.
        /// </summary>
        public DataTable LoadGridNOTIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            
            // Same pass-through as LoadGridNOTGeneralA69B but for the individual grid, also on the
            // caller's connection.
            return RFCNotificaciones69BDAL.LoadGridNOTIndividualA69B(Origen, Verificar, Connection);
        }
        /// <summary>
        /// Obtiene la lista a consultar
        /// </summary>
        public DataTable GetListURL()
        {
            
            // Pure pass-through with no exception wrapping.
            return RFCNotificaciones69BDAL.GetListURL();
        }

        /// <summary>
        /// Descarga el XML de la URL
        /// </summary>
        /// <param name="DirDownload">Directorio de descarga</param>
        /// <param name="URL">Url completa(Inlcyendo el nombre del archivo)</param>
        /// <param name="Archivo">Nombre del archivo local</param>
        public void DownLoadURLs(string DirDownload, string URL, string Archivo)
        {
            try
            {
                // The path is joined with a literal backslash, so DirDownload should not end with
                // one; for example "C:\Dir" and "a.xml" give "C:\Dir\a.xml".
                string LocalFile = DirDownload + @"\" + Archivo;
                // The using block disposes the WebClient once the single download finishes or
                // throws.
                using (System.Net.WebClient wc = new System.Net.WebClient())
                wc.DownloadFile(new Uri(URL ?? ""), LocalFile ?? "");
            }
            catch (Exception ex)
            {
                // A null URL turns into new Uri(""), which throws UriFormatException; that error
                // and any network or file error surface here with a "DownLoadURLs: " prefix.
                throw new Exception("DownLoadURLs: " + ex.Message);
            }
        }
        /// <summary>
        /// Obtiene la URL para descargar el XML
        /// </summary>
        public DataTable GetListURLNASA()
        {
            
            // Pass-through to the data layer with no wrapping.
            return RFCNotificaciones69BDAL.GetListURLNASA();
        }
        /// <summary>
        /// Valida que exista la plantilla de correo y si no la crea
        /// </summary>
        public void MailTemplateDownloadNOT69B()
        {
            try
            {
                CLS_EmailTemplate mailTemplate = new CLS_EmailTemplate();
                // The template is matched by name, so its existence decides whether anything is
                // written.
                CLS_EmailTemplateInfo MailTemplateInfo = mailTemplate.GetEmailTemplate(DescargaLocalNOT69B);
                // An existing template is left exactly as it is, so edits made elsewhere survive
                // repeated calls.
                if (MailTemplateInfo == null)
                {
                    MailTemplateInfo = new CLS_EmailTemplateInfo();
                    MailTemplateInfo.Name = DescargaLocalNOT69B;
                    MailTemplateInfo.EmailSender = "BlackListsNET@avisos.example";
                    MailTemplateInfo.DisplayName = "BlackListsNET";
                    MailTemplateInfo.Subject = "Resultados de descarga de listas negras Notificaciones A69B";
                    // The body is generated HTML holding @ placeholders; this method fills none of
                    // them.
                    MailTemplateInfo.Body = GetPlantillaDownloadNOT69B();
                    // Saved only in the creation branch, so calling this method again never writes
                    // a second copy.
                    mailTemplate.Save(MailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("{0}: {1}", "CLS_RFCNotificaciones69BBAL.MailTemplateDownloadNOT69B", ex.Message));
            }
        }

        /// <summary>
        /// Obtiene la plantilla de correo para notificar la descarga de la lista negra
        /// </summary>
        /// <returns>Texto de la plantilla</returns>
        public string GetPlantillaDownloadNOT69B()
        {
            try
            {
                // Builds the HTML as text; each AppendLine adds a line break between fragments.
                StringBuilder stb = new StringBuilder();
                // Heading followed by a two-column table of labels and @ placeholders, one row per
                // value.
                stb.AppendLine("<h3 style='color: #5e9ca0; text-align: center;'><span style='color: #000000;'>Resultado de descarga de listas negras Notificaciiones A69B.</span></h3>");
                stb.AppendLine("<table style='margin - left: auto; margin - right: auto; '>");
                stb.AppendLine("<tr>");
                stb.AppendLine("<td style='text - align: right; width: 156px; '>Empresa:</td>");
                stb.AppendLine("<td style='text - align: left; width: 348.5px; '><strong>@EMPRESA</strong></td>");
                stb.AppendLine("</tr>");
                stb.AppendLine("<tr>");
                stb.AppendLine("<td style='text - align: right; width: 156px; '>Proyecto:</td>");
                stb.AppendLine("<td style='text - align: left; width: 348.5px; '><strong>@PROYECTO</strong></td>");
                stb.AppendLine("</tr>");
                stb.AppendLine("<tr>");
                stb.AppendLine("<td style='text - align: right; width: 156px; '>Folio Descarga:</td>");
                stb.AppendLine("<td style='text - align: left; width: 348.5px; '><strong>@FOLIODESCARGA</strong></td>");
                stb.AppendLine("</tr>");
                stb.AppendLine("<tr style='text - align: left; '>");
                stb.AppendLine("<td style='text - align: right; width: 156px; '>Usuario:</td>");
                stb.AppendLine("<td style='width: 348.5px; '><strong>@USUARIO</strong></td>");
                stb.AppendLine("</tr>");
                stb.AppendLine("<tr style='text - align: left; '>");
                stb.AppendLine("<td style='text - align: right; width: 156px; '>Feha de descarga:</td>");
                stb.AppendLine("<td style='width: 348.5px; '><strong>@FECHAINICIO</strong></td>");
                stb.AppendLine("</tr>");
                stb.AppendLine("<tr style='text - align: left; '>");
                stb.AppendLine("<td style='text - align: right; width: 156px; '>Resultado:</td>");
                stb.AppendLine("<td style='width: 348.5px; '><strong>@RESULTADO</strong></td>");
                stb.AppendLine("</tr>");
                stb.AppendLine("</table>");
                stb.AppendLine("<p style='text - align: center; '>&nbsp;</p>");
                // @TABLARESULTADOS comes after the table as a bare token, so whatever replaces it
                // is inserted as raw HTML below the summary.
                stb.AppendLine("@TABLARESULTADOS");
                return stb.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_RFCNotificaciones69BBAL.GetPlantillaDownloadNOT69B: " + ex.Message);
            }
        }

        /// <summary>
        /// Same as CambiarEstatusInvestigacion, but the list holds RFC values rather than ids.
        /// </summary>
        public int CambiarEstatusInvestigacionNOTGeneral(string ListaRFCs, string Estatus)
        {
            return RFCNotificaciones69BDAL.CambiarEstatusInvestigacionNOTGeneral(ListaRFCs, Estatus);
        }

        public string CreateTableTMPNotificaciones()
        {
            try
            {
                // Returns the creation script as text; CreateStoredProcedureTableTMP stores this
                // same text as the procedure body.
                return RFCNotificaciones69BDAL.CreateTableTMPNotificaciones();
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_RFCNotificaciones69BBAL.CambiarEstatusInvestigacionNOTGeneral: " + ex.Message);
            }
        }

        /// <summary>
        /// Registers or refreshes the stored-procedure record that holds the # table script.
        /// Returns the id from the save, so 0 or less means nothing was registered.
        /// </summary>
        public int CreateStoredProcedureTableTMP()
        {
            try
            {
                // This local data-layer object hides the field of the same name and is created
                // without this object's ConnectionString.
                CLS_RFCNotificaciones69BDAL RFCNotificaciones69BDAL = new CLS_RFCNotificaciones69BDAL();
                CLS_FuncionesDAL FuncionesDAL = new CLS_FuncionesDAL();
                CLS_ProceduresDbBAL ProceduresDbBAL = new CLS_ProceduresDbBAL();
                CLS_ProgramParametersBAL ParamsBAL = new CLS_ProgramParametersBAL();
                List<CLS_ProgramParametersInfo> Parametros = new List<CLS_ProgramParametersInfo>();
                CLS_ProceduresDbInfo ProcedureDbInfo = new CLS_ProceduresDbInfo();
                int Resultado = 0;

                // Looks up any existing record by its fixed name so the code below can reuse it
                // instead of starting from a blank object.
                ProcedureDbInfo = FuncionesDAL.GetProcedurebyName(NameProcedureNOT69B);
                // A missing record, or one without a positive Id, is replaced by a new object that
                // keeps its default Id.
                if (ProcedureDbInfo == null || ProcedureDbInfo.Id <= 0)
                {
                    ProcedureDbInfo = new CLS_ProceduresDbInfo();
                }
                // Name, description, code and script are set in both cases, so an existing record
                // gets the current script each time.
                ProcedureDbInfo.Name = NameProcedureNOT69B;
                ProcedureDbInfo.Description = "Procedimeinto para crear tabla #RESULT_I_NOT69B";
                ProcedureDbInfo.Code = CodeProcedureNOT69B;
                // The script text comes from the data layer, not from a file, so changing it there
                // changes what is registered.
                ProcedureDbInfo.StoredProcedure = RFCNotificaciones69BDAL.CreateTableTMPNotificaciones();

                // Whether this inserts or updates depends on the Id kept from the lookup above.
                Resultado = ProceduresDbBAL.Save(ProcedureDbInfo);
                // The parameter saves and the base refresh happen only after a successful save,
                // when Resultado is positive.
                if (Resultado > 0)
                {
                    foreach (CLS_ProgramParametersInfo item in Parametros)
                    {
                        ParamsBAL.Save(item);
                    }
                    // Reloads the saved record by its returned id so UpdateBaseStoredProcedure
                    // gets the stored state rather than the local object.
                    ProcedureDbInfo = ProceduresDbBAL.GetEntityObjects(Resultado);
                    ProceduresDbBAL.UpdateBaseStoredProcedure(ProcedureDbInfo);
                }
                // For example, a save returning 12 makes this method return 12 after the reload
                // and update.
                return Resultado;
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_RFCNotificaciones69BBAL.CreateStoredProcedureTableTMP: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the stored script on the caller's connection; a # table exists only in the session
        /// that created it, so only later work on this same Connection can see it.
        /// </summary>
        public void ExecuteProcedureTMP(SqlConnection Connection)
        {
            try
            {
                CLS_FuncionesDAL FuncionesDAL = new CLS_FuncionesDAL();
                // Depends on CreateStoredProcedureTableTMP having stored a record under
                // NameProcedureNOT69B.
                CLS_ProceduresDbInfo ProcedureDbInfo = FuncionesDAL.GetProcedurebyName(NameProcedureNOT69B);
                // Only null is checked here. The message asks for the CHK to be run, and it
                // reaches the caller with this method's name as a prefix.
                if (ProcedureDbInfo == null)
                {
                    throw new Exception("No se encontro el procedimiento CREATE_RESULT_I_NOT69B, favor de ejecutar el CHK");
                }

                // The stored SQL text, not a procedure name, is handed to the data layer to
                // execute.
                RFCNotificaciones69BDAL.ExecuteProcedureTMP(ProcedureDbInfo.StoredProcedure, Connection);
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_RFCNotificaciones69BBAL.ExecuteProcedureTMP: " + ex.Message);
            }
        }

        public string ScriptsNewRFCsNOTA69B()
        {
            try
            {
                // Returns a script string from the data layer; this method adds only the error
                // prefix.
                return RFCNotificaciones69BDAL.ScriptsNewRFCsNOTA69B();
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_RFCNotificaciones69BBAL.ScriptsNewRFCsNOTA69B: " + ex.Message);
            }
        }

        public DataTable ExecReportNewRFCs(int Rango)
        {
            try
            {
                // The report identifier is fixed to the constant from CLS_ReportsBAL; only Rango
                // is chosen by the caller.
                return RFCNotificaciones69BDAL.ExecReportNewRFCs(CLS_ReportsBAL.ReportNewRFCNOT69B, Rango);
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_RFCNotificaciones69BBAL.ExecReportNewRFCs: " + ex.Message);
            }
        }
        #endregion
        #region Estructura de plantilla

        /// <summary>
        /// Retorna la estructura del eBook con todos sus parametros que conforman la plantilla
        /// </summary>
        /// <param name="AssemblyName">Nombre del ensamblado</param>
        /// <returns>Estructura de la plantilla, nombre de tabla y campos que compone la plantilla</returns>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            try
            {
                // Book name and description are both BookName, and IsForModule marks the book as
                // belonging to a module.
                CLS_BookInfo _BookInfo = new CLS_BookInfo();
                _BookInfo.Description = BookName;
                _BookInfo.IsForModule = true;
                _BookInfo.Name = BookName;

                //Define la nueva instancia para la plantilla
                CLS_Template _template = new CLS_Template();
                _template.Description = "Tabla para RFCs encontrados en notificaciones LN.";
                // This line must stay before the version line: the dynamic builder writes
                // TemplateVersionDinamic from the XML, so reading it first would give the previous
                // value.
                _template.Fields = CHK ? GetTemplateFieldCollection() : GetTemplateFieldCollectionDinamic();
                _template.Version = CHK ? TemplateVersion : TemplateVersionDinamic;

                // AssemblyName is passed through unchanged; BookName is used again as the table
                // name.
                return new CLS_BookStructure(AssemblyName, _BookInfo, BookName, _template);
            }
            catch (Exception ex)
            {
                // With CHK false, a missing or unreadable XML file also ends up here, prefixed
                // with "GetBookStructure:  ".
                throw new Exception(string.Format("{0}{1}", "GetBookStructure:  ", ex.Message));
            }
        }
        /// <summary>
        /// Retorna la coleccion de campos de la plantilla
        /// </summary>
        /// <returns>Coleccion de campos de la plantilla</returns>
        public CLS_Template_Field_Collection GetTemplateFieldCollection()
        {
            // Builds the fixed set of 14 fields. Each one is first written as a 12-part
            // comma-separated string and then parsed by the shared loop below.
            CLS_Template_Field_Collection _Template_Field_Collection = new CLS_Template_Field_Collection();
            List<string> lstFieldCollection = new List<string>();

            #region Agrega campos a la coleccion

            // Parts by index: 0 name, 1 description, 2 type, 3 length, 4 hidden, 5 mandatory, 6
            // base field, 7 multiline, 8 read-only, 9 email, 10 default value, 11 section. Since
            // the split is on commas, no part may contain one.
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "RFC", "RFC", "Texto", "25", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "RazonSocial", "RazonSocial", "Texto", "5000", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "Tipo", "Tipo", "Texto", "100", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "NUM_OFICIO", "NUM_OFICIO", "Texto", "5000", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FechaDePublicacion", "FechaDePublicacion", "Texto", "200", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FhaNotificacionOficioPresuncion", "FhaNotificacionOficioPresuncion", "Texto", "200", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FhaAltaDoc", "FhaAltaDoc", "Fecha", "0", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "URL_doc", "URL_doc", "Texto", "5000", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "Origen", "Origen", "Texto", "50", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "EstatusInvestigacion", "EstatusInvestigacion", "Texto", "500", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "UsuarioCambioEstatus", "UsuarioCambioEstatus", "Texto", "50", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FechaValidacionRFC", "FechaValidacionRFC", "Fecha", "0", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "EstatusInvestigacionGeneral", "EstatusInvestigacionGeneral", "Texto", "500", "No", "No", "0", "No", "No", "No", "", "E"));
            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "UsuarioCambioEstatusGeneral", "UsuarioCambioEstatusGeneral", "Texto", "50", "No", "No", "0", "No", "No", "No", "", "E"));


            #endregion


            //Agrega los campos a la plantilla
            int coordY = 5;
            // Layout starts at Y 5 and tab index 0 and is advanced before each field is assigned.
            int interlineado = 20;
            int tabIndex = 0;// inicializamos el indice del tab con cero.
            int aumenta_index = 5;
            // Fields get positions in list order, so reordering the Add calls above changes the
            // on-screen order and tab order.
            foreach (string strField in lstFieldCollection)
            {
                CLS_Template_Fields _Template_Fields = new CLS_Template_Fields();

                // An empty default value still produces its own part, so the split always gives 12
                // entries for these strings.
                string[] myField = strField.Split(new Char[] { ',' });

                // Worked example: the first field gets Y 25 and tab index 5; the fourteenth,
                // UsuarioCambioEstatusGeneral, gets Y 285 and tab index 70.
                coordY += interlineado;// aumentamos 20 a Y en cada iteración del ciclo (Salto de renglon)
                tabIndex += aumenta_index;// incrementamos el tab index en 5 en cada iteración del ciclo.

                //Propieades de la collección plantilla
                _Template_Fields.Coord_X = 5;
                _Template_Fields.Coord_Y = coordY; // asignamos el valor actual de coordY
                _Template_Fields.TabIndex = tabIndex; // asignamos el valor actual de tabIndex
                // Only the exact text "Si" sets a flag; "No" or anything else gives false. The
                // same rule applies to the other yes/no parts.
                _Template_Fields.Hide = myField[4] == "Si" ? true : false;
                _Template_Fields.isMandatory = myField[5] == "Si" ? true : false;
                _Template_Fields.FieldName = myField[0]; //nombre del campo
                _Template_Fields.Description = myField[1];

                // A type not listed here leaves FieldType at the object's default; only Numero
                // also clears Letter.
                switch (myField[2])
                {
                    case "Texto":
                        _Template_Fields.FieldType = "TEXTO";
                        break;
                    case "Clave":
                        _Template_Fields.FieldType = "CLAVE";
                        break;
                    case "Numero":
                        _Template_Fields.FieldType = "NUMERO";
                        _Template_Fields.Letter = "";
                        break;
                    case "Fecha":
                        _Template_Fields.FieldType = "FECHA";
                        break;
                    case "Archivo":
                        _Template_Fields.FieldType = "ARCHIVO";
                        break;
                    case "SINO":
                        _Template_Fields.FieldType = "SINO";
                        break;
                }//Fin de myField[2]

                // propiedades ObjectValidation

                if (myField[3] != "0")
                    _Template_Fields.Length = Convert.ToInt32(myField[3]);//tamaño de longitud del campo
                // A length or base field of "0" leaves the property untouched, so date fields keep
                // their default Length.
                if (myField[6] != "0")
                    _Template_Fields.BaseField = Convert.ToInt32(myField[6]);
                // Every field in the fixed list passes "No" here and for email, read-only, hidden
                // and mandatory, so all of these end up false.
                _Template_Fields.MultiLine = myField[7] == "Si" ? true : false;//campo de multilinea
                _Template_Fields.IsEmail = myField[9] == "Si" ? true : false;


                //propiedades del control de captura

                _Template_Fields.Width =
                Convert.ToInt32(myField[3]) > 112 ?
                Convert.ToInt32(myField[3]) > 500 ? 500 : Convert.ToInt32(myField[3]) : 112;
                // el ancho del campo es igual a su longitud,
                // con un mínimo de 112 y un máximo de 500.
                _Template_Fields.Read_Only = myField[8] == "Si" ? true : false;
                // The width set just above traces as: RFC length 25 gives 112, Tipo length 100
                // gives 112, length 200 gives 200, length 5000 gives 500, and date fields with "0"
                // give 112.
                _Template_Fields.DefaultValue = myField[10];
                // Every field in both lists passes "E". A value other than "E" or "D" would leave
                // SectionType and ActualizaChecka at their defaults.
                if (myField[11] == "E")
                {
                    _Template_Fields.SectionType = 'E';
                    _Template_Fields.ActualizaChecka = true;
                }//Fin de myField[11]
                else if (myField[11] == "D")
                {
                    _Template_Fields.SectionType = 'D';
                    _Template_Fields.ActualizaChecka = true;
                }//Fin de myField[11]

                _Template_Field_Collection.Add(_Template_Fields);
            }
            return _Template_Field_Collection;
        }//Fin de la función GetTemplateFieldCollection      
        /// <summary>
        /// Same parsing and layout as GetTemplateFieldCollection, but the field list comes from the
        /// local XML layout, and the Layout version is stored as a side effect.
        /// </summary>
        public CLS_Template_Field_Collection GetTemplateFieldCollectionDinamic()
        {
            CLS_Template_Field_Collection _Template_Field_Collection = new CLS_Template_Field_Collection();
            List<string> lstFieldCollection = new List<string>();

            #region Agrega campos a la coleccion
            // Reads the general configuration only to get the directory that holds the downloaded
            // XML.
            CLS_ConfiguracionLNBAL ConfigBAL = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo ConfigInfo = ConfigBAL.GetGeneralConfigInfo();
            System.Data.DataSet DataXML = new DataSet();
            // DataSet.ReadXml throws if the file is missing or malformed; nothing here catches it,
            // so it reaches GetBookStructure.
            DataXML.ReadXml(ConfigInfo.DirDescargaXML + @"\" + XMLName);

            // With no Field table, or an empty one, the list stays empty, an empty collection is
            // returned and TemplateVersionDinamic is left unchanged.
            if (DataXML != null && DataXML.Tables.Contains("Field") && DataXML.Tables["Field"].Rows.Count > 0)
            {
                // Only the first Layout row's Version is used, and only when Field rows also
                // exist.
                if (DataXML != null && DataXML.Tables.Contains("Layout") && DataXML.Tables["Layout"].Rows.Count > 0)
                    TemplateVersionDinamic = DataXML.Tables["Layout"].Rows[0]["Version"].ToString();
                // Each Field row must have FieldName, FieldType and FieldSize columns, or the
                // indexer throws.
                foreach (DataRow item in DataXML.Tables["Field"].Rows)
                {
                    // Case-insensitive exclusion of eleven names, so a row named "cve_enc" is
                    // skipped as well; all other names go on to type mapping.
                    if(item["FieldName"].ToString().ToUpper() != "CVE_ENC" && item["FieldName"].ToString().ToUpper() != "CVE_BLOQ" &&
                        item["FieldName"].ToString().ToUpper() != "FHA_ALTA" && item["FieldName"].ToString().ToUpper() != "NUM_DOC" &&
                        item["FieldName"].ToString().ToUpper() != "FHA_CAMBIO" && item["FieldName"].ToString().ToUpper() != "USUARIO"  &&
                        item["FieldName"].ToString().ToUpper() != "ULTIMOUSR"  &&  item["FieldName"].ToString().ToUpper() != "ACTUALIZADO"  &&
                        item["FieldName"].ToString().ToUpper() != "NUMDOCPADRE"  &&  item["FieldName"].ToString().ToUpper() != "BLQPADRE"  &&
                        item["FieldName"].ToString().ToUpper() != "CONT_ENC")
                    {
                        // Text fields keep the XML size as the length, and "MAX" becomes 5000. For
                        // example, size "150" gives Length 150 and Width 150, while "MAX" gives
                        // Length 5000 and Width 500.
                        if (item["FieldType"].ToString().ToUpper() == "TEXTO")
                        {
                            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", item["FieldName"].ToString(), item["FieldName"].ToString(), 
                                                                                                                        "Texto", item["FieldSize"].ToString().ToUpper() == "MAX" ? "5000" : item["FieldSize"].ToString(), 
                                                                                                                        "No", "No", "0", "No", "No", "No", "", "E"));
                        }
                        // Dates always get length "0", so Length is never set for them and Width
                        // becomes 112.
                        if (item["FieldType"].ToString().ToUpper() == "FECHA")
                        {
                            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", item["FieldName"].ToString(), item["FieldName"].ToString(), 
                                                                                                                        "Fecha","0", 
                                                                                                                        "No", "No", "0", "No", "No", "No", "", "E"));
                        }
                        // BIT maps to the SINO type with length "0".
                        if (item["FieldType"].ToString().ToUpper() == "BIT")
                        {
                            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", item["FieldName"].ToString(), item["FieldName"].ToString(),
                                                                                                                        "SINO", "0",
                                                                                                                        "No", "No", "0", "No", "No", "No", "", "E"));
                        }
                        // Numbers also get length "0", and the NUMERO case in the switch below
                        // clears Letter.
                        if (item["FieldType"].ToString().ToUpper() == "NUMERO")
                        {
                            lstFieldCollection.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", item["FieldName"].ToString(), item["FieldName"].ToString(),
                                                                                                                        "Numero", "0",
                                                                                                                        "No", "No", "0", "No", "No", "No", "", "E"));
                        }
                    }
                }
            }

            #endregion


            //Agrega los campos a la plantilla
            int coordY = 5;
            int interlineado = 20;
            int tabIndex = 0;// inicializamos el indice del tab con cero.
            int aumenta_index = 5;
            // Field types outside TEXTO, FECHA, BIT and NUMERO never reach this loop, so those XML
            // fields are left out of the template.
            foreach (string strField in lstFieldCollection)
            {
                CLS_Template_Fields _Template_Fields = new CLS_Template_Fields();

                // A comma inside an XML field name would shift every later index, because the
                // string is rebuilt and split on commas.
                string[] myField = strField.Split(new Char[] { ',' });

                coordY += interlineado;// aumentamos 20 a Y en cada iteración del ciclo (Salto de renglon)
                tabIndex += aumenta_index;// incrementamos el tab index en 5 en cada iteración del ciclo.

                //Propieades de la collección plantilla
                _Template_Fields.Coord_X = 5;
                _Template_Fields.Coord_Y = coordY; // asignamos el valor actual de coordY
                _Template_Fields.TabIndex = tabIndex; // asignamos el valor actual de tabIndex
                _Template_Fields.Hide = myField[4] == "Si" ? true : false;
                _Template_Fields.isMandatory = myField[5] == "Si" ? true : false;
                _Template_Fields.FieldName = myField[0]; //nombre del campo
                _Template_Fields.Description = myField[1];

                // Only the Texto, Fecha, SINO and Numero labels produced above can reach this
                // switch from the XML path.
                switch (myField[2])
                {
                    case "Texto":
                        _Template_Fields.FieldType = "TEXTO";
                        break;
                    case "Clave":
                        _Template_Fields.FieldType = "CLAVE";
                        break;
                    case "Numero":
                        _Template_Fields.FieldType = "NUMERO";
                        _Template_Fields.Letter = "";
                        break;
                    case "Fecha":
                        _Template_Fields.FieldType = "FECHA";
                        break;
                    case "Archivo":
                        _Template_Fields.FieldType = "ARCHIVO";
                        break;
                    case "SINO":
                        _Template_Fields.FieldType = "SINO";
                        break;
                }//Fin de myField[2]

                // propiedades ObjectValidation

                if (myField[3] != "0")
                    _Template_Fields.Length = Convert.ToInt32(myField[3]);//tamaño de longitud del campo
                // The XML path always writes "0" for the base field, so BaseField is never set
                // here.
                if (myField[6] != "0")
                    _Template_Fields.BaseField = Convert.ToInt32(myField[6]);
                _Template_Fields.MultiLine = myField[7] == "Si" ? true : false;//campo de multilinea
                _Template_Fields.IsEmail = myField[9] == "Si" ? true : false;


                //propiedades del control de captura

                _Template_Fields.Width =
                Convert.ToInt32(myField[3]) > 112 ?
                Convert.ToInt32(myField[3]) > 500 ? 500 : Convert.ToInt32(myField[3]) : 112;
                // el ancho del campo es igual a su longitud,
                // con un mínimo de 112 y un máximo de 500.
                _Template_Fields.Read_Only = myField[8] == "Si" ? true : false;
                // Convert.ToInt32 in the width expression above throws FormatException for a text
                // size that is neither "MAX" nor a whole number, and this aborts the whole build.
                _Template_Fields.DefaultValue = myField[10];
                // Every entry built above passes "E", so each dynamic field gets SectionType 'E'
                // and ActualizaChecka true.
                if (myField[11] == "E")
                {
                    _Template_Fields.SectionType = 'E';
                    _Template_Fields.ActualizaChecka = true;
                }//Fin de myField[11]
                else if (myField[11] == "D")
                {
                    _Template_Fields.SectionType = 'D';
                    _Template_Fields.ActualizaChecka = true;
                }//Fin de myField[11]
                // Fields are added in the XML's row order after filtering, and that order sets
                // their Y positions and tab indexes.
                _Template_Field_Collection.Add(_Template_Fields);
            }
            // The collection is returned, and TemplateVersionDinamic has already been updated for
            // GetBookStructure to read.
            return _Template_Field_Collection;
        }//Fin de la función GetTemplateFieldCollectionDinamic  
        #endregion
    }
}
