/*
 * Loads and saves the one live SATBrowserConfig record as a CLS_GeneralConfig_Info, and hides
 * records by negating their NUM_DOC key instead of deleting them. Two access paths exist.
 * GetGeneralConfigInfo and UpdateFieldVisualizarResumen run SqlHelper SQL against the BookName
 * table. IsGeneralConfigEmpty, Delete, Update and Insert first resolve a header table through
 * CLS_MAESTRA and skip their work when that name comes back empty. Insert and Update send
 * Functions.InsertinBook and UpdateinBook a list of named text values matching the columns the
 * reader maps, so a new column must be added to all three.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.BusinessLayer;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer
{
    /// <summary>
    /// Caches no record: every call goes to the database, and only the connection string and the
    /// last resolved header table name are kept between calls.
    /// </summary>
    public class CLS_GeneralConfig_DAL
    {
        #region "Variables Globales"
        /// <summary>
        /// Handed to CLS_MAESTRA.GetHeaderTableName and the Functions book helpers, and also put
        /// verbatim into SQL as the table name by the read query and the VisualizarResumen
        /// back-fill.
        /// </summary>
        public const string BookName = "SATBrowserConfig";
        /// <summary>
        /// The public setter lets callers supply or replace the connection after construction; each
        /// method reads the property at call time, so a change applies from the next call on.
        /// </summary>
        public string ConnectionString { get; set; }
        /// <summary>
        /// Overwritten by every IsGeneralConfigEmpty, Delete, Update and Insert call with whatever
        /// GetHeaderTableName returns. Update and Insert only test it for emptiness, while
        /// IsGeneralConfigEmpty and Delete put it into their SQL.
        /// </summary>
        private string HeaderTableName = string.Empty;

        #endregion

        
        public CLS_GeneralConfig_DAL()
        {
            // When the global connection string is null or empty the property stays null and
            // nothing here checks it again, so a caller must set it before any query runs.
            if (!string.IsNullOrEmpty(PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
            {
                ConnectionString = PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
            }
        }


        #region "Consultas"

        /// <summary>
        /// Returns the mapped live record, or null when the query yields no table or no row with a
        /// positive key, so callers must handle null.
        /// </summary>
        public CLS_GeneralConfig_Info GetGeneralConfigInfo()
        {
            DataTable table;


            // Only records with a positive NUM_DOC count, so records hidden by Delete are skipped.
            // When several live records exist, the one with the highest key wins. This query reads
            // the table named by BookName directly, on the ConnectionString property as the
            // writes do.
            table = SqlHelper.ExecuteDatatable(string.Format("select top 1 * from {1} where {0} > 0 order by {0} desc;", "NUM_DOC", BookName), ConnectionString);
            if (table != null && table.Rows.Count > 0)
            {
                // Only the first row is mapped, and the private overload never gets null from here
                // because Rows[0] exists once the count check passes.
                return GetGeneralConfigInfo(table.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Maps one row column by column. Every column named below must be in the result, because
        /// the DataRow indexer throws for an unknown name. NULL text columns become empty strings
        /// through DBNull.ToString, NULL flags become false, and the enum and several number
        /// columns fall back to fixed defaults.
        /// </summary>
        private CLS_GeneralConfig_Info GetGeneralConfigInfo(DataRow row)
        {
            if (row != null)
            {
                var GeneralConfigInfo = new CLS_GeneralConfig_Info();

                // TipoFecha, the folder paths and IDProyEspirit keep the stored text untrimmed,
                // while ContrasenaSAT, FormatOutputName and OutputPath are trimmed.
                GeneralConfigInfo.TipoFecha = row["TipoFecha"].ToString();
                // The record key. Update sends it back to pick the row to change and Delete takes
                // it as its Id, so it must stay unchanged between a load and a save.
                GeneralConfigInfo.Id = Convert.ToInt32(row["NUM_DOC"]);
                GeneralConfigInfo.FolderFacturasEmitidas = row["dirfacEmitidas"].ToString();
                GeneralConfigInfo.FolderFacturasRecibidas = row["dirfacRecibidas"].ToString();
                GeneralConfigInfo.FolderRetencionesEmitidas = row["dirRetEmitidas"].ToString();
                GeneralConfigInfo.FolderRetencionesRecibidas = row["dirRetRecibidas"].ToString();
                GeneralConfigInfo.ImportErrorPath = row["dirError"].ToString();
                GeneralConfigInfo.ImportProcessedPath = row["dirProcessed"].ToString();
                GeneralConfigInfo.ImportXMLPath = row["dirImport"].ToString();
                // Pattern used for every flag: a NULL column yields false without calling
                // Convert.ToBoolean, otherwise the stored value is converted. Update and Insert
                // write these flags back as "1" or "0".
                GeneralConfigInfo.AutoImportClient = row["importClient"] != DBNull.Value && Convert.ToBoolean(row["importClient"]);
                GeneralConfigInfo.AutoImportProduct = row["importProduct"] != DBNull.Value && Convert.ToBoolean(row["importProduct"]);
                GeneralConfigInfo.AutoImportSupplier = row["importSupplier"] != DBNull.Value && Convert.ToBoolean(row["importSupplier"]);
                GeneralConfigInfo.AutoImportTrabajador = row["importTrabajador"] != DBNull.Value && Convert.ToBoolean(row["importTrabajador"]);
                GeneralConfigInfo.AutoImportSupplierProduct = row["importSupplierProduct"] != DBNull.Value && Convert.ToBoolean(row["importSupplierProduct"]);
                GeneralConfigInfo.AutoImportTrabajadorProduct = row["importTrabajadorProduct"] != DBNull.Value && Convert.ToBoolean(row["importTrabajadorProduct"]);
                GeneralConfigInfo.MostrarImpuestos = row["MostrarImpuestos"] != DBNull.Value && Convert.ToBoolean(row["MostrarImpuestos"]);
                GeneralConfigInfo.MostrarImpuestosSum = row["MostrarImpuestosSum"] != DBNull.Value && Convert.ToBoolean(row["MostrarImpuestosSum"]);
                GeneralConfigInfo.MostrarImpuestosDet = row["MostrarImpuestosDet"] != DBNull.Value && Convert.ToBoolean(row["MostrarImpuestosDet"]);

                // The trimmed stored text is run through CLS_Encryption.Decrypt. If that yields
                // null or empty, the trimmed stored text itself is kept; otherwise the decrypted
                // text is used, and Decrypt is called a second time to get it.
                if (string.IsNullOrEmpty(CLS_Encryption.Decrypt(row["ContrasenaSAT"].ToString().Trim()))) { GeneralConfigInfo.ContrasenaSAT = row["ContrasenaSAT"].ToString().Trim(); }
                else { GeneralConfigInfo.ContrasenaSAT = CLS_Encryption.Decrypt(row["ContrasenaSAT"].ToString().Trim()); }

                GeneralConfigInfo.FormatOutputName = row["FormatOutputName"].ToString().Trim();
                GeneralConfigInfo.ImportarEspirit = row["ImportarEspirit"] != DBNull.Value && Convert.ToBoolean(row["ImportarEspirit"]);
                GeneralConfigInfo.IDProyEspirit = row["IDProyEspirit"].ToString();
                // Unlike the columns further down, IntervalDays, PartDay1 and PartDay2 have no
                // NULL check: a NULL becomes an empty string and int.Parse throws FormatException,
                // as it also does for any non-numeric text.
                GeneralConfigInfo.IntervalDays = int.Parse(row["IntervalDays"].ToString().Trim());
                GeneralConfigInfo.TryMonth = row["TryMonth"] != DBNull.Value && Convert.ToBoolean(row["TryMonth"]);
                GeneralConfigInfo.PartDay1 = int.Parse(row["PartDay1"].ToString().Trim());
                GeneralConfigInfo.PartDay2 = int.Parse(row["PartDay2"].ToString().Trim());

                // A NULL here means 0, but a stored value must still parse as an int after
                // trimming.
                if (row["frecuenciaDescarga"] != DBNull.Value)
                { GeneralConfigInfo.frecuenciaDescarga = int.Parse(row["frecuenciaDescarga"].ToString().Trim()); }
                else
                { GeneralConfigInfo.frecuenciaDescarga = 0; }

                // Update and Insert store each enum as its integer value in text, so a member with
                // value 2 is written as "2", and Enum.Parse turns that numeric string back into
                // the member with value 2. A NULL falls back to Preguntar.
                if (row["descargaAutomatica"] != DBNull.Value)
                { GeneralConfigInfo.descargaAutomatica = (CLS_GeneralConfig_Info.TipoDescarga)(Enum.Parse(typeof(CLS_GeneralConfig_Info.TipoDescarga), row["descargaAutomatica"].ToString().Trim())); }
                else
                { GeneralConfigInfo.descargaAutomatica = CLS_GeneralConfig_Info.TipoDescarga.Preguntar; }

                // Same integer-text scheme as above, with a NULL defaulting to Automatica.
                if (row["ImportacionAutomatica"] != DBNull.Value)
                { GeneralConfigInfo.ImportacionAutomatica = (CLS_GeneralConfig_Info.TipoImportacion)(Enum.Parse(typeof(CLS_GeneralConfig_Info.TipoImportacion), row["ImportacionAutomatica"].ToString().Trim())); }
                else
                { GeneralConfigInfo.ImportacionAutomatica = CLS_GeneralConfig_Info.TipoImportacion.Automatica; }

                // Same scheme again, with a NULL defaulting to Automatico.
                if (row["MonitorAutomatico"] != DBNull.Value)
                { GeneralConfigInfo.MonitorAutomatico = (CLS_GeneralConfig_Info.TipoMonitor)(Enum.Parse(typeof(CLS_GeneralConfig_Info.TipoMonitor), row["MonitorAutomatico"].ToString().Trim())); }
                else
                { GeneralConfigInfo.MonitorAutomatico = CLS_GeneralConfig_Info.TipoMonitor.Automatico; }


                GeneralConfigInfo.VisualizarInmediatamente = row["VisualizarInmediatamente"] != DBNull.Value && Convert.ToBoolean(row["VisualizarInmediatamente"]);

                // Same scheme, with a NULL defaulting to Ninguna.
                if (row["TypeBackupZip"] != DBNull.Value)
                { GeneralConfigInfo.TypeBackupZip = (CLS_GeneralConfig_Info.TipoRespaldo)(Enum.Parse(typeof(CLS_GeneralConfig_Info.TipoRespaldo), row["TypeBackupZip"].ToString().Trim())); }
                else
                { GeneralConfigInfo.TypeBackupZip = CLS_GeneralConfig_Info.TipoRespaldo.Ninguna; }

                // DownloadZipPath and OutputPath read NULL as an empty string, so the values
                // handed back to Insert or Update are never null. OutputPath is trimmed,
                // DownloadZipPath is not.
                GeneralConfigInfo.DownloadZipPath = (row["DownloadZipPath"] != DBNull.Value) ? row["DownloadZipPath"].ToString() : string.Empty;
                GeneralConfigInfo.ForceAnalysis = row["ForceAnalysis"] != DBNull.Value && Convert.ToBoolean(row["ForceAnalysis"]);
                GeneralConfigInfo.LimpiarBitacora = row["LimpiarBitacora"] != DBNull.Value && Convert.ToBoolean(row["LimpiarBitacora"]);
                // A NULL DiasAntiguedad gives 0; any other value must parse as an int after
                // trimming.
                GeneralConfigInfo.DiasAntiguedad = row["DiasAntiguedad"] == DBNull.Value ? 0 : int.Parse(row["DiasAntiguedad"].ToString().Trim());
                GeneralConfigInfo.OutputPath = row["OutputPath"] == DBNull.Value ? "" : row["OutputPath"].ToString().Trim();




                GeneralConfigInfo.VisualizarResumen = row["VisualizarResumen"] != DBNull.Value && Convert.ToBoolean(row["VisualizarResumen"]);
                // TipoMigracion is converted through its text form, so the stored value must read
                // as an integer; a NULL gives 0.
                GeneralConfigInfo.TipoMigracion = row["TipoMigracion"] == DBNull.Value ? 0 : Convert.ToInt32(row["TipoMigracion"].ToString());

                return GeneralConfigInfo;
            }
            else
                throw new ArgumentNullException("El Valor del registro especificado está vacio.");
        }


        /// <summary>
        /// Returns true when no header table name is resolved or when that table has no row with a
        /// positive NUM_DOC, and false once one live row exists. If the resolved name differs from
        /// BookName, this checks a different table from the one GetGeneralConfigInfo reads.
        /// </summary>
        public bool IsGeneralConfigEmpty()
        {
            try
            {
                // A fresh CLS_MAESTRA on the current ConnectionString resolves the header table
                // for this call only.
                CLS_MAESTRA _MAESTRA = new CLS_MAESTRA { ConnectionString = ConnectionString };
                HeaderTableName = _MAESTRA.GetHeaderTableName(BookName);

                if (!string.IsNullOrEmpty(HeaderTableName))
                {
                    // One live row is enough to report not empty, and rows negated by Delete are
                    // ignored, so a table holding only deleted records counts as empty.
                    DataTable dataTable = SqlHelper.ExecuteDatatable(string.Format("SELECT * FROM {0} WHERE NUM_DOC > 0", HeaderTableName), ConnectionString);
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    { return false; }
                    else { return true; }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from GetHeaderTableName, reaches the caller as a
                // plain Exception that carries only the original message, not the original
                // exception type.
                throw new Exception(ex.Message);
            }
            // Reached only when the header table name is empty, which is reported as an empty
            // configuration.
            return true;
        }

        #endregion


        #region "CRUD"

        /// <summary>
        /// Flips the sign of NUM_DOC instead of removing the row, and returns the number of rows
        /// changed, or 0 when no header table name is resolved.
        /// </summary>
        public int Delete(int Id)
        {
            try
            {
                CLS_MAESTRA _MAESTRA = new CLS_MAESTRA { ConnectionString = ConnectionString };
                HeaderTableName = _MAESTRA.GetHeaderTableName(BookName);

                if (!string.IsNullOrEmpty(HeaderTableName))
                {
                    // Example: Delete(7) turns key 7 into -7, so the NUM_DOC > 0 filters in the
                    // reads stop seeing the row, and returns 1. If no row has key 7 it returns 0.
                    // A second Delete(7) finds nothing, while Delete(-7) turns the row back to 7.
                    // The trailing SELECT @@RowCount supplies the value ExecuteScalar returns.
                    return (int)SqlHelper.ExecuteScalar(string.Format("UPDATE {0} SET NUM_DOC = (NUM_DOC * -1) WHERE NUM_DOC = {1}; SELECT @@RowCount ", HeaderTableName, Id), ConnectionString);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return 0;

        }


        /// <summary>
        /// Writes every mapped column except NUM_DOC to the record whose key is
        /// GeneralConfigInfo.Id and returns what Functions.UpdateinBook returns. A null argument or
        /// an empty header table name returns 0 and updates nothing.
        /// </summary>
        public int Update(CLS_GeneralConfig_Info GeneralConfigInfo)
        {
            try
            {
                if (GeneralConfigInfo != null)
                {
                    // Column names here must match the ones GetGeneralConfigInfo reads, or a saved
                    // value will not come back on the next load.
                    List<CLS_FieldValues> _FieldsCP = new List<CLS_FieldValues>();
                    _FieldsCP.Add(new CLS_FieldValues("dirfacEmitidas", GeneralConfigInfo.FolderFacturasEmitidas));
                    _FieldsCP.Add(new CLS_FieldValues("dirfacRecibidas", GeneralConfigInfo.FolderFacturasRecibidas));
                    _FieldsCP.Add(new CLS_FieldValues("dirRetEmitidas", GeneralConfigInfo.FolderRetencionesEmitidas));
                    _FieldsCP.Add(new CLS_FieldValues("dirRetRecibidas", GeneralConfigInfo.FolderRetencionesRecibidas));
                    _FieldsCP.Add(new CLS_FieldValues("TipoFecha", GeneralConfigInfo.TipoFecha));
                    _FieldsCP.Add(new CLS_FieldValues("dirImport", GeneralConfigInfo.ImportXMLPath));
                    _FieldsCP.Add(new CLS_FieldValues("dirProcessed", GeneralConfigInfo.ImportProcessedPath));
                    _FieldsCP.Add(new CLS_FieldValues("dirError", GeneralConfigInfo.ImportErrorPath));
                    // Flags go out as "1" or "0" text, which GetGeneralConfigInfo converts back to
                    // bool on read.
                    _FieldsCP.Add(new CLS_FieldValues("importClient", GeneralConfigInfo.AutoImportClient ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("importProduct", GeneralConfigInfo.AutoImportProduct ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("importSupplier", GeneralConfigInfo.AutoImportSupplier ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("importSupplierProduct", GeneralConfigInfo.AutoImportSupplierProduct ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("importTrabajador", GeneralConfigInfo.AutoImportTrabajador ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("importTrabajadorProduct", GeneralConfigInfo.AutoImportTrabajadorProduct ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("MostrarImpuestos", GeneralConfigInfo.MostrarImpuestos ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("MostrarImpuestosSum", GeneralConfigInfo.MostrarImpuestosSum ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("MostrarImpuestosDet", GeneralConfigInfo.MostrarImpuestosDet ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    // Sent as held in the info object and tagged IsHeavyText; on read, the stored
                    // text goes through CLS_Encryption.Decrypt.
                    _FieldsCP.Add(new CLS_FieldValues("ContrasenaSAT", GeneralConfigInfo.ContrasenaSAT, CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsHeavyText));
                    _FieldsCP.Add(new CLS_FieldValues("FormatOutputName", GeneralConfigInfo.FormatOutputName));
                    _FieldsCP.Add(new CLS_FieldValues("ImportarEspirit", GeneralConfigInfo.ImportarEspirit ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("IDProyEspirit", GeneralConfigInfo.IDProyEspirit));
                    _FieldsCP.Add(new CLS_FieldValues("IntervalDays", GeneralConfigInfo.IntervalDays.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("TryMonth", GeneralConfigInfo.TryMonth ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("PartDay1", GeneralConfigInfo.PartDay1.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("PartDay2", GeneralConfigInfo.PartDay2.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));

                    _FieldsCP.Add(new CLS_FieldValues("frecuenciaDescarga", GeneralConfigInfo.frecuenciaDescarga.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    // Enums are written as their underlying integer text, the form Enum.Parse
                    // turns back into the same member on read.
                    _FieldsCP.Add(new CLS_FieldValues("descargaAutomatica", ((int)GeneralConfigInfo.descargaAutomatica).ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("ImportacionAutomatica", ((int)GeneralConfigInfo.ImportacionAutomatica).ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("MonitorAutomatico", ((int)GeneralConfigInfo.MonitorAutomatico).ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));

                    _FieldsCP.Add(new CLS_FieldValues("VisualizarInmediatamente", GeneralConfigInfo.VisualizarInmediatamente ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("DownloadZipPath", GeneralConfigInfo.DownloadZipPath));
                    _FieldsCP.Add(new CLS_FieldValues("TypeBackupZip", ((int)GeneralConfigInfo.TypeBackupZip).ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("ForceAnalysis", GeneralConfigInfo.ForceAnalysis ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("LimpiarBitacora", GeneralConfigInfo.LimpiarBitacora ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("DiasAntiguedad", GeneralConfigInfo.DiasAntiguedad.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    // OutputPath must not be null here: ToString on null throws
                    // NullReferenceException, which the catch below rethrows as a plain Exception.
                    // A value loaded through GetGeneralConfigInfo is never null.
                    _FieldsCP.Add(new CLS_FieldValues("OutputPath", GeneralConfigInfo.OutputPath.ToString()));
                    _FieldsCP.Add(new CLS_FieldValues("VisualizarResumen", GeneralConfigInfo.VisualizarResumen ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("TipoMigracion", GeneralConfigInfo.TipoMigracion.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));

                    //Ahora montamos los valores de los campos a actualizar
                    CLS_MAESTRA _MAESTRA = new CLS_MAESTRA { ConnectionString = ConnectionString };
                    // The resolved name only gates the call; UpdateinBook itself gets BookName.
                    HeaderTableName = _MAESTRA.GetHeaderTableName(BookName);

                    if (!string.IsNullOrEmpty(HeaderTableName))
                    {
                        // GeneralConfigInfo.Id picks the record to change, so an info object that
                        // was not loaded from the table needs its Id set first.
                        return Functions.UpdateinBook(BookName, _FieldsCP, null, GeneralConfigInfo.Id, ConnectionString);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return 0;
        }


        /// <summary>
        /// Adds a record with the same columns as Update, returning what Functions.InsertinBook
        /// returns, or 0 for a null argument or an empty header table name. The column order
        /// differs slightly from Update, which has no effect since each value is named. Nothing
        /// here checks for an existing live record, so when several exist the read path takes the
        /// one with the highest key.
        /// </summary>
        public int Insert(CLS_GeneralConfig_Info GeneralConfigInfo)
        {
            try
            {
                if (GeneralConfigInfo != null)
                {


                    //Primero Insertamos la cabecera
                    List<CLS_FieldValues> _FieldsCP = new List<CLS_FieldValues>();
                    _FieldsCP.Add(new CLS_FieldValues("dirfacEmitidas", GeneralConfigInfo.FolderFacturasEmitidas));
                    _FieldsCP.Add(new CLS_FieldValues("dirfacRecibidas", GeneralConfigInfo.FolderFacturasRecibidas));
                    _FieldsCP.Add(new CLS_FieldValues("dirRetEmitidas", GeneralConfigInfo.FolderRetencionesEmitidas));
                    _FieldsCP.Add(new CLS_FieldValues("dirRetRecibidas", GeneralConfigInfo.FolderRetencionesRecibidas));
                    _FieldsCP.Add(new CLS_FieldValues("TipoFecha", GeneralConfigInfo.TipoFecha));
                    _FieldsCP.Add(new CLS_FieldValues("dirError", GeneralConfigInfo.ImportErrorPath));
                    _FieldsCP.Add(new CLS_FieldValues("dirProcessed", GeneralConfigInfo.ImportProcessedPath));
                    _FieldsCP.Add(new CLS_FieldValues("dirImport", GeneralConfigInfo.ImportXMLPath));
                    _FieldsCP.Add(new CLS_FieldValues("importClient", GeneralConfigInfo.AutoImportClient ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("importProduct", GeneralConfigInfo.AutoImportProduct ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("importSupplier", GeneralConfigInfo.AutoImportSupplier ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("importSupplierProduct", GeneralConfigInfo.AutoImportSupplierProduct ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("importTrabajador", GeneralConfigInfo.AutoImportTrabajador ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("importTrabajadorProduct", GeneralConfigInfo.AutoImportTrabajadorProduct ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("MostrarImpuestos", GeneralConfigInfo.MostrarImpuestos ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("MostrarImpuestosSum", GeneralConfigInfo.MostrarImpuestosSum ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("MostrarImpuestosDet", GeneralConfigInfo.MostrarImpuestosDet ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("ContrasenaSAT", GeneralConfigInfo.ContrasenaSAT, CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsHeavyText));
                    _FieldsCP.Add(new CLS_FieldValues("FormatOutputName", GeneralConfigInfo.FormatOutputName));
                    _FieldsCP.Add(new CLS_FieldValues("ImportarEspirit", GeneralConfigInfo.ImportarEspirit ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("IDProyEspirit", GeneralConfigInfo.IDProyEspirit));
                    _FieldsCP.Add(new CLS_FieldValues("IntervalDays", GeneralConfigInfo.IntervalDays.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("TryMonth", GeneralConfigInfo.TryMonth ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("PartDay1", GeneralConfigInfo.PartDay1.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("PartDay2", GeneralConfigInfo.PartDay2.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));

                    _FieldsCP.Add(new CLS_FieldValues("frecuenciaDescarga", GeneralConfigInfo.frecuenciaDescarga.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("descargaAutomatica", ((int)GeneralConfigInfo.descargaAutomatica).ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("ImportacionAutomatica", ((int)GeneralConfigInfo.ImportacionAutomatica).ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("MonitorAutomatico", ((int)GeneralConfigInfo.MonitorAutomatico).ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));

                    _FieldsCP.Add(new CLS_FieldValues("VisualizarInmediatamente", GeneralConfigInfo.VisualizarInmediatamente ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("DownloadZipPath", GeneralConfigInfo.DownloadZipPath));
                    _FieldsCP.Add(new CLS_FieldValues("TypeBackupZip", ((int)GeneralConfigInfo.TypeBackupZip).ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("ForceAnalysis", GeneralConfigInfo.ForceAnalysis ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("LimpiarBitacora", GeneralConfigInfo.LimpiarBitacora ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("DiasAntiguedad", GeneralConfigInfo.DiasAntiguedad.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    // Same rule as in Update: a null OutputPath throws, and the exception surfaces
                    // as a plain Exception.
                    _FieldsCP.Add(new CLS_FieldValues("OutputPath", GeneralConfigInfo.OutputPath.ToString()));
                    _FieldsCP.Add(new CLS_FieldValues("VisualizarResumen", GeneralConfigInfo.VisualizarResumen ? "1" : "0", CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));
                    _FieldsCP.Add(new CLS_FieldValues("TipoMigracion", GeneralConfigInfo.TipoMigracion.ToString(), CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.IsBool));

                    CLS_MAESTRA _MAESTRA = new CLS_MAESTRA { ConnectionString = ConnectionString };
                    // As in Update, the resolved name only decides whether InsertinBook is called.
                    HeaderTableName = _MAESTRA.GetHeaderTableName(BookName);

                    if (!string.IsNullOrEmpty(HeaderTableName))
                    {
                        return Functions.InsertinBook(BookName, _FieldsCP, null, ConnectionString);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures reach the caller as a plain Exception carrying only the original
                // message.
                throw new Exception(ex.Message);
            }
            return 0;
        }

        #endregion


        #region "Metodos para operaciones en DataBase"


        /// <summary>
        /// Pone a 1 el campo VisualizarResumen de la tabla SATBrowserConfig en los registros donde está vacío.
        /// </summary>
        /// <param name="Enabled"></param>
        /// <returns></returns>
        public int UpdateFieldVisualizarResumen(bool Enabled)
        {
            try
            {
                // Names the table through BookName like the read query, not through the header
                // lookup, and leaves negated records untouched. Any exception is swallowed and
                // returned as 0, so a failure looks the same as having nothing to change;
                // otherwise the result is whatever ExecuteNonQuery returns.
                return SqlHelper.ExecuteNonQuery(string.Format("UPDATE {0} SET {1} = 1 WHERE NUM_DOC >0 AND {1} IS NULL; SELECT @@RowCount ", BookName, "VisualizarResumen", Enabled), ConnectionString);
            }
            catch
            {
                return 0;
            }

        }


        #endregion
    }
}
