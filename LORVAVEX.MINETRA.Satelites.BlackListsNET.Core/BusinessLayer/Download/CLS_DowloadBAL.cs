/*
 * Downloads a zipped set of list CSV files, refreshes the matching layout XML files and database
 * tables, imports the CSVs, and builds the book and field structures the model system uses.
 * DownloadLN drives the main path: it checks the general configuration and writes a log entry. It
 * then downloads the archive with retries through DeleteAndDownloadFiles and rewrites the layouts
 * through DownloadLayoutConfiguration, which also alters the tables. Last, it extracts the archive
 * and imports each CSV through the shared DAL object. DirCSV, DirXML and the DAL's connection are
 * set inside DownloadLN and read by the steps it calls, so those private steps depend on that
 * order. The GetBookStructure methods use the CHK flag to choose between fixed field lists and
 * lists read from the layout files, and the reading path overwrites the template version fields
 * they report. UpdateFormatDates runs on its own over one open SQL connection to fill formatted
 * date columns through a session temp table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml;
using Ionic.Zip;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN;
using static LORVAVEX.PROCNASA.GLOBAL;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Download.CLS_DownloadInfo;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Download
{
    /// <summary>
    /// Instances carry state between calls: the folders, the DAL object, its connection and the
    /// template versions are fields. A single instance used for DownloadLN keeps the project
    /// connection for later calls, and a layout-reading call changes the version that later book
    /// structures report.
    /// </summary>
    public class CLS_DowloadBAL
    {
        /// <summary>
        /// Set only inside DownloadLN from the configuration. File names are appended to it by
        /// plain string concatenation, so the configured value must end with a path separator.
        /// </summary>
        private string DirCSV = "";
        /// <summary>
        /// Set together with DirCSV. DownloadLayoutConfiguration writes the layout files here and
        /// the import reads them back, so both depend on DownloadLN having assigned it first.
        /// </summary>
        private string DirXML = "";
        /// <summary>
        /// One DAL object for the life of the instance; the ConnectionString property reads and
        /// writes its connection, so every DownloadDAL call uses whatever connection was last
        /// assigned.
        /// </summary>
        CLS_DownloadDAL DownloadDAL = new CLS_DownloadDAL();

        // Nombres para el sistema de modelos
        string BookNameLN69 = "LN69";        
        /// <summary>
        /// Each name is used as the book Name, the HeaderTableName and the template Description in
        /// the matching GetBookStructure method.
        /// </summary>
        string BookNameLN69B = "LN69B";
        string BookNameLN69BBis = "LN69BBis";
        // Versión de plantilla estática que se Utilizará si ya no se puede descargar el layout desde la LORVAVEX
        string TemplateVersion69 = "1.0.0.5";
        /// <summary>
        /// The layout-reading methods overwrite these with the Version from the layout's first
        /// Layout row, and the instance keeps that value for every later call.
        /// </summary>
        string TemplateVersion69B = "1.0.0.5";
        string TemplateVersion69BBis = "1.0.0.0";
        #region Propiedades

        /// <summary>
        /// Reads and writes the DAL object's connection string. Setting it redirects every later
        /// DownloadDAL call, and the layout-reading methods fall back to it when they are given an
        /// empty connection.
        /// </summary>
        public string ConnectionString
        {
            get { return DownloadDAL.ConnectionString; }
            set { DownloadDAL.ConnectionString = value; }
        }
        /// <summary>
        /// Assigned only by Descargar_XML_Configuracion_CHK, which also returns it.
        /// </summary>
        private string DirXMLTemp;
        /// <summary>
        /// Chooses the field source in the GetBookStructure methods: true uses the fixed lists in
        /// this class, false reads the layout files from the configured XML folder. It defaults to
        /// false.
        /// </summary>
        public bool CHK { get; set; }

        #endregion

        #region MEtodos públicos

        /// <summary>
        /// Runs the whole download in a fixed order: configuration checks, log entry, archive
        /// download with retries, layout refresh and table changes, extraction, then import. Each
        /// step relies on what the one before left on disk or in the fields.
        /// </summary>
        public void DownloadLN()
        {
            // Builds a run key from the current time: a four-digit year, then month, day, hour,
            // minute and second as two digits each, then milliseconds. D2 only pads, so 7 ms gives
            // "07" but 123 ms gives "123", and the key is 16 or 17 characters long.
            var NoControl = (DateTime.Now.Year).ToString("D2") + (DateTime.Now.Month).ToString("D2") +
                            (DateTime.Now.Day).ToString("D2") + (DateTime.Now.Hour).ToString("D2") +
                            (DateTime.Now.Minute).ToString("D2") + (DateTime.Now.Second).ToString("D2") +
                            (DateTime.Now.Millisecond).ToString("D2");


            // Every failure below, including the configuration checks, lands in the outer catch
            // and leaves as a new Exception whose message starts with "DownloadLN: "; only the
            // inner message is carried on.
            try
            {
                // The configuration is read before the project connection is assigned below, so it
                // comes from the configuration object's own default connection.
                var ConfLN = new CLS_ConfiguracionLNBAL();
                var Conf = ConfLN.GetGeneralConfigInfo();
                if (Conf == null)
                {
                    throw new Exception("No se han configurado los parametros del proyecto.");
                }
                // Both folders are required. They are later used as plain string prefixes, as in
                // DirCSV + NameFile and DirXML + "LN69_Local.xml", so each must end with a
                // separator.
                if (string.IsNullOrEmpty(Conf.DirDescargaXML))
                {
                    throw new Exception("No se han configurado la carpeta de descarga de archivos layout XML");
                }
                if (string.IsNullOrEmpty(Conf.DirDescargaCSV))
                {
                    throw new Exception("No se han configurado la carpeta de descarga de archivos CSV");
                }
                // The log entry records the start time, both articles (ArticuloLN.Ambos), the
                // download action and the NoControl key built above. ResultImport2 takes a key of
                // this kind to compare log entries.
                var BitacoraControlLNBAL = new CLS_BitacoraControl_LN_BAL();
                var BitacoraInfoLN = new CLS_BitacoraControl_LN_Info
                {
                    FHA_INICIO = DateTime.Now,
                    Evento = "Descargar de listas negras local desde WS LORVAVEX",
                    Articulo = Convert.ToInt32(CLS_DownloadInfo.ArticuloLN.Ambos),
                    TipoAccion = Convert.ToInt32(CLS_DownloadInfo.TipoEventosLN.Descargar),
                    NoControl = NoControl
                };

                // Saved before any download is tried, so the entry exists even when a later step
                // throws.
                BitacoraControlLNBAL.Save(BitacoraInfoLN);
                // Kept in fields because DownloadLayoutConfiguration reads DirXML and the import
                // below reads both folders; those steps would otherwise see empty strings.
                DirCSV = Conf.DirDescargaCSV; //DirSav
                DirXML = Conf.DirDescargaXML; //DirDes
                // The layouts alter the tables of the database the import fills.
                if (Conf.IdProject > 0) ConnectionString = new Funciones.Funciones().NewConnectionString(Conf.IdProject);

                // Allows up to ten attempts to fetch the download URL and download the archive.
                var reintentos = 10;
                var respuesta = string.Empty;
                var ok = true;
                // One ConsultaConfiguracionesWS object serves every attempt.
                var configuracionesWS = new ConsultaConfiguracionesWS();

                // Declared outside the loop because the archive file name is taken from this URL
                // after the download.
                var URLPORTAL = string.Empty;

                // ok stays true until an attempt succeeds, and each failure decrements reintentos,
                // so the loop stops on the first success or after the tenth failure.
                while (ok && reintentos > 0)
                {
                    try
                    {
                        // The URL is requested again on every attempt, so a URL that changes
                        // between attempts is picked up.
                        URLPORTAL = configuracionesWS.VerificarURLCVS().ToString();
                        DeleteAndDownloadFiles(URLPORTAL, DirCSV);
                        ok = false;
                    }
                    catch (Exception ex)
                    {
                        // Only the message of the latest failure is kept in respuesta.
                        respuesta = ex.Message;
                        reintentos--;
                        // Waits 5000 ms (5 s) before trying again; ten failures add up to 50 s of
                        // waiting on top of the attempts themselves.
                        Thread.Sleep(5000);
                    }
                }
                // Runs after the CSV download and before the import. It replaces the layout XML
                // files in DirXML and alters the tables from them, so ImportarCSVLN below reads
                // fresh layouts against matching tables. An exception here ends the run before
                // extraction.
                DownloadLayoutConfiguration();

                // Descomprimirly procesar arhivos .zip de  DirCSV
                var arrPath = URLPORTAL.Split('/');
                // The archive name is the text after the last '/' in the URL; for "a/b/datos.zip"
                // it is "datos.zip". DeleteAndDownloadFiles saved the download under the same
                // name.
                var NameFile = arrPath[arrPath.Length - 1];


                // ZipFile.Read opens the archive just downloaded from DirCSV; the using block
                // releases it when extraction ends.
                using (var zipFile = ZipFile.Read(DirCSV + NameFile))
                {
                    // The normalized full path of the download folder is the root that every entry
                    // path must stay under.
                    var baseDir = Path.GetFullPath(DirCSV);
                    // The separator is appended so the prefix test below cannot match a sibling
                    // folder. With root C:\dl\csv\, an entry that resolves to C:\dl\csvOld\x.csv
                    // fails StartsWith; without the trailing separator it would pass.
                    if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        baseDir += Path.DirectorySeparatorChar;
                    }
                    // This first pass only checks paths and runs over every entry before anything
                    // is extracted. An archive with one entry that resolves outside the folder,
                    // such as "..\x.csv", throws here and nothing is written.
                    foreach (var entry in zipFile)
                    {
                        // Path.Combine followed by GetFullPath resolves ".." segments, so
                        // "sub\..\..\x.csv" under root C:\dl\csv\ becomes C:\dl\x.csv and fails
                        // the check. The comparison ignores case.
                        var targetPath = Path.GetFullPath(Path.Combine(baseDir, entry.FileName));
                        if (!targetPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new Exception("El archivo comprimido contiene una ruta fuera de la carpeta de descarga: " + entry.FileName);
                        }
                    }
                    // The second pass extracts only after every entry has passed the check.
                    foreach (var entry in zipFile)
                    {
                        // Entries are written under DirCSV, and files of the same name are
                        // replaced without a prompt.
                        entry.Extract(DirCSV, ExtractExistingFileAction.OverwriteSilently);
                    }
                    zipFile.Dispose();
                }

                // Directory.GetFiles lists only files at the top of DirCSV, so entries extracted
                // into subfolders are not imported.
                var list = Directory.GetFiles(DirCSV);
                foreach (var file in list)
                {
                    // Each file is imported in its own try. A file whose import throws is skipped
                    // and the loop moves on, so one bad file does not stop the others.
                    try
                    {
                        // Contains tests the whole path, so the downloaded archive, and any path
                        // containing ".zip", is left out of the import.
                        if (file.Contains(".zip")) { continue; }
                        // The target table is chosen from the file name alone. Any name containing
                        // an uppercase B (the test is case-sensitive) goes to LN69B with the LN69B
                        // layout, and every other file goes to LN69. For example, "listaB.csv"
                        // goes to LN69B and "lista.csv" to LN69.
                        if (Path.GetFileName(file).Contains("B"))
                        {
                            // The arguments are the layout file written by
                            // DownloadLayoutConfiguration, the CSV path and the target table name.
                            // The DAL uses the connection assigned earlier in this method.
                            DownloadDAL.ImportarCSVLN(DirXML + "LN69B_Local.xml", file, "LN69B");
                        }
                        else
                        {
                            // Every file without an uppercase B lands here, so the LN69 table
                            // receives all remaining files in the folder.
                            DownloadDAL.ImportarCSVLN(DirXML + "LN69_Local.xml", file, "LN69");
                        }
                    }
                    catch (Exception) { continue; }
                }
            }
            catch (Exception ex)
            {
                // Callers get a message of the form "DownloadLN: " followed by the inner message.
                throw new Exception("DownloadLN: " + ex.Message);
            }
        }


        /// <summary>
        /// Empties DirName, then downloads URL into it under the URL's last path segment. Any
        /// failure, including a locked file during deletion, leaves as a new Exception with only
        /// the original message, which the retry loop in DownloadLN catches.
        /// </summary>
        private void DeleteAndDownloadFiles(string URL, string DirName)
        {
            try
            {
                var uri = default(Uri);
                var arrPath = URL.Split('/');
                // With URL "a/b/datos.zip", NameFile is "datos.zip" and FullPath is DirName +
                // "datos.zip". DirName must end with a separator for the file to land inside the
                // folder.
                var NameFile = arrPath[arrPath.Length - 1];
                var FullPath = DirName + NameFile;
                // Every file in the folder is deleted first, including the previous archive and
                // the CSVs extracted from it, so the import later sees only the new archive's
                // contents. Subfolders are left alone, and a missing folder makes GetFiles throw.
                var list = Directory.GetFiles(DirName);
                foreach (var file in list)
                {
                    File.Delete(file);
                }

                // A malformed or relative URL makes the Uri constructor throw, and that counts as
                // a failed attempt in the caller's loop.
                uri = new Uri(URL);
                // WebClient.DownloadFile blocks until the whole response is written to FullPath;
                // the using statement disposes the client after that single call.
                using (var client = new WebClient())
                client.DownloadFile(uri, FullPath);

            }
            catch (Exception ex)
            {
                // Only the message survives; DownloadLN's retry loop stores it in respuesta.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Fetches both layout XML strings, clears DirXML, writes the non-empty layouts, then has
        /// the DAL alter LN69 and LN69B from those files. The tables are altered from the files
        /// just written, and DownloadLN's import reads the same files afterwards.
        /// </summary>
        private void DownloadLayoutConfiguration()
        {
            ConsultaConfiguracionesWS ConfigurationsWS =
                new ConsultaConfiguracionesWS();
            var XML69 = string.Empty;
            var XML69B = string.Empty;
            // Both strings are fetched before the folder is touched, so if either service call
            // throws, the existing layout files stay in place.
            XML69 = ConfigurationsWS.GetStructureVersionFileSatLocal69();
            XML69B = ConfigurationsWS.GetStructureVersionFileSatLocal69B();

            // The folder may not exist on first use, and GetFiles below would throw on a missing
            // folder.
            if (!Directory.Exists(DirXML))
            {
                Directory.CreateDirectory(DirXML);
            }
            // Old files are removed one at a time. A file that cannot be deleted is left in place
            // and the loop continues; SaveXML later overwrites it if a layout with that name
            // arrives.
            var list = Directory.GetFiles(DirXML);
            foreach (var file in list)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception) { continue; }
            }



            // An empty string from the service writes nothing for that layout.
            if (!string.IsNullOrEmpty(XML69B))
            {
                SaveXML("LN69B_Local.xml", DirXML, XML69B);
            }
            if (!string.IsNullOrEmpty(XML69))
            {
                SaveXML("LN69_Local.xml", DirXML, XML69);
            }

            // Both validations run even when a layout was not written. ValidateTableAndFields then
            // reads whatever file is at that path, and ReadXml throws if there is none.
            ValidateTableAndFields(DirXML + "LN69_Local.xml", "LN69");
            ValidateTableAndFields(DirXML + "LN69B_Local.xml", "LN69B");
        }

        /// <summary>
        /// Parses CadenaXML and saves it as DirXML + Name, so DirXML must end with a separator. Any
        /// failure is rethrown with a "SaveXML: " prefix.
        /// </summary>
        private void SaveXML(string Name, string DirXML, string CadenaXML)
        {
            try
            {
                var doc = new XmlDocument();
                // Parsing comes first, so malformed XML throws before any file is created.
                doc.LoadXml(CadenaXML);

                // Set after LoadXml, so whitespace the load has already dropped is not brought
                // back.
                doc.PreserveWhitespace = true;
                doc.Save(DirXML + Name);
            }
            catch (Exception ex)
            {
                throw new Exception("SaveXML: " + ex.Message);
            }

        }

        /// <summary>
        /// Loads a layout file into a DataSet and passes it, with the table name, to
        /// AlterTableDinamic. The layout-reading methods below expect the same file to give a
        /// "Field" table with FieldName, FieldType and FieldSize, and optionally a "Layout" table
        /// with Version.
        /// </summary>
        private void ValidateTableAndFields(string DirFileXML, string TableName)
        {
            try
            {
                var LNLayout = new DataSet();
                // DataSet.ReadXml infers tables and columns from the element structure of the
                // file; a missing or malformed file throws and is rethrown with a
                // "ValidateTableAndFields: " prefix.
                LNLayout.ReadXml(DirFileXML);

                // Runs on the DAL's current connection, which DownloadLN switches to the project
                // database when IdProject > 0.
                DownloadDAL.AlterTableDinamic(LNLayout, TableName);
            }
            catch (Exception ex)
            {
                throw new Exception("ValidateTableAndFields: " + ex.Message);
            }


        }

        /// <summary>
        /// Reads the import result from the DAL on its current connection; failures get a
        /// "ResultImport: " prefix.
        /// </summary>
        public DataTable ResultImport()
        {
            try
            {
                return DownloadDAL.GetResultImport();
            }
            catch (Exception ex)
            {

                throw new Exception("ResultImport: " + ex.Message);
            }

        }
        /// <summary>
        /// Compares log entries for the given NoControl, the key DownloadLN stores in its log
        /// entry. A new DAL object does the query, and the ConnectionString set on this class is
        /// not passed to it.
        /// </summary>
        public DataTable ResultImport2(string NoControl)
        {
            try
            {
                CLS_BitacoraControl_LN_DAL bitacoraDAL = new CLS_BitacoraControl_LN_DAL();
                return bitacoraDAL.GetPreviousVSCURRENTBitacora(NoControl);
            }
            catch (Exception ex)
            {

                throw new Exception("ResultImport2: " + ex.Message);
            }

        }
        /// <summary>
        /// Fetches the same two layouts as DownloadLayoutConfiguration but writes them to an XMLTMP
        /// folder under the current working directory and returns that folder's path. No table is
        /// altered and DirXML is not touched.
        /// </summary>
        public string Descargar_XML_Configuracion_CHK()
        {
            try
            {
                ConsultaConfiguracionesWS ConfigurationsWS =
                    new ConsultaConfiguracionesWS();
                var XML69 = string.Empty;
                var XML69B = string.Empty;
                XML69 = ConfigurationsWS.GetStructureVersionFileSatLocal69();
                // Both layouts are fetched before the temporary folder is touched, so a failing
                // service call leaves the previous files in place.
                XML69B = ConfigurationsWS.GetStructureVersionFileSatLocal69B();

                // The folder depends on the process's current directory at the time of the call;
                // the result is also kept in DirXMLTemp.
                DirXMLTemp = Directory.GetCurrentDirectory() + @"\XMLTMP\";
                if (!Directory.Exists(DirXMLTemp))
                {
                    Directory.CreateDirectory(DirXMLTemp);
                }
                // Files from an earlier call are removed first, and a file that cannot be deleted
                // is skipped.
                var list = Directory.GetFiles(DirXMLTemp);
                foreach (var file in list)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception) { continue; }
                }


                // As in DownloadLayoutConfiguration, only non-empty layouts are written. A caller
                // may find one of the two files missing from the returned folder.
                if (!string.IsNullOrEmpty(XML69B))
                {
                    SaveXML("LN69B_Local.xml", DirXMLTemp, XML69B);
                }
                if (!string.IsNullOrEmpty(XML69))
                {
                    SaveXML("LN69_Local.xml", DirXMLTemp, XML69);
                }

                // The returned path ends with a backslash, so a caller can append "LN69_Local.xml"
                // directly.
                return DirXMLTemp;

            }
            catch (Exception ex)
            {

                throw new Exception("Descargar_XML_Configuracion_CHK: " + ex.Message);
            }
        }
        /// <summary>
        /// Forwards to the DAL on its current connection; the rethrown message names the table.
        /// </summary>
        public void DropTablaLN(string TableName)
        {
            try
            {
                DownloadDAL.DropTablaLN(TableName);
            }
            catch (Exception er)
            {
                throw new Exception($"DropTablaLN {TableName}: {er.Message}");
            }
        }

        #endregion

        #region Métodos para el sistema de modelos

        /// <summary>
        /// Builds model fields from the LN69 layout file in the configured XML folder. Each usable
        /// Field row becomes a 12-part comma-separated record, and the second loop parses the
        /// records into CLS_Template_Fields stacked down the form. As a side effect,
        /// TemplateVersion69 takes the layout's version.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure69Dinamic(string OriginalConnection)
        {
            // A null or empty argument falls back to this class's connection, which after
            // DownloadLN points at the project database.
            if (string.IsNullOrEmpty(OriginalConnection))
            {
                OriginalConnection = ConnectionString;
            }


            CLS_Template_Field_Collection result = new CLS_Template_Field_Collection();
            List<string> Fields = new List<string>();
            // The configuration is read through the chosen connection only to find DirDescargaXML;
            // a null configuration makes the next ReadXml line throw NullReferenceException.
            CLS_ConfiguracionLNBAL ConfLN = new CLS_ConfiguracionLNBAL { ConnectionString = OriginalConnection };
            CLS_ConfiguracionLNInfo Conf = ConfLN.GetGeneralConfigInfo();

            //Ahora que conozco mi directorio descargo un xml y lo convierto en un elemento tipo
            //dataset
            DataSet Layout = new DataSet();
            // This is the file DownloadLayoutConfiguration writes. A missing file makes ReadXml
            // throw, and nothing in this method catches it.
            Layout.ReadXml(Conf.DirDescargaXML + "\\LN69_Local.xml");
            // Without a non-empty Field table, Fields stays empty and an empty collection is
            // returned.
            if (Layout != null && Layout.Tables.Contains("Field") && Layout.Tables["Field"].Rows.Count > 0)
            {
                //Primero compruebo si exite una versión del layout
                if (Layout != null && Layout.Tables.Contains("Layout") &&
                    Layout.Tables["Layout"].Rows.Count > 0)
                {
                    // Only the first Layout row's Version is used; without a Layout table the
                    // default version stays.
                    TemplateVersion69 = Layout.Tables["Layout"].Rows[0]["Version"].ToString();
                }
                // Each Field row is filtered first by name and then by type.
                foreach (DataRow r in Layout.Tables["Field"].Rows)
                {
                    // These eleven names get no form field. Names are compared upper-cased, so
                    // "cve_enc" is excluded as well.
                    if (r["FieldName"].ToString().ToUpper() != "CVE_ENC" &&
                        r["FieldName"].ToString().ToUpper() != "CVE_BLOQ" &&
                        r["FieldName"].ToString().ToUpper() != "FHA_ALTA" &&
                        r["FieldName"].ToString().ToUpper() != "NUM_DOC" &&
                        r["FieldName"].ToString().ToUpper() != "FHA_CAMBIO" &&
                        r["FieldName"].ToString().ToUpper() != "USUARIO" &&
                        r["FieldName"].ToString().ToUpper() != "ULTIMOUSR" &&
                        r["FieldName"].ToString().ToUpper() != "ACTUALIZADO" &&
                        r["FieldName"].ToString().ToUpper() != "NUMDOCPADRE" &&
                        r["FieldName"].ToString().ToUpper() != "BLQPADRE" &&
                        r["FieldName"].ToString().ToUpper() != "CONT_ENC"
                        )
                    {
                        // FieldType is compared upper-cased too. Only TEXTO, FECHA, BIT and NUMERO
                        // produce a record, and rows of any other type are dropped. Each record
                        // packs name, label (the same name), type, length, Hide, isMandatory,
                        // BaseField, MultiLine, Read_Only, IsEmail, DefaultValue and section, in
                        // that order.
                        if (r["FieldType"].ToString().ToUpper() == "TEXTO")
                        {
                            // A MAX size is stored as length 5000, which the width rule below caps
                            // at 500. Any other FieldSize is copied as text and must parse as an
                            // integer later, or Convert.ToInt32 throws. A comma inside FieldName
                            // or FieldSize would shift every later part.
                            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "Texto",
                                r["FieldSize"].ToString().ToUpper() == "MAX" ? "5000" : r["FieldSize"].ToString(), //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "",
                                "E"
                                ));
                        }
                        // Dates carry length 0, so Length stays unset and the width falls to 112.
                        if (r["FieldType"].ToString().ToUpper() == "FECHA")
                        {
                            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "Fecha",
                                "0", //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "",
                                "E"
                                ));
                        }
                        // BIT becomes the SINO type and is the only type read here whose default
                        // value is "0".
                        if (r["FieldType"].ToString().ToUpper() == "BIT")
                        {
                            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "SINO",
                                "0", //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "0",
                                "E"
                                ));
                        }
                        // Numbers get length 0, like dates.
                        if (r["FieldType"].ToString().ToUpper() == "NUMERO")
                        {
                            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "Numero",
                                "0", //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "",
                                "E"
                                ));
                        }
                    }
                }
            }

            // Layout rules: every field sits at x = 5, each field sits 20 below the previous one
            // starting from 5, and tab indexes step by 5.
            int Coord_Y = 5, next_Y = 20, TabIndex = 0, next_TabIndex = 5;

            // Records are parsed back in the order they were added, which is the order of the
            // layout's Field rows.
            foreach (string s in Fields)
            {
                CLS_Template_Fields Field = new CLS_Template_Fields();
                // Indexes follow the record order built above; a record with fewer than 12 parts
                // makes the indexing throw.
                string[] arrFields = s.Split(',');
                // First field: Coord_Y = 5 + 20 = 25, TabIndex 5; second: 45 and 10; third: 65 and
                // 15.
                Coord_Y += next_Y;
                TabIndex = TabIndex + next_TabIndex;
                Field.Coord_X = 5;
                Field.Coord_Y = Coord_Y;
                Field.TabIndex = TabIndex;
                // Only the exact text "Si" turns a flag on; "No" or any other text leaves it
                // false.
                Field.Hide = arrFields[4] == "Si" ? true : false;
                Field.isMandatory = arrFields[5] == "Si" ? true : false;

                Field.FieldName = arrFields[0];
                Field.Description = arrFields[1];
                // Maps the record's type word to the model's upper-case type name, and Numero also
                // clears Letter. A word outside these cases leaves FieldType unset.
                switch (arrFields[2])
                {
                    case "Texto":
                        Field.FieldType = "TEXTO";
                        break;
                    case "Clave":
                        Field.FieldType = "CLAVE";
                        break;
                    case "Numero":
                        Field.FieldType = "NUMERO";
                        Field.Letter = "";
                        break;
                    case "Fecha":
                        Field.FieldType = "FECHA";
                        break;
                    case "Archivo":
                        Field.FieldType = "ARCHIVO";
                        break;
                    case "SINO":
                        Field.FieldType = "SINO";
                        break;
                }
                // Length is set only for non-zero sizes, so date, number and SINO fields keep the
                // object's default.
                if (arrFields[3] != "0")
                {
                    Field.Length = Convert.ToInt32(arrFields[3]);
                }
                // A BaseField of "0" leaves the default in place.
                if (arrFields[6] != "0")
                {
                    Field.BaseField = Convert.ToInt32(arrFields[6]);
                }
                Field.MultiLine = arrFields[7] == "Si" ? true : false;
                Field.IsEmail = arrFields[9] == "Si" ? true : false;
                // Width is the length clamped to 112..500: 25 and 100 give 112, 300 gives 300,
                // 5000 or 8000 give 500, and 0 gives 112. Position 3 is parsed here even when it
                // is "0", so a non-numeric size throws.
                Field.Width = Convert.ToInt32(arrFields[3]) > 112 ? (Convert.ToInt32(arrFields[3]) > 500 ? 500 : Convert.ToInt32(arrFields[3])) : 112;
                Field.Read_Only = arrFields[8] == "Si" ? true : false;
                Field.DefaultValue = arrFields[10]; // No tiene formato
                // Section E or D sets SectionType and ActualizaChecka; any other value leaves both
                // at their defaults. Every record built in this class uses E.
                if (arrFields[11] == "E")
                {
                    Field.SectionType = 'E';
                    Field.ActualizaChecka = true;
                }
                else if (arrFields[11] == "D")
                {
                    Field.SectionType = 'D';
                    Field.ActualizaChecka = true;
                }
                // Fields are added in record order, which also fixes their Coord_Y and TabIndex.
                result.Add(Field);
            }
            return result;
        }
        /// <summary>
        /// Returns a fixed LN69 field list, which GetBookStructure69 uses when CHK is true instead
        /// of reading the layout file. The records use the same 12-part format and the same
        /// conversion loop as the layout-reading version, so a format change has to be made in
        /// both.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure69()
        {
            CLS_Template_Field_Collection result = new CLS_Template_Field_Collection();
            #region Campos hard coded
            /*
             * NOTA: Debe ser identico que la tabla temporal de consulta de 
             * catálogo de artículos 69. Hasta el momento el dejan fijo.
             */
            List<string> Fields = new List<string>();
            // Campo de Texto
            // @FieldName + "," + @Description + "," + @FieldType + "," + @Length + "," +   @Hide + "," + @isMandatory + "," + @BaseField + "," + @MultiLine + "," + @Read_Only + "," + @IsEmail + "," + @DefaultValue + "," + @Section
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "RFC", //0 
                    "RFC",
                    "Texto",
                    "25", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            // Length 8000 is kept as Length, but the width is capped at 500.
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Nombre", //0 
                    "Nombre",
                    "Texto",
                    "8000", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Tipo", //0 
                    "Tipo",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Persona", //0 
                    "Persona",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            // The date-like names around here are typed Texto with length 100, so they are kept as
            // text; FechaInicialCorregida and FechaEliminacion below are the Fecha fields.
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FechaIni", //0 
                    "FechaIni",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FechaPub", //0 
                    "FechaPub",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));


            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Monto", //0 
                    "Monto",
                    "Texto",
                    "8000", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Motivo", //0 
                    "Motivo",
                    "Texto",
                    "8000", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "EntidadFederativa", //0 
                    "EntidadFederativa",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            // Warning is SINO with an empty default, while Eliminado and Descargado below use "0".
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Warning", //0 
                    "Warning",
                    "SINO",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));


            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "ValorOriginal", //0 
                    "ValorOriginal",
                    "Texto",
                    "8000", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));


            // A Fecha record with length "0" leaves Length unset and gets width 112.
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FechaInicialCorregida", //0 
                    "FechaInicialCorregida",
                    "Fecha",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FHA_CAMBIO_SAT", //0 
                    "FHA_CAMBIO_SAT", //Nombre como se visualizara en el formulario 'Modelos'
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FHA_CAMBIO_DOC", //0 
                    "FHA_CAMBIO_DOC", //Nombre como se visualizara en el formulario 'Modelos'
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Eliminado", //0 
                    "Eliminado",
                    "SINO",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "0",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FechaEliminacion", //0 
                    "FechaEliminacion",
                    "Fecha",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Descargado", //0 
                    "Descargado",
                    "SINO",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "0",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "SubTipo", //0 
                    "SubTipo",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FechaCancelacionCSD", //0 
                    "FechaCancelacionCSD",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "AdministracionCancelacion", //0 
                    "AdministracionCancelacion",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Ejercicio", //0 
                    "Ejercicio",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Periodo", //0 
                    "Periodo",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "EstaEnConcentrado", //0 
                    "EstaEnConcentrado",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            #endregion
            #region Se convierten los datos anteriores a campos de tipo de Modelo 'CLS_Template_Field'
            // The same conversion as in GetFieldCollectionStructure69Dinamic: RFC, the first
            // record, lands at Coord_Y 25 with TabIndex 5, and its length of 25 gives width 112.
            int Coord_Y = 5, next_Y = 20, TabIndex = 0, next_TabIndex = 5;
            foreach (string s in Fields)
            {
                CLS_Template_Fields Field = new CLS_Template_Fields();
                string[] arrFields = s.Split(',');
                Coord_Y += next_Y;
                TabIndex = TabIndex + next_TabIndex;
                Field.Coord_X = 5;
                Field.Coord_Y = Coord_Y;
                Field.TabIndex = TabIndex;
                Field.Hide = arrFields[4] == "Si" ? true : false;
                Field.isMandatory = arrFields[5] == "Si" ? true : false;

                Field.FieldName = arrFields[0];
                Field.Description = arrFields[1];
                switch (arrFields[2])
                {
                    case "Texto":
                        Field.FieldType = "TEXTO";
                        break;
                    case "Clave":
                        Field.FieldType = "CLAVE";
                        break;
                    case "Numero":
                        Field.FieldType = "NUMERO";
                        Field.Letter = "";
                        break;
                    case "Fecha":
                        Field.FieldType = "FECHA";
                        break;
                    case "Archivo":
                        Field.FieldType = "ARCHIVO";
                        break;
                    case "SINO":
                        Field.FieldType = "SINO";
                        break;
                }
                if (arrFields[3] != "0")
                {
                    Field.Length = Convert.ToInt32(arrFields[3]);
                }
                if (arrFields[6] != "0")
                {
                    Field.BaseField = Convert.ToInt32(arrFields[6]);
                }
                Field.MultiLine = arrFields[7] == "Si" ? true : false;
                Field.IsEmail = arrFields[9] == "Si" ? true : false;
                Field.Width = Convert.ToInt32(arrFields[3]) > 112 ? (Convert.ToInt32(arrFields[3]) > 500 ? 500 : Convert.ToInt32(arrFields[3])) : 112;
                Field.Read_Only = arrFields[8] == "Si" ? true : false;
                Field.DefaultValue = arrFields[10]; // No tiene formato
                if (arrFields[11] == "E")
                {
                    Field.SectionType = 'E';
                    Field.ActualizaChecka = true;
                }
                else if (arrFields[11] == "D")
                {
                    Field.SectionType = 'D';
                    Field.ActualizaChecka = true;
                }
                result.Add(Field);
            }
            #endregion
            return result;
        }
        /// <summary>
        /// Crea la estructura del libro para insertar el rfc generados por la lorvavex en un modelo 
        /// del sistema de modelos.
        /// </summary>
        /// <returns></returns>
        public CLS_BookStructure GetBookStructure69(string AssemblyName, string OriginalConnection = "")
        {
            // Descripción de libro
            string Description = "Tabla para almacenar RFC del Articulo 69 que se descargaran del servidor de LORVAVEX.";
            // Objeto de libro
            CLS_BookInfo BookInfo = new CLS_BookInfo
            {
                ActualFolio = 1,
                InitialFolio = 1,
                LastUser = gUsuario.Login,
                Name = BookNameLN69,
                Description = "Tabla para almacenar RFC del Articulo 69 que se descargaran del servidor de LORVAVEX.",
                HeaderTableName = BookNameLN69,
                Status = CLS_BookInfo.eStatus.A
            };
            // The template's description is the book name.
            CLS_Template Template = new CLS_Template { Description = BookNameLN69 };
            // The fields are built before the version is read on the next line. The layout-reading
            // path may replace TemplateVersion69, so swapping the two lines would report the old
            // version. With CHK true, the version is whatever the field holds at that moment.
            Template.Fields = CHK ? GetFieldCollectionStructure69() : GetFieldCollectionStructure69Dinamic(OriginalConnection);
            Template.Version = TemplateVersion69;
            // AssemblyName and the description text go straight into the structure; BookInfo
            // starts both folios at 1 and takes LastUser from the logged-in user's login.
            return new CLS_BookStructure(AssemblyName, BookInfo, Description, Template);
        }
        /// <summary>
        /// Same steps as GetFieldCollectionStructure69Dinamic, but it reads LN69B_Local.xml and
        /// updates TemplateVersion69B.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure69BDinamic(string OriginalConnection)
        {
            if (string.IsNullOrEmpty(OriginalConnection))
            {
                OriginalConnection = ConnectionString;
            }


            CLS_Template_Field_Collection result = new CLS_Template_Field_Collection();
            List<string> Fields = new List<string>();
            CLS_ConfiguracionLNBAL ConfLN = new CLS_ConfiguracionLNBAL { ConnectionString = OriginalConnection };
            CLS_ConfiguracionLNInfo Conf = ConfLN.GetGeneralConfigInfo();


            //Ahora que conozco mi directorio descargo un xml y lo convierto en un elemento tipo
            //dataset
            DataSet Layout = new DataSet();
            // Reads the LN69B layout written by DownloadLayoutConfiguration; a missing file makes
            // ReadXml throw.
            Layout.ReadXml(Conf.DirDescargaXML + "\\LN69B_Local.xml");
            if (Layout != null && Layout.Tables.Contains("Field") && Layout.Tables["Field"].Rows.Count > 0)
            {
                //Primero compruebo si exite una versión del layout
                if (Layout != null && Layout.Tables.Contains("Layout") &&
                    Layout.Tables["Layout"].Rows.Count > 0)
                {
                    // Replaces the LN69B version for this instance, and GetBookStructure69B reads
                    // it right after this method returns.
                    TemplateVersion69B = Layout.Tables["Layout"].Rows[0]["Version"].ToString();
                }
                foreach (DataRow r in Layout.Tables["Field"].Rows)
                {
                    // The same eleven excluded names as the LN69 reader, also compared
                    // upper-cased.
                    if (r["FieldName"].ToString().ToUpper() != "CVE_ENC" &&
                        r["FieldName"].ToString().ToUpper() != "CVE_BLOQ" &&
                        r["FieldName"].ToString().ToUpper() != "FHA_ALTA" &&
                        r["FieldName"].ToString().ToUpper() != "NUM_DOC" &&
                        r["FieldName"].ToString().ToUpper() != "FHA_CAMBIO" &&
                        r["FieldName"].ToString().ToUpper() != "USUARIO" &&
                        r["FieldName"].ToString().ToUpper() != "ULTIMOUSR" &&
                        r["FieldName"].ToString().ToUpper() != "ACTUALIZADO" &&
                        r["FieldName"].ToString().ToUpper() != "NUMDOCPADRE" &&
                        r["FieldName"].ToString().ToUpper() != "BLQPADRE" &&
                        r["FieldName"].ToString().ToUpper() != "CONT_ENC"
                        )
                    {
                        // The same type handling as the LN69 reader: only TEXTO, FECHA, BIT and
                        // NUMERO produce records, and MAX becomes 5000.
                        if (r["FieldType"].ToString().ToUpper() == "TEXTO")
                        {
                            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "Texto",
                                r["FieldSize"].ToString().ToUpper() == "MAX" ? "5000" : r["FieldSize"].ToString(), //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "",
                                "E"
                                ));
                        }
                        if (r["FieldType"].ToString().ToUpper() == "FECHA")
                        {
                            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "Fecha",
                                "0", //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "",
                                "E"
                                ));
                        }
                        if (r["FieldType"].ToString().ToUpper() == "BIT")
                        {
                            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "SINO",
                                "0", //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "0",
                                "E"
                                ));
                        }
                        if (r["FieldType"].ToString().ToUpper() == "NUMERO")
                        {
                            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "Numero",
                                "0", //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "",
                                "E"
                                ));
                        }
                    }
                }
            }

            // The same layout and parsing as the LN69 reader; the first field lands at Coord_Y 25
            // with TabIndex 5.
            int Coord_Y = 5, next_Y = 20, TabIndex = 0, next_TabIndex = 5;

            foreach (string s in Fields)
            {
                CLS_Template_Fields Field = new CLS_Template_Fields();
                string[] arrFields = s.Split(',');
                Coord_Y += next_Y;
                TabIndex = TabIndex + next_TabIndex;
                Field.Coord_X = 5;
                Field.Coord_Y = Coord_Y;
                Field.TabIndex = TabIndex;
                Field.Hide = arrFields[4] == "Si" ? true : false;
                Field.isMandatory = arrFields[5] == "Si" ? true : false;

                Field.FieldName = arrFields[0];
                Field.Description = arrFields[1];
                switch (arrFields[2])
                {
                    case "Texto":
                        Field.FieldType = "TEXTO";
                        break;
                    case "Clave":
                        Field.FieldType = "CLAVE";
                        break;
                    case "Numero":
                        Field.FieldType = "NUMERO";
                        Field.Letter = "";
                        break;
                    case "Fecha":
                        Field.FieldType = "FECHA";
                        break;
                    case "Archivo":
                        Field.FieldType = "ARCHIVO";
                        break;
                    case "SINO":
                        // The SINO type comes from BIT rows in the layout.
                        Field.FieldType = "SINO";
                        break;
                }
                if (arrFields[3] != "0")
                {
                    Field.Length = Convert.ToInt32(arrFields[3]);
                }
                if (arrFields[6] != "0")
                {
                    Field.BaseField = Convert.ToInt32(arrFields[6]);
                }
                Field.MultiLine = arrFields[7] == "Si" ? true : false;
                Field.IsEmail = arrFields[9] == "Si" ? true : false;
                // The width clamp to 112..500 is the same as elsewhere; a MAX column (5000) gets
                // 500.
                Field.Width = Convert.ToInt32(arrFields[3]) > 112 ? (Convert.ToInt32(arrFields[3]) > 500 ? 500 : Convert.ToInt32(arrFields[3])) : 112;
                Field.Read_Only = arrFields[8] == "Si" ? true : false;
                Field.DefaultValue = arrFields[10]; // No tiene formato
                if (arrFields[11] == "E")
                {
                    Field.SectionType = 'E';
                    Field.ActualizaChecka = true;
                }
                else if (arrFields[11] == "D")
                {
                    Field.SectionType = 'D';
                    Field.ActualizaChecka = true;
                }
                result.Add(Field);
            }
            return result;
        }
        /// <summary>
        /// A third copy of the layout reader, for LN69BBis_Local.xml and TemplateVersion69BBis. The
        /// list variable has a different name, but the records and parsing match the other two
        /// readers.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure69BBisDinamic(string OriginalConnection)
        {
            if (string.IsNullOrEmpty(OriginalConnection))
            {
                OriginalConnection = ConnectionString;
            }


            CLS_Template_Field_Collection result = new CLS_Template_Field_Collection();
            // It holds the 12-part records built from the layout's Field rows before they are
            // parsed.
            List<string> listaFields = new List<string>();
            CLS_ConfiguracionLNBAL ConfLN = new CLS_ConfiguracionLNBAL { ConnectionString = OriginalConnection };
            CLS_ConfiguracionLNInfo Conf = ConfLN.GetGeneralConfigInfo();

            //Ahora que conozco mi directorio descargo un xml y lo convierto en un elemento tipo
            //dataset
            DataSet Layout = new DataSet();
            // This layout file is only read here. DownloadLayoutConfiguration and
            // Descargar_XML_Configuracion_CHK write only the LN69 and LN69B files, so this one
            // must already exist in the configured folder or ReadXml throws.
            Layout.ReadXml(Conf.DirDescargaXML + "\\LN69BBis_Local.xml");
            if (Layout != null && Layout.Tables.Contains("Field") && Layout.Tables["Field"].Rows.Count > 0)
            {
                //Primero compruebo si exite una versión del layout
                if (Layout != null && Layout.Tables.Contains("Layout") &&
                    Layout.Tables["Layout"].Rows.Count > 0)
                {
                    // GetBookStructure69BBis reads this after the method returns.
                    TemplateVersion69BBis = Layout.Tables["Layout"].Rows[0]["Version"].ToString();
                }
                foreach (DataRow r in Layout.Tables["Field"].Rows)
                {
                    // The same eleven excluded names, compared upper-cased.
                    if (r["FieldName"].ToString().ToUpper() != "CVE_ENC" &&
                        r["FieldName"].ToString().ToUpper() != "CVE_BLOQ" &&
                        r["FieldName"].ToString().ToUpper() != "FHA_ALTA" &&
                        r["FieldName"].ToString().ToUpper() != "NUM_DOC" &&
                        r["FieldName"].ToString().ToUpper() != "FHA_CAMBIO" &&
                        r["FieldName"].ToString().ToUpper() != "USUARIO" &&
                        r["FieldName"].ToString().ToUpper() != "ULTIMOUSR" &&
                        r["FieldName"].ToString().ToUpper() != "ACTUALIZADO" &&
                        r["FieldName"].ToString().ToUpper() != "NUMDOCPADRE" &&
                        r["FieldName"].ToString().ToUpper() != "BLQPADRE" &&
                        r["FieldName"].ToString().ToUpper() != "CONT_ENC"
                        )
                    {
                        if (r["FieldType"].ToString().ToUpper() == "TEXTO")
                        {
                            // MAX becomes 5000 here as well, and a non-numeric FieldSize throws
                            // later in Convert.ToInt32.
                            listaFields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "Texto",
                                r["FieldSize"].ToString().ToUpper() == "MAX" ? "5000" : r["FieldSize"].ToString(), //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "",
                                "E"
                                ));
                        }
                        if (r["FieldType"].ToString().ToUpper() == "FECHA")
                        {
                            listaFields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "Fecha",
                                "0", //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "",
                                "E"
                                ));
                        }
                        if (r["FieldType"].ToString().ToUpper() == "BIT")
                        {
                            listaFields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "SINO",
                                "0", //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "0",
                                "E"
                                ));
                        }
                        if (r["FieldType"].ToString().ToUpper() == "NUMERO")
                        {
                            listaFields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                r["FieldName"].ToString(), //0 
                                r["FieldName"].ToString(),
                                "Numero",
                                "0", //3
                                "No",
                                "No",
                                "0",
                                "No",
                                "No",
                                "No",
                                "",
                                "E"
                                ));
                        }
                    }
                }
            }

            // The same stacking rules: x = 5, y from 25 in steps of 20, and TabIndex from 5 in
            // steps of 5.
            int Coord_Y = 5, next_Y = 20, TabIndex = 0, next_TabIndex = 5;

            foreach (string s in listaFields)
            {
                CLS_Template_Fields Field = new CLS_Template_Fields();
                string[] arrFields = s.Split(',');
                Coord_Y += next_Y;
                TabIndex = TabIndex + next_TabIndex;
                Field.Coord_X = 5;
                Field.Coord_Y = Coord_Y;
                Field.TabIndex = TabIndex;
                Field.Hide = arrFields[4] == "Si" ? true : false;
                Field.isMandatory = arrFields[5] == "Si" ? true : false;

                Field.FieldName = arrFields[0];
                Field.Description = arrFields[1];
                switch (arrFields[2])
                {
                    case "Texto":
                        Field.FieldType = "TEXTO";
                        break;
                    case "Clave":
                        Field.FieldType = "CLAVE";
                        break;
                    case "Numero":
                        Field.FieldType = "NUMERO";
                        Field.Letter = "";
                        break;
                    case "Fecha":
                        Field.FieldType = "FECHA";
                        break;
                    case "Archivo":
                        Field.FieldType = "ARCHIVO";
                        break;
                    case "SINO":
                        Field.FieldType = "SINO";
                        break;
                }
                if (arrFields[3] != "0")
                {
                    Field.Length = Convert.ToInt32(arrFields[3]);
                }
                if (arrFields[6] != "0")
                {
                    Field.BaseField = Convert.ToInt32(arrFields[6]);
                }
                Field.MultiLine = arrFields[7] == "Si" ? true : false;
                Field.IsEmail = arrFields[9] == "Si" ? true : false;
                // Width is clamped to 112..500 as in the other builders.
                Field.Width = Convert.ToInt32(arrFields[3]) > 112 ? (Convert.ToInt32(arrFields[3]) > 500 ? 500 : Convert.ToInt32(arrFields[3])) : 112;
                Field.Read_Only = arrFields[8] == "Si" ? true : false;
                Field.DefaultValue = arrFields[10]; // No tiene formato
                if (arrFields[11] == "E")
                {
                    Field.SectionType = 'E';
                    Field.ActualizaChecka = true;
                }
                else if (arrFields[11] == "D")
                {
                    Field.SectionType = 'D';
                    Field.ActualizaChecka = true;
                }
                result.Add(Field);
            }
            return result;
        }
        /// <summary>
        /// A fixed LN69B list, used when CHK is true. It includes FechaSATPresuntoConFormato and
        /// FechaSATDesvirtuadoConFormato, the same column names UpdateFormatDates fills.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure69B()
        {
            CLS_Template_Field_Collection result = new CLS_Template_Field_Collection();
            #region Campos hard coded
            /*
             * NOTA: Debe ser identico que la tabla temporal de consulta de 
             * catálogo de artículos 69. Hasta el momento el dejan fijo.
             */
            List<string> Fields = new List<string>();
            // Campo de Texto
            // @FieldName + "," + @Description + "," + @FieldType + "," + @Length + "," +   @Hide + "," + @isMandatory + "," + @BaseField + "," + @MultiLine + "," + @Read_Only + "," + @IsEmail + "," + @DefaultValue + "," + @Section
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "RFC", //0 
                    "RFC",
                    "Texto",
                    "25", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Nombre", //0 
                    "Nombre",
                    "Texto",
                    "8000", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Tipo", //0 
                    "Tipo",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            // From here the Info and fha text columns mostly have length 500, which also gives
            // width 500.
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Infosatpresunto", //0 
                    "Infosatpresunto",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Infodofpresunto", //0 
                    "Infodofpresunto",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Infodesvirtuaron", //0 
                    "Infodesvirtuaron",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Infodefinitivo", //0 
                    "Infodefinitivo",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "fhasatpresunto", //0 
                    "fhasatpresunto",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "fhadofpresunto", //0 
                    "fhadofpresunto",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "fhasatdesvirtuaron", //0 
                    "fhasatdesvirtuaron",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "fhadofdesvirtuaron", //0 
                    "fhadofdesvirtuaron",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "fhasatdefinitivos", //0 
                    "fhasatdefinitivos",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "fhadofdefinitivos", //0 
                    "fhadofdefinitivos",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Infosentenciafavorable", //0 
                    "Infosentenciafavorable",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "fhasatsentenciafavorable", //0 
                    "fhasatsentenciafavorable",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Infosentenciafavorable2", //0 
                    "Infosentenciafavorable2",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "fhadofsentenciafavorable", //0 
                    "fhadofsentenciafavorable",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Warning", //0 
                    "Warning",
                    "SINO",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));


            // Unlike the LN69 list, ValorOriginal here carries DefaultValue "0".
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "ValorOriginal", //0 
                    "ValorOriginal",
                    "Texto",
                    "8000", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "0",
                    "E"  //11
                    ));


            // FechaSATPresuntoCorregida is a Fecha field, so it gets length 0 and width 112.
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FechaSATPresuntoCorregida", //0 
                    "FechaSATPresuntoCorregida",
                    "Fecha",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FHA_CAMBIO_SAT", //0 
                    "FHA_CAMBIO_SAT", //Nombre como se visualizara en el formulario 'Modelos'
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FHA_CAMBIO_DOC", //0 
                    "FHA_CAMBIO_DOC", //Nombre como se visualizara en el formulario 'Modelos'
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Descargado", //0 
                    "Descargado",
                    "SINO",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "0",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Eliminado", //0 
                    "Eliminado",
                    "SINO",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "0",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "InfodesvirtuaronDOF", //0 
                    "InfodesvirtuaronDOF",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "InfodefinitivoDOF", //0 
                    "InfodefinitivoDOF",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "SubTipo", //0 
                    "SubTipo",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            // The two ConFormato columns are Fecha fields, and UpdateFormatDates writes formatted
            // dates into columns of these names.
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FechaSATPresuntoConFormato", //0 
                    "FechaSATPresuntoConFormato",
                    "Fecha",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FechaSATDesvirtuadoConFormato", //0 
                    "FechaSATDesvirtuadoConFormato",
                    "Fecha",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            #endregion
            #region Se convierten los datos anteriores a campos de tipo de Modelo 'CLS_Template_Field'
            // The same conversion loop as the other builders; the last record sits lowest on the
            // form and has the highest TabIndex.
            int Coord_Y = 5, next_Y = 20, TabIndex = 0, next_TabIndex = 5;
            foreach (string s in Fields)
            {
                CLS_Template_Fields Field = new CLS_Template_Fields();
                string[] arrFields = s.Split(',');
                Coord_Y += next_Y;
                TabIndex = TabIndex + next_TabIndex;
                Field.Coord_X = 5;
                Field.Coord_Y = Coord_Y;
                Field.TabIndex = TabIndex;
                Field.Hide = arrFields[4] == "Si" ? true : false;
                Field.isMandatory = arrFields[5] == "Si" ? true : false;

                Field.FieldName = arrFields[0];
                Field.Description = arrFields[1];
                switch (arrFields[2])
                {
                    case "Texto":
                        Field.FieldType = "TEXTO";
                        break;
                    case "Clave":
                        Field.FieldType = "CLAVE";
                        break;
                    case "Numero":
                        Field.FieldType = "NUMERO";
                        Field.Letter = "";
                        break;
                    case "Fecha":
                        Field.FieldType = "FECHA";
                        break;
                    case "Archivo":
                        Field.FieldType = "ARCHIVO";
                        break;
                    case "SINO":
                        Field.FieldType = "SINO";
                        break;
                }
                if (arrFields[3] != "0")
                {
                    Field.Length = Convert.ToInt32(arrFields[3]);
                }
                if (arrFields[6] != "0")
                {
                    Field.BaseField = Convert.ToInt32(arrFields[6]);
                }
                Field.MultiLine = arrFields[7] == "Si" ? true : false;
                Field.IsEmail = arrFields[9] == "Si" ? true : false;
                Field.Width = Convert.ToInt32(arrFields[3]) > 112 ? (Convert.ToInt32(arrFields[3]) > 500 ? 500 : Convert.ToInt32(arrFields[3])) : 112;
                Field.Read_Only = arrFields[8] == "Si" ? true : false;
                Field.DefaultValue = arrFields[10]; // No tiene formato
                if (arrFields[11] == "E")
                {
                    Field.SectionType = 'E';
                    Field.ActualizaChecka = true;
                }
                else if (arrFields[11] == "D")
                {
                    Field.SectionType = 'D';
                    Field.ActualizaChecka = true;
                }
                result.Add(Field);
            }
            #endregion
            return result;
        }
        /// <summary>
        /// A fixed LN69BBis list, used by GetBookStructure69BBis when CHK is true.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure69BBis()
        {
            CLS_Template_Field_Collection result = new CLS_Template_Field_Collection();
            #region Campos hard coded
            /*
             * NOTA: Debe ser identico que la tabla temporal de consulta de 
             * catálogo de artículos 69. Hasta el momento el dejan fijo.
             */
            List<string> Fields = new List<string>();
            // Campo de Texto
            // @FieldName + "," + @Description + "," + @FieldType + "," + @Length + "," +   @Hide + "," + @isMandatory + "," + @BaseField + "," + @MultiLine + "," + @Read_Only + "," + @IsEmail + "," + @DefaultValue + "," + @Section
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "RFC", //0 
                    "RFC",
                    "Texto",
                    "25", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Nombre", //0 
                    "Nombre",
                    "Texto",
                    "8000", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Tipo", //0 
                    "Tipo",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            // The column name and the label differ in this record and the next three: the form
            // shows Infosatpresunto for NumYFechaOficioGlobalDefinitivoSAT, and the other three
            // follow the same pattern.
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "NumYFechaOficioGlobalDefinitivoSAT", //0 
                    "Infosatpresunto",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "NumYFechaOficioGlobalDefinitivoDOF", //0 
                    "Infodofpresunto",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));


            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FechaPubSATDefinitivo", //0 
                    "fhasatpresunto",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FechaPubDOFDefinitivo", //0 
                    "fhadofpresunto",
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Warning", //0 
                    "Warning",
                    "SINO",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));


            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "ValorOriginal", //0 
                    "ValorOriginal",
                    "Texto",
                    "8000", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "0",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FHA_CAMBIO_SAT", //0 
                    "FHA_CAMBIO_SAT", //Nombre como se visualizara en el formulario 'Modelos'
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "FHA_CAMBIO_DOC", //0 
                    "FHA_CAMBIO_DOC", //Nombre como se visualizara en el formulario 'Modelos'
                    "Texto",
                    "500", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));

            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Descargado", //0 
                    "Descargado",
                    "SINO",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "0",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "Eliminado", //0 
                    "Eliminado",
                    "SINO",
                    "0", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "0",
                    "E"  //11
                    ));
            Fields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                    "SubTipo", //0 
                    "SubTipo",
                    "Texto",
                    "100", //3
                    "No",
                    "No",
                    "0",
                    "No",
                    "No",
                    "No",
                    "",
                    "E"  //11
                    ));
            #endregion
            #region Se convierten los datos anteriores a campos de tipo de Modelo 'CLS_Template_Field'
            // The same conversion loop as the other builders.
            int Coord_Y = 5, next_Y = 20, TabIndex = 0, next_TabIndex = 5;
            foreach (string s in Fields)
            {
                CLS_Template_Fields Field = new CLS_Template_Fields();
                string[] arrFields = s.Split(',');
                Coord_Y += next_Y;
                TabIndex = TabIndex + next_TabIndex;
                Field.Coord_X = 5;
                Field.Coord_Y = Coord_Y;
                Field.TabIndex = TabIndex;
                Field.Hide = arrFields[4] == "Si" ? true : false;
                Field.isMandatory = arrFields[5] == "Si" ? true : false;

                Field.FieldName = arrFields[0];
                Field.Description = arrFields[1];
                switch (arrFields[2])
                {
                    case "Texto":
                        Field.FieldType = "TEXTO";
                        break;
                    case "Clave":
                        Field.FieldType = "CLAVE";
                        break;
                    case "Numero":
                        Field.FieldType = "NUMERO";
                        Field.Letter = "";
                        break;
                    case "Fecha":
                        Field.FieldType = "FECHA";
                        break;
                    case "Archivo":
                        Field.FieldType = "ARCHIVO";
                        break;
                    case "SINO":
                        Field.FieldType = "SINO";
                        break;
                }
                if (arrFields[3] != "0")
                {
                    Field.Length = Convert.ToInt32(arrFields[3]);
                }
                if (arrFields[6] != "0")
                {
                    Field.BaseField = Convert.ToInt32(arrFields[6]);
                }
                Field.MultiLine = arrFields[7] == "Si" ? true : false;
                Field.IsEmail = arrFields[9] == "Si" ? true : false;
                Field.Width = Convert.ToInt32(arrFields[3]) > 112 ? (Convert.ToInt32(arrFields[3]) > 500 ? 500 : Convert.ToInt32(arrFields[3])) : 112;
                Field.Read_Only = arrFields[8] == "Si" ? true : false;
                Field.DefaultValue = arrFields[10]; // No tiene formato
                if (arrFields[11] == "E")
                {
                    Field.SectionType = 'E';
                    Field.ActualizaChecka = true;
                }
                else if (arrFields[11] == "D")
                {
                    Field.SectionType = 'D';
                    Field.ActualizaChecka = true;
                }
                result.Add(Field);
            }
            #endregion
            return result;
        }

        /// <summary>
        /// Crea la estructura del libro para insertar el rfc que viene en el 69b
        /// Genrados por la lorvavex en un modelo del sistema de modelos.
        /// </summary>
        /// <returns></returns>
        public CLS_BookStructure GetBookStructure69B(string AssemblyName, string OriginalConnection = "")
        {
            // Descripción de libro
            string Description = "Tabla para almacenar RFC del Articulo 69B que se descargaran del servidor de LORVAVEX.";
            // Objeto de libro
            CLS_BookInfo BookInfo = new CLS_BookInfo
            {
                ActualFolio = 1,
                InitialFolio = 1,
                LastUser = gUsuario.Login,
                Name = BookNameLN69B,
                Description = "Tabla para almacenar RFC del Articulo 69B que se descargaran del servidor de LORVAVEX.",
                HeaderTableName = BookNameLN69B,
                Status = CLS_BookInfo.eStatus.A
            };
            // Built the same way as in GetBookStructure69, for the LN69B book.
            CLS_Template Template = new CLS_Template();
            Template.Description = BookNameLN69B;
            // The fields come before the version for the same reason as in GetBookStructure69: the
            // layout-reading path may update TemplateVersion69B first.
            Template.Fields = CHK ? GetFieldCollectionStructure69B() : GetFieldCollectionStructure69BDinamic(OriginalConnection);
            Template.Version = TemplateVersion69B;
            return new CLS_BookStructure(AssemblyName, BookInfo, Description, Template);
        }
        /// <summary>
        /// Crea la estructura del libro para insertar el rfc que viene en el 69b bis
        /// Genrados por la lorvavex en un modelo del sistema de modelos.
        /// </summary>
        /// <returns></returns>
        public CLS_BookStructure GetBookStructure69BBis(string AssemblyName, string OriginalConnection = "")
        {
            // Descripción de libro
            string Description = "Tabla para almacenar RFC del Articulo 69B Bis que se descargaran del servidor de LORVAVEX.";
            // Objeto de libro
            CLS_BookInfo BookInfo = new CLS_BookInfo
            {
                ActualFolio = 1,
                InitialFolio = 1,
                LastUser = gUsuario.Login,
                Name = BookNameLN69BBis,
                Description = "Tabla para almacenar RFC del Articulo 69B Bis que se descargaran del servidor de LORVAVEX.",
                HeaderTableName = BookNameLN69BBis,
                Status = CLS_BookInfo.eStatus.A
            };
            // Built the same way as the other two book structures, for the LN69BBis book.
            CLS_Template Template = new CLS_Template();
            Template.Description = BookNameLN69BBis;
            // The fields are read before the version, so a layout read can update
            // TemplateVersion69BBis first.
            Template.Fields = CHK ? GetFieldCollectionStructure69BBis() : GetFieldCollectionStructure69BBisDinamic(OriginalConnection);
            Template.Version = TemplateVersion69BBis;
            return new CLS_BookStructure(AssemblyName, BookInfo, Description, Template);
        }

        #endregion

        #region Validar Datos RFC de 69B
        /// <summary>
        /// Fills the formatted 69B date columns. It reads the raw rows, formats two text dates per
        /// row, bulk-inserts the result into "#RFCarticulo69BInfoSAT" and runs the update. In SQL
        /// Server a # table is visible only to the session that created it, so one open connection
        /// is passed to every step. The parameter hides the ConnectionString property, so only the
        /// caller's string is used here.
        /// </summary>
        public void UpdateFormatDates(string ConnectionString)
        {
            // A failure of a single row's dates is skipped; any other failure reaches the caller.
            // The finally block still closes the connection.
            var SqlConnection = new SqlConnection(ConnectionString);
            try
            {
                // Opened once here and closed in the finally block.
                SqlConnection.Open();
                var Articulo69BBAL = new CLS_Articulo69B_BAL();
                // A separate DAL object is used only for BulkIns, which receives the open
                // connection directly.
                var downloadDAL = new CLS_DownloadDAL();
                var Dates = Articulo69BBAL.GetDatesSAT(SqlConnection);
                // A null table or an empty one skips the rest; the connection is still closed.
                if (Dates?.Rows.Count > 0)
                {
                    // The temp table is created before the rows are processed and before BulkIns
                    // writes into it.
                    Articulo69BBAL.CreateTableTempRFCarticulo69BInfoSAT(SqlConnection);
                    // Each row's two text dates are formatted into the ConFormato columns of the
                    // same in-memory row.
                    foreach (DataRow item in Dates.Rows)
                    {
                        try
                        {
                            Funciones.Funciones _Funciones = new Funciones.Funciones();
                            // If this call throws, the row keeps its previous
                            // FechaSATPresuntoConFormato value and its second date is skipped,
                            // because the catch below drops the rest of that row.
                            string date = _Funciones.GetDateFormattedByInfoSAT(item["InfoSATPresunto"].ToString());
                            // Reset to null first, so an empty formatted result stores null.
                            item["FechaSATPresuntoConFormato"] = DBNull.Value;
                            if (!String.IsNullOrEmpty(date))
                            {
                                item["FechaSATPresuntoConFormato"] = date;
                            }
                            // The second date follows the same pattern, from the infoDesvirtuaron
                            // text to FechaSATDesvirtuadoConFormato.
                            date = _Funciones.GetDateFormattedByInfoSAT(item["infoDesvirtuaron"].ToString());
                            item["FechaSATDesvirtuadoConFormato"] = DBNull.Value;
                            if (!String.IsNullOrEmpty(date))
                            {
                                item["FechaSATDesvirtuadoConFormato"] = date;
                            }
                        }
                        catch { }
                    }
                    // Creamos los dataset para inserción masiva
                    var ds = Articulo69BBAL.CreateInfoSATFieldsDS();

                    // The two raw text columns are removed only after formatting, so BulkIns does
                    // not send them.
                    Dates.Columns.Remove(Dates.Columns["InfoSATPresunto"]);
                    Dates.Columns.Remove(Dates.Columns["infoDesvirtuaron"]);

                    // The rows go into the temp table over the same open connection that created
                    // it.
                    downloadDAL.BulkIns(Dates, "#RFCarticulo69BInfoSAT", ds, SqlConnection);
                    // Runs after the bulk insert, on the same session, so the update can read the
                    // rows in the temp table.
                    Articulo69BBAL.UpdateInfoSATDates(SqlConnection);
                }

            }
            catch (Exception ex)
            {
                // Callers get a message starting with "UpdateFormatDates: "; a failure inside a
                // single row's formatting never reaches this point.
                throw new Exception("UpdateFormatDates: " + ex.Message);
            }
            finally
            {
                // Close runs whether or not an exception occurred, which also drops the session's
                // temp table.
                SqlConnection.Close();
            }
        }
        #endregion
    }
}
