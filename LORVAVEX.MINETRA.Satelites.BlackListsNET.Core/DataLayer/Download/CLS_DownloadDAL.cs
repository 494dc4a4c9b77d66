/*
 * Keeps SQL Server tables for the LN69, LN69B and LN69BBis books in line with a field layout read
 * from XML, and loads CSV rows into them. AlterTableDinamic uses CheckExistingTable to decide
 * whether to create a whole table (column list from CreateTableDinamic) or add only the missing
 * columns. ImportarCSVLN reads the Field layout and a CSV file and fills rows shaped by
 * GetStructureLN. It then calls TruncateTable, BulkIns and UpdateFolioActual in that order, so the
 * header table holds only the imported rows and the book's folio counter follows them. Other
 * members report per-type totals, read the latest change dates, drop tables, and create or fill
 * tables on a caller's open SqlConnection. Almost every method wraps a failure in a new Exception
 * whose message starts with the class and method name.
 */
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download
{
    /// <summary>
    /// Holds no state apart from ConnectionString. Some methods use that property, while others
    /// take a connection string or an open SqlConnection from the caller, so different calls can
    /// reach different databases.
    /// </summary>
    public class CLS_DownloadDAL
    {
        /// <summary>
        /// Table names of the three books. The values match the table names that GetResultImport
        /// and the UltimaFecha methods write directly into their SQL.
        /// </summary>
        public const string BookNameLN69 = "LN69";
        public const string BookNameLN69B = "LN69B";
        public const string BookNameLN69BBis = "LN69BBis";
        /// <summary>
        /// Names beginning with "#" are SQL Server temporary tables. Such a table exists only for
        /// the session that created it, which is why CreateTableTMP, CreateTableRFCIndividual and
        /// BulkInsIndividual take an open SqlConnection.
        /// </summary>
        public const string BookNameLN69TMP = "#LN69_TMP";
        public const string BookNameLN69BTMP = "#LN69B_TMP";
        public const string BookNameLN69BBisTMP = "#LN69BBis_TMP";
        public const string BookNameRFC = "#RFCs";
        /// <summary>
        /// File names for the local XML layouts of each book. ImportarCSVLN receives its XML path
        /// as an argument and does not read these constants.
        /// </summary>
        public const string XMLName69 = "LN69_Local.xml";
        public const string XMLName69B = "LN69B_Local.xml";
        public const string XMLName69BBis = "LN69BBis_Local.xml";
        public string ConnectionString { get; set; }
        /// <summary>
        /// ConnectionString is set only when the global system connection string is non-empty.
        /// Otherwise it stays null until a caller assigns it, and every method that uses
        /// this.ConnectionString depends on it.
        /// </summary>
        public CLS_DownloadDAL()
        {
            if (!string.IsNullOrEmpty(PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
                this.ConnectionString = PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal, both in T-SQL and
        /// in DataTable.Select expressions: "a'b" becomes "a''b". Null comes back as null, and
        /// string concatenation then treats it as empty.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket inside it, so "a]b"
        /// becomes "[a]]b]". Null gives "[]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Accepts MAX in any letter case, or an unsigned run of digits. " max " gives MAX and
        /// "250" gives 250. NVARCHAR(n) accepts n up to 4000, so "5000" gives MAX, as in
        /// CreateTableTMP. Empty input, "-1" and "1,000" throw FormatException because
        /// NumberStyles.None allows no sign or separators.
        /// </summary>
        private static string FormatFieldSize(string size)
        {
            string value = (size ?? string.Empty).Trim();
            if (value.Equals("MAX", StringComparison.OrdinalIgnoreCase))
                return "MAX";
            int length;
            if (int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out length))
                return length > 4000 ? "MAX" : length.ToString(CultureInfo.InvariantCulture);
            throw new FormatException("Invalid field size: " + value);
        }

        /// <summary>
        /// Copies dt into TableName with SqlBulkCopy, which opens its own connection from NewConn.
        /// When any column mapping is added, only the mapped columns are sent, matched by name on
        /// both sides. ImportarCSVLN calls this right after TruncateTable.
        /// </summary>
        public void BulkIns(DataTable dt, string TableName, DataSet ds, string NewConn)
        {
            try
            {
                using (var bulkCopy = new SqlBulkCopy(NewConn))
                {
                    // These four columns are filled by ImportarCSVLN in every row, whatever the
                    // Field layout says, so they are always mapped.
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("CVE_BLOQ", "CVE_BLOQ"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("NUM_DOC", "NUM_DOC"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("USUARIO", "USUARIO"));
                    bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("FHA_ALTA", "FHA_ALTA"));
                    // For LN69B the two formatted date columns that ImportarCSVLN computes are
                    // mapped here. The test looks at the column collection of the Field table, not
                    // at its FieldName rows, and every FieldName row is mapped by the loop below.
                    if (TableName.Equals(BookNameLN69B))
                    {
                        if (!ds.Tables["Field"].Columns.Contains("FechaSATPresuntoConFormato"))
                            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("FechaSATPresuntoConFormato", "FechaSATPresuntoConFormato"));
                        if (!ds.Tables["Field"].Columns.Contains("FechaSATDesvirtuadoConFormato"))
                            bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("FechaSATDesvirtuadoConFormato", "FechaSATDesvirtuadoConFormato"));
                    }

                    foreach (DataRow row in ds.Tables["Field"].Rows)
                    {
                        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(row["FieldName"].ToString(), row["FieldName"].ToString()));
                    }
                    bulkCopy.DestinationTableName = TableName;
                    // The timeout is in seconds, so a single copy may run for up to 1000 seconds
                    // before it fails.
                    bulkCopy.BulkCopyTimeout = 1000;
                    bulkCopy.WriteToServer(dt);
                    bulkCopy.Close();
                }
            }
            catch (Exception ex)
            {

                // The new exception keeps the original message but not the original exception as
                // its inner exception, so the original type and stack trace are lost to callers.
                throw new Exception("CLS_DownloadDAL.BulkIns: " + ex.Message);
            }
        }

        /// <summary>
        /// Same copy as the overload above, but it maps only the Field rows and runs on the
        /// caller's connection. This lets it write into a temporary table created on that same
        /// session.
        /// </summary>
        public void BulkIns(DataTable dt, string TableName, DataSet ds, SqlConnection _Connect)
        {
            try
            {
                using (var bulkCopy = new SqlBulkCopy(_Connect))
                {
                    
                    foreach (DataRow row in ds.Tables["Field"].Rows)
                    {
                        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(row["FieldName"].ToString(), row["FieldName"].ToString()));
                    }
                    bulkCopy.DestinationTableName = TableName;
                    bulkCopy.BulkCopyTimeout = 1000;
                    bulkCopy.WriteToServer(dt);
                    bulkCopy.Close();
                }
            }
            catch (Exception ex)
            {

                throw new Exception("CLS_DownloadDAL.BulkIns: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes every row of the table. In SQL Server, TRUNCATE also resets an IDENTITY column
        /// such as CVE_ENC to its seed, so the next import's keys start over. The table name goes
        /// into the SQL exactly as given.
        /// </summary>
        public void TruncateTable(string TableName, string NewConn)
        {

            try
            {
                SqlHelper.ExecuteNonQuery("truncate table " + TableName, NewConn);
            }
            catch (Exception ex)
            {

                throw new Exception("CLS_DownloadDAL.TruncateTable: " + ex.Message);
            }
        }

        /// <summary>
        /// Brings the table in line with the Field rows of ds and returns 1 when it succeeds; any
        /// failure throws. An existing table only gets new nullable columns, and columns are never
        /// dropped or changed. A missing table is created with the fixed base columns plus every
        /// Field column.
        /// </summary>
        public int AlterTableDinamic(DataSet ds, string TableName)
        {

            try
            {
                StringBuilder QueryString = new StringBuilder();
                string ValueString = string.Empty;
                DataTable ExistingFields = new DataTable();
                ExistingFields.Columns.Add("COLUMN_NAME", typeof(string));
                // CheckExistingTable runs on this.ConnectionString, as do the ALTER and CREATE
                // statements below.
                if (CheckExistingTable(TableName) == 1)
                {
                    QueryString = new StringBuilder();
                    // A null ds, a missing Field table or a Field table with no rows leaves an
                    // existing table unchanged, and the method still returns 1.
                    if (ds != null && ds.Tables.Contains("Field") && ds.Tables["Field"].Rows.Count > 0)
                    {
                        // A TOP(0) query returns no rows but does return the table's column
                        // schema, which gives the list of existing column names.
                        foreach (DataColumn col in SqlHelper.ExecuteDatatable("select top(0) * from " + TableName, this.ConnectionString).Columns)
                        {
                            // These three names are not added to the list. A Field row that uses
                            // one of them is therefore treated as missing and gets an ALTER
                            // statement.
                            if (col.ColumnName != "CVE_ENC" && col.ColumnName != "FHA_ALTA" && col.ColumnName != "Usuario")
                            {
                                DataRow extfield = ExistingFields.NewRow();
                                extfield["COLUMN_NAME"] = col.ColumnName;
                                ExistingFields.Rows.Add(extfield);
                            }
                        }

                        string columntype = string.Empty;
                        foreach (DataRow row in ds.Tables["Field"].Rows)
                        {
                            // DataTable.Select compares strings without regard to case by default
                            // (CaseSensitive is false), so a Field named "nombre" matches an
                            // existing column "NOMBRE" and is not added again.
                            if (ExistingFields.Select("COLUMN_NAME='" + EscapeLiteral(row["FieldName"].ToString()) + "'").Length == 0)
                            {
                                // FieldType sets the SQL type: TEXTO becomes NVARCHAR with the
                                // size from FormatFieldSize, FECHA becomes DATETIME, BIT becomes
                                // BIT and NUMERO becomes FLOAT.
                                if (row["FieldType"].ToString() == "TEXTO")
                                {
                                    columntype = "[NVARCHAR](" + FormatFieldSize(row["FieldSize"].ToString()) + ")";
                                }
                                if (row["FieldType"].ToString() == "FECHA")
                                {
                                    columntype = "[DATETIME]";
                                }
                                if (row["FieldType"].ToString() == "BIT")
                                {
                                    columntype = "[BIT]";
                                }
                                if (row["FieldType"].ToString() == "NUMERO")
                                {
                                    columntype = "[FLOAT]";
                                }

                                // The table name is inserted exactly as given, and only the new
                                // column name is bracket-quoted. Each missing field adds one
                                // nullable ALTER statement.
                                QueryString.AppendLine("ALTER TABLE " + TableName + " ADD " + QuoteIdentifier(row["FieldName"].ToString()) + " " + columntype + " NULL;");
                                // columntype is cleared so that a type from one row is never
                                // carried into the next.
                                columntype = string.Empty;

                            }
                        }

                        // All the ALTER statements are sent together as one batch. If no field is
                        // missing, nothing is sent.
                        if (!string.IsNullOrEmpty(QueryString.ToString()))
                        {
                            SqlHelper.ExecuteNonQuery(QueryString.ToString(), this.ConnectionString);
                        }

                        ExistingFields.Clear();
                    }
                }
                else
                {
                    QueryString = new StringBuilder();
                    // Every table made here starts with an identity key CVE_ENC, the book columns
                    // CVE_BLOQ and NUM_DOC, a non-null FHA_ALTA and USUARIO (the columns BulkIns
                    // fills). All Field columns follow and are nullable.
                    QueryString.AppendLine("CREATE TABLE [dbo]." + QuoteIdentifier(TableName) + "([CVE_ENC] [numeric](18, 0) IDENTITY(1,1) NOT NULL,[CVE_BLOQ][int] NULL,[NUM_DOC][int] NULL,[FHA_ALTA][datetime] NOT NULL,[USUARIO][varchar](50) NULL, ");
                    // CreateTableDinamic returns the Field columns joined by commas with no
                    // trailing comma, which closes the open column list started above. If Field is
                    // missing, ds.Tables["Field"] is null and the call fails, and the failure is
                    // wrapped below.
                    ValueString = CreateTableDinamic(ds.Tables["Field"]);
                    QueryString.Append(ValueString + ")");
                    if (!string.IsNullOrEmpty(QueryString.ToString()))
                    {
                        SqlHelper.ExecuteNonQuery(QueryString.ToString(), this.ConnectionString);
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {

                throw new Exception("CLS_DownloadDAL.AlterTableDinamic: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns 1 when OBJECT_ID finds an object with that name and 0 otherwise, and also 0 when
        /// the query returns no rows. OBJECT_ID matches any schema-scoped object, not only tables.
        /// The query runs on this.ConnectionString.
        /// </summary>
        public int CheckExistingTable(string TableName)
        {
            try
            {
                DataTable dt;
                System.Text.StringBuilder Query = new System.Text.StringBuilder();
                Query.AppendLine("IF OBJECT_ID('" + EscapeLiteral(TableName) + "') IS NOT NULL");
                Query.AppendLine("BEGIN");
                Query.AppendLine("	SELECT 1 AS Res");
                Query.AppendLine("END");
                Query.AppendLine("ELSE BEGIN");
                Query.AppendLine("	SELECT 0 AS Res");
                Query.AppendLine("END");
                dt = SqlHelper.ExecuteDatatable(Query.ToString(), ConnectionString);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Res is 1 or 0 from the IF/ELSE batch above, read as text and converted.
                    return Convert.ToInt32(dt.Rows[0]["Res"].ToString());
                }
                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_DownloadDAL.CheckExistingTable: " + ex.Message);

            }
        }

        /// <summary>
        /// Builds a column-definition list from Field rows, using the same type mapping as
        /// AlterTableDinamic. For rows (Nombre, TEXTO, 100) and (Alta, FECHA), the result is
        /// "[Nombre] [NVARCHAR](100) NULL,[Alta] [DATETIME] NULL".
        /// </summary>
        public string CreateTableDinamic(System.Data.DataTable dt)
        {
            try
            {
                string columntype = string.Empty;
                string table = string.Empty;
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    if (row["FieldType"].ToString() == "TEXTO")
                    {
                        columntype = "[NVARCHAR](" + FormatFieldSize(row["FieldSize"].ToString()) + ")";
                    }
                    if (row["FieldType"].ToString() == "FECHA")
                    {
                        columntype = "[DATETIME]";
                    }
                    if (row["FieldType"].ToString() == "BIT")
                    {
                        columntype = "[BIT]";
                    }
                    if (row["FieldType"].ToString() == "NUMERO")
                    {
                        columntype = "[FLOAT]";
                    }
                    table = table + QuoteIdentifier(row["FieldName"].ToString()) + " " + columntype + " NULL,";
                    columntype = string.Empty;
                }
                // Removes the comma after the last column. With no rows, table is empty,
                // Substring(0, -1) throws ArgumentOutOfRangeException, and the catch below wraps
                // it.
                table = table.Substring(0, table.Length - 1);
                return table;
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_DownloadDAL.CreateTableDinamic: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns an empty DataTable with the table's columns and their types. ImportarCSVLN uses
        /// it as the template for new rows, so the rows match the destination schema.
        /// </summary>
        public System.Data.DataTable GetStructureLN(string TablaName, string NewConn)
        {

            try
            {
                return SqlHelper.ExecuteDatatable("SELECT TOP(0) * FROM " + TablaName, NewConn);
            }
            catch (Exception ex)
            {

                throw new Exception("CLS_DownloadDAL.GetStructureLN: " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces the contents of a book's header table with the rows of a CSV file, laid out by
        /// the Field table of the XML at DirXML. That table gives each field's FieldName, FieldType
        /// and 1-based Position in the CSV. Rows get consecutive NUM_DOC folios starting at 1, and
        /// the book's FOL_ACT is then updated.
        /// </summary>
        public void ImportarCSVLN(string DirXML, string DirCSVLN, string BookName)
        {
            try
            {
                CLS_ConfiguracionLNBAL configBAL = new CLS_ConfiguracionLNBAL();
                CLS_ConfiguracionLNInfo configInfo = configBAL.GetGeneralConfigInfo();
                string newConn = string.Empty;
                BusinessLayer.Funciones.Funciones funciones = new BusinessLayer.Funciones.Funciones();
                // A positive project id sends every book query, the truncate and the bulk copy to
                // the project's database. Otherwise this.ConnectionString is used.
                if (configInfo.IdProject > 0)
                {
                    newConn = funciones.NewConnectionString(configInfo.IdProject);
                }
                else
                {
                    newConn = this.ConnectionString;
                }

                // The culture change stays on the calling thread after this method returns. It
                // governs ToShortDateString for FHA_ALTA and other culture-dependent conversions
                // below.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("es-MX");
                System.Data.DataTable dt;
                System.Data.DataSet ds = new System.Data.DataSet();
                ds.ReadXml(DirXML);
                System.Data.DataTable dtLNLocal = CLS_Excel.GetCSVFile69NewLocal(DirCSVLN);
                CLS_Book BookBAL = new CLS_Book();
                BookBAL.ConnectionString = newConn;
                int BookId = BookBAL.GetBook(BookName).Id;
                int iTotalFolios = 1;

                // The destination table is the header table that CLS_MAESTRA reports for the book,
                // not the BookName constant itself.
                string headerTableName = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.CLS_MAESTRA() { ConnectionString = newConn }.GetHeaderTableName(BookName);
                dt = this.GetStructureLN(headerTableName, newConn);
                foreach (DataRow csvRow in dtLNLocal.Rows)
                {
                    // A row whose first cell is exactly "RFC" is taken as the header line and
                    // skipped. It gets no folio.
                    if (csvRow[0].ToString() != "RFC")
                    {
                        DataRow newRow = dt.NewRow();
                        foreach (DataColumn col in dt.Columns)
                        {
                            try
                            {
                                #region RULES
                                // CVE_ENC is never set, so it stays empty in the template row.
                                // BulkIns does not map it, and the column created by
                                // AlterTableDinamic is an identity column.
                                if (col.ColumnName != "CVE_ENC")
                                {

                                    if (col.ColumnName == "FHA_ALTA")
                                    {
                                        newRow["FHA_ALTA"] = DateTime.Now.ToShortDateString();
                                    }
                                    else if (col.ColumnName == "USUARIO")
                                    {
                                        newRow["USUARIO"] = PROCNASA.GLOBAL.gUsuario.Iniciales;
                                    }
                                    else if (col.ColumnName == "CVE_BLOQ")
                                    {
                                        newRow["CVE_BLOQ"] = BookId;
                                    }
                                    else if (col.ColumnName == "NUM_DOC")
                                    {
                                        // iTotalFolios starts at 1 and rises once per data row, so
                                        // three data rows get NUM_DOC 1, 2 and 3.
                                        newRow["NUM_DOC"] = iTotalFolios;
                                    }
                                    else if (col.ColumnName == "FechaSATPresuntoConFormato" || col.ColumnName == "FechaSATDesvirtuadoConFormato")
                                    {
                                        // The two formatted date columns are not Field rows
                                        // themselves. Each takes its text from the Position of a
                                        // source field, Infosatpresunto or infoDesvirtuaron.
                                        DataRow[] dataRows = col.ColumnName == "FechaSATPresuntoConFormato" ? ds.Tables["Field"].Select("FieldName='Infosatpresunto'") : ds.Tables["Field"].Select("FieldName='infoDesvirtuaron'");
                                        if (dataRows.Length > 0)
                                        {
                                            string formatDate = "";
                                            // Position is 1-based, so Position 3 reads csvRow[2].
                                            // Single quotes are removed before the date is parsed.
                                            string infoSat = csvRow[Convert.ToInt32(dataRows[0]["Position"]) - 1].ToString().Replace("'", "");
                                            if (string.IsNullOrWhiteSpace(infoSat))
                                            {
                                                newRow[col.ColumnName] = DBNull.Value;
                                                // continue moves on to the next column of the
                                                // template. A blank source cell stores DBNull
                                                // without trying to parse.
                                                continue;
                                            }
                                            // A cell may hold several dates joined by "//". Each
                                            // part is parsed and only the earliest is kept, so
                                            // "b//a" with a before b stores a. An unreadable date
                                            // (MinValue) is left out and, alone, stores DBNull.
                                            string[] dateItems = infoSat.Split(new string[] { "//" }, StringSplitOptions.None);
                                            if (dateItems.Length > 1)
                                            {
                                                var dates = new List<DateTime>();
                                                foreach (var dateString in dateItems)
                                                {
                                                    dates.Add(funciones.GetFormattedDateByInfoSAT(dateString));
                                                }
                                                dates = dates.Where(f => f != DateTime.MinValue).OrderBy(f => f).ToList();

                                                var parsedDate = dates.FirstOrDefault();
                                                formatDate = parsedDate == DateTime.MinValue ? "" : parsedDate.ToString("yyyy-MM-dd");
                                            }
                                            else
                                            {
                                                var parsedDate = funciones.GetFormattedDateByInfoSAT(infoSat);
                                                formatDate = parsedDate == DateTime.MinValue ? "" : parsedDate.ToString("yyyy-MM-dd");
                                            }

                                            formatDate = formatDate.Replace(" p. m.", "").Replace(" P. M.", "").Replace(" a. m.", "").Replace(" A. M.", "");
                                            if (!string.IsNullOrEmpty(formatDate))
                                            {
                                                // formatDate is already yyyy-MM-dd, which this parse
                                                // reads back as a date at midnight. It is stored as
                                                // text in the form "yyyy-MM-dd H:mm:ss", so the hour
                                                // shows as 0.
                                                var _date = Convert.ToDateTime(formatDate, CultureInfo.CreateSpecificCulture("es-MX"));
                                                newRow[col.ColumnName] = _date.ToString("yyyy-MM-dd H:mm:ss");
                                            }
                                            else
                                            {
                                                newRow[col.ColumnName] = DBNull.Value;
                                            }

                                        }
                                        // Reached whether or not the source field exists in Field.
                                        // With no matching Field row, the column keeps its default
                                        // value.
                                        continue;
                                    }
                                    else if (col.ColumnName != "ULTIMOUSR" && col.ColumnName != "ACTUALIZADO" && col.ColumnName != "NUMDOCPADRE" && col.ColumnName != "BLQPADRE" && col.ColumnName != "CONT_ENC")
                                    {
                                        DataRow[] dr = ds.Tables["Field"].Select("FieldName='" + col.ColumnName + "'");
                                        if (dr.Length != 0)
                                        {
                                            if (dr[0]["FieldType"].ToString() == "TEXTO")
                                            {
                                                // TEXTO copies the CSV cell as it is, except that
                                                // single quotes are removed.
                                                newRow[col.ColumnName] = csvRow[Convert.ToInt32(dr[0]["Position"]) - 1].ToString().Replace("'", "");
                                            }
                                            if (dr[0]["FieldType"].ToString() == "FECHA")
                                            {

                                                // The Spanish a. m./p. m. markers are removed before
                                                // parsing with es-MX. The emptiness test below
                                                // checks the raw cell, not the stripped text.
                                                string sFecha = csvRow[Convert.ToInt32(dr[0]["Position"]) - 1].ToString().Replace(" p. m.", "").Replace(" P. M.", "").Replace(" a. m.", "").Replace(" A. M.", "");
                                                if (!string.IsNullOrEmpty(csvRow[Convert.ToInt32(dr[0]["Position"]) - 1].ToString()))
                                                {
                                                    var _date = Convert.ToDateTime(sFecha, CultureInfo.CreateSpecificCulture("es-MX"));
                                                    newRow[col.ColumnName] = _date.ToString("yyyy-MM-dd H:mm:ss");
                                                }
                                                else
                                                    newRow[col.ColumnName] = DBNull.Value;

                                            }
                                            // Only "TRUE" or "FALSE", after trimming and in any
                                            // case, set the bit. Any other text leaves the cell at
                                            // the new row's default value.
                                            if (dr[0]["FieldType"].ToString() == "BIT")
                                            {
                                                if (csvRow[Convert.ToInt32(dr[0]["Position"]) - 1].ToString().ToUpper().Trim() == "FALSE")
                                                {
                                                    newRow[col.ColumnName] = false;
                                                }
                                                else if (csvRow[Convert.ToInt32(dr[0]["Position"]) - 1].ToString().ToUpper().Trim() == "TRUE")
                                                {
                                                    newRow[col.ColumnName] = true;
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                            catch (Exception ex)
                            {

                                // Rethrows with the message only, so the outer catch adds the
                                // ImportarCSVLN prefix to the text of the original exception.
                                throw new Exception(ex.Message);
                            }
                        }
                       
                        // The row is added only after every column has been handled, so a
                        // conversion failure in any column stops the whole import before anything
                        // is written.
                        dt.Rows.Add(newRow);
                        iTotalFolios++;
                        
                    }
                }

                // With no data rows, the table is not truncated, nothing is copied and FOL_ACT
                // stays unchanged.
                if (dt.Rows.Count > 0)
                {
                 
                   
                    // Truncate runs before the copy so the table ends up with only this import's
                    // rows. For N data rows, iTotalFolios is N + 1 after the loop, so FOL_ACT is
                    // set to N + 2; for example, 3 rows set it to 5.
                    TruncateTable(headerTableName, newConn);
                    BulkIns(dt, headerTableName, ds, newConn);
                    UpdateFolioActual(BookName, iTotalFolios + 1, newConn);
                }
            }
            catch (Exception ex)
            {

                throw new Exception("CLS_DownloadDAL.ImportarCSVLN: " + ex.Message);
            }
        }



        /// <summary>
        /// Returns, for each article (69, 69B, 69BBis) and each non-empty Tipo, the count of
        /// downloaded rows, the count of other rows, and their sum. The query runs on the project
        /// database when one is configured.
        /// </summary>
        public System.Data.DataTable GetResultImport()
        {
            try
            {
                CLS_ConfiguracionLNBAL configBAL = new CLS_ConfiguracionLNBAL();
                CLS_ConfiguracionLNInfo configInfo = configBAL.GetGeneralConfigInfo();
                string newConn = string.Empty;

                if (configInfo.IdProject > 0)
                {
                    BusinessLayer.Funciones.Funciones funciones = new BusinessLayer.Funciones.Funciones();
                    newConn = funciones.NewConnectionString(configInfo.IdProject);
                }
                else
                {
                    newConn = this.ConnectionString;
                }
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                // #Descargados holds the downloaded counts. For LN69 it counts only rows that are
                // also not deleted, while LN69B and LN69BBis ignore Eliminado.
                sb.AppendLine("CREATE TABLE #Descargados (ArticuloWS NVARCHAR(5),TipoWS NVARCHAR(100),TotalesWS INT)");
                sb.AppendLine("INSERT INTO #Descargados SELECT '69' AS ArticuloWS,Tipo AS TipoWS,COUNT(Tipo) AS TotalesWS");
                sb.AppendLine("FROM LN69");
                sb.AppendLine("WHERE Descargado =1 and Eliminado =0 AND ISNULL(Tipo,'')<>''");
                sb.AppendLine("GROUP BY Tipo");
                // UNION removes duplicate rows, but each branch has its own ArticuloWS value, so
                // no counts from different tables merge.
                sb.AppendLine("UNION");
                sb.AppendLine("SELECT '69B' as ArticuloWS,Tipo as TipoWS,COUNT(Tipo) as TotalesWS");
                sb.AppendLine("FROM LN69B");
                sb.AppendLine("WHERE Descargado =1 and (ISNULL(Tipo,'')<>'')");
                sb.AppendLine("GROUP BY Tipo");
                sb.AppendLine("UNION");
                sb.AppendLine("SELECT '69BBis' as ArticuloWS,Tipo as TipoWS,COUNT(Tipo) as TotalesWS");
                sb.AppendLine("FROM LN69BBis");
                sb.AppendLine("WHERE Descargado =1 and (ISNULL(Tipo,'')<>'')");
                sb.AppendLine("GROUP BY Tipo");
                sb.AppendLine("");
                sb.AppendLine("CREATE TABLE #Eliminados (ArticuloWS NVARCHAR(5),TipoWS NVARCHAR(100),TotalesWS INT)");
                sb.AppendLine("INSERT INTO  #Eliminados SELECT '69' AS ArticuloWS,Tipo AS TipoWS,COUNT(Tipo) AS TotalesWS");
                sb.AppendLine("FROM LN69");
                // AND binds before OR, so the non-empty Tipo test applies only to the first pair.
                // Rows with Descargado 0 and Eliminado 1, or both 1, are counted whatever their
                // Tipo.
                sb.AppendLine("WHERE (ISNULL(Tipo,'')<>'') and (Descargado =0 and Eliminado =0) or(Descargado =0 and Eliminado =1)or(Descargado =1 and Eliminado =1)");
                sb.AppendLine("GROUP BY Tipo");
                sb.AppendLine("UNION");
                sb.AppendLine("SELECT '69B' AS ArticuloWS,Tipo AS TipoWS,COUNT(Tipo) AS TotalesWS");
                sb.AppendLine("FROM LN69B");
                sb.AppendLine("WHERE Descargado =0 and (ISNULL(Tipo,'')<>'')");
                sb.AppendLine("GROUP BY Tipo");
                sb.AppendLine("UNION");
                sb.AppendLine("SELECT '69BBis' AS ArticuloWS,Tipo AS TipoWS,COUNT(Tipo) AS TotalesWS");
                sb.AppendLine("FROM LN69BBis");
                sb.AppendLine("WHERE Descargado =0 and (ISNULL(Tipo,'')<>'')");
                sb.AppendLine("GROUP BY Tipo");
                sb.AppendLine("");
                // The LEFT JOIN starts from #Descargados. A Tipo that appears only among the other
                // rows has no result row, and a missing count on the right becomes 0 through
                // ISNULL.
                sb.AppendLine("SELECT D.ArticuloWS as ArticuloLocal,D.TipoWS as TipoLocal, D.TotalesWS AS TOT_DescargadosLocal, isnull(E.TotalesWS,0) as TOT_EliminadosLocal,(D.TotalesWS+isnull(E.TotalesWS,0)) as GranTotalLocal  FROM #Descargados D");
                sb.AppendLine("LEFT OUTER JOIN");
                sb.AppendLine("#Eliminados E ON E.ArticuloWS = D.ArticuloWS AND E.TipoWS = D.TipoWS ");
                // Both temporary tables are dropped in the same batch, so a later call on the same
                // session can create them again.
                sb.AppendLine("DROP TABLE #Eliminados ");
                sb.AppendLine("DROP TABLE #Descargados");
                return SqlHelper.ExecuteDatatable(sb.ToString(), newConn);
            }
            catch (Exception ex)
            {

                throw new Exception("CLS_DownloadDAL.GetResultImport: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the FHA_CAMBIO_DOC of the LN69BBis row with the highest CVE_ENC, as text. It
        /// returns "" when the table has 12 or fewer columns or no rows. It uses
        /// this.ConnectionString, not the project connection that ImportarCSVLN chooses.
        /// </summary>
        public string UltimaFechaDoc69BBis()
        {
            try
            {
                System.Text.StringBuilder sb = new StringBuilder();

                sb.AppendLine("select top 0 * from LN69BBis order by CVE_ENC  desc");
                DataTable dtValida = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);

                // The TOP 0 query only counts columns. The date column is read only when the table
                // has more than 12 columns.
                if (dtValida.Columns.Count > 12)
                {
                    sb = new StringBuilder();
                    sb.AppendLine("select top 1 FHA_CAMBIO_DOC from LN69BBis order by CVE_ENC  desc");
                    dtValida = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                    if (dtValida.Rows.Count > 0)
                    {
                        return dtValida.Rows[0]["FHA_CAMBIO_DOC"].ToString();
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_DownloadDAL.UltimaFechaDoc69BBis: " + ex.Message);
            }
        }

        /// <summary>
        /// Same lookup as UltimaFechaDoc69BBis, run against LN69B.
        /// </summary>
        public string UltimaFechaDoc69B()
        {
            try
            {
                System.Text.StringBuilder sb = new StringBuilder();

                sb.AppendLine("select top 0 * from LN69B order by CVE_ENC  desc");
                DataTable dtValida = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);

                if (dtValida.Columns.Count > 12)
                {
                    sb = new StringBuilder();
                    sb.AppendLine("select top 1 FHA_CAMBIO_DOC from LN69B order by CVE_ENC  desc");
                    dtValida = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                    if (dtValida.Rows.Count > 0)
                    {
                        return dtValida.Rows[0]["FHA_CAMBIO_DOC"].ToString();
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_DownloadDAL.UltimaFechaDoc69B: " + ex.Message);
            }
        }



        /// <summary>
        /// Returns FHA_CAMBIO_SAT from the LN69 row with the highest CVE_ENC. Like the methods
        /// above, it returns "" when the table has no more than 12 columns or is empty.
        /// </summary>
        public string UltimaFechaDocSAT69()
        {
            try
            {
                System.Text.StringBuilder sb = new StringBuilder();

                sb.AppendLine("select top 0 * from LN69 order by CVE_ENC  desc");
                DataTable dtValida = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);

                if (dtValida.Columns.Count > 12)
                {
                    sb = new StringBuilder();
                    sb.AppendLine("select top 1 FHA_CAMBIO_SAT from LN69 order by CVE_ENC  desc");
                    dtValida = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                    if (dtValida.Rows.Count > 0)
                    {
                        return dtValida.Rows[0]["FHA_CAMBIO_SAT"].ToString();
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_DownloadDAL.UltimaFechaDocSAT69: " + ex.Message);
            }
        }

        /// <summary>
        /// Same lookup as UltimaFechaDocSAT69, run against LN69B.
        /// </summary>
        public string UltimaFechaDocSAT69B()
        {
            try
            {
                System.Text.StringBuilder sb = new StringBuilder();

                sb.AppendLine("select top 0 * from LN69B order by CVE_ENC  desc");
                DataTable dtValida = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);

                if (dtValida.Columns.Count > 12)
                {
                    sb = new StringBuilder();
                    sb.AppendLine("select top 1 FHA_CAMBIO_SAT from LN69B order by CVE_ENC  desc");
                    dtValida = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                    if (dtValida.Rows.Count > 0)
                    {
                        return dtValida.Rows[0]["FHA_CAMBIO_SAT"].ToString();
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_DownloadDAL.UltimaFechaDocSAT69B: " + ex.Message);
            }
        }


        /// <summary>
        /// Same lookup as UltimaFechaDocSAT69, run against LN69BBis.
        /// </summary>
        public string UltimaFechaDocSAT69BBis()
        {
            try
            {
                System.Text.StringBuilder sb = new StringBuilder();

                sb.AppendLine("select top 0 * from LN69BBis order by CVE_ENC  desc");
                DataTable dtValida = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);

                if (dtValida.Columns.Count > 12)
                {
                    sb = new StringBuilder();
                    sb.AppendLine("select top 1 FHA_CAMBIO_SAT from LN69BBis order by CVE_ENC  desc");
                    dtValida = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                    if (dtValida.Rows.Count > 0)
                    {
                        return dtValida.Rows[0]["FHA_CAMBIO_SAT"].ToString();
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_DownloadDAL.UltimaFechaDocSAT69BBis: " + ex.Message);
            }
        }

        /// <summary>
        /// Drops the table only if it exists and no dbCONF_BLOQ row with ESTATUS 'A' has DES_BLOQ
        /// equal to its name. A table that belongs to an active book is kept. If the table does not
        /// exist, nothing happens.
        /// </summary>
        public void DropTablaLN(string TableName)
        {
            try
            {

                System.Text.StringBuilder query = new System.Text.StringBuilder();
                query.AppendLine("IF OBJECT_ID('" + EscapeLiteral(TableName) + "') IS NOT NULL BEGIN");
                query.AppendLine("	IF ((SELECT COUNT(*) FROM dbCONF_BLOQ WHERE DES_BLOQ ='" + EscapeLiteral(TableName) + "' AND ESTATUS ='A')=0)BEGIN");
                // Here the table name is inserted as given, while the two tests above use the
                // escaped literal.
                query.AppendLine("		DROP TABLE " + TableName);
                query.AppendLine("	END");
                query.AppendLine("END");
                SqlHelper.ExecuteNonQuery(query.ToString(), ConnectionString);
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_DownloadDAL.DropTablaLN " + TableName + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Sets FOL_ACT for every active dbCONF_BLOQ row whose DES_BLOQ matches BookName. If no row
        /// matches, nothing is changed and no error is raised.
        /// </summary>
        public void UpdateFolioActual(string BookName, int NuevoTotalFolios, string NewConn)
        {
            try
            {
                System.Text.StringBuilder query = new StringBuilder();
                query.AppendLine(string.Format("UPDATE dbCONF_BLOQ SET FOL_ACT ={0} WHERE DES_BLOQ = '{1}' AND ESTATUS ='A'", NuevoTotalFolios, EscapeLiteral(BookName)));
                SqlHelper.ExecuteNonQuery(query.ToString(), NewConn);

            }
            catch (Exception ex)
            {

                throw new Exception("CLS_DownloadDAL.UpdateFolioActual " + BookName + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Creates a table with only the Field columns, with no identity key or base columns, on
        /// the caller's open connection. It always returns "" on success. TEXTO sizes follow the
        /// same rules as FormatFieldSize: MAX in any case, or any number above 4000, becomes MAX.
        /// </summary>
        public string CreateTableTMP(System.Data.DataSet ds, string TableName, System.Data.SqlClient.SqlConnection Connection)
        {
            try
            {
                string columntype = string.Empty;
                string table = string.Empty;
                foreach (DataRow row in ds.Tables["Field"].Rows)
                {
                    string size = string.Empty;
                    // Only TEXTO rows with a non-empty size reach the number parse. A non-numeric
                    // size other than MAX makes Convert.ToInt32 throw, and the catch below wraps
                    // the error.
                    if (!string.IsNullOrEmpty(row["FieldSize"].ToString()) && row["FieldType"].ToString().ToUpper() == "TEXTO")
                    {
                        if (row["FieldSize"].ToString().ToUpper() == "MAX")
                            size = "MAX";
                        else if (Convert.ToInt32(row["FieldSize"].ToString()) > 4000)
                            size = "MAX";
                        else
                            size = row["FieldSize"].ToString();
                    }

                    if (row["FieldType"].ToString() == "TEXTO")
                    {
                        columntype = "[NVARCHAR](" + size + ")";
                    }
                    if (row["FieldType"].ToString() == "FECHA")
                    {
                        columntype = "[DATETIME]";
                    }
                    if (row["FieldType"].ToString() == "BIT")
                    {
                        columntype = "[BIT]";
                    }
                    // NUMERO is mapped to FLOAT, as in CreateTableDinamic and AlterTableDinamic.
                    if (row["FieldType"].ToString() == "NUMERO")
                    {
                        columntype = "[FLOAT]";
                    }
                    table = table + QuoteIdentifier(row["FieldName"].ToString()) + " " + columntype + " NULL,";
                    columntype = string.Empty;
                }
                table = table.Substring(0, table.Length - 1);

                // Running on the given connection means a "#" temporary table is visible to later
                // bulk copies on that same session.
                SqlHelper.ExecuteDatatable("CREATE TABLE [dbo]." + QuoteIdentifier(TableName) + "(" + table + ")", Connection);
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_DownloadDAL.CreateTableTMP: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates a one-column table with a single RFC NVARCHAR(50) column on the caller's
        /// connection, ready for BulkInsIndividual. It always returns "" on success.
        /// </summary>
        public string CreateTableRFCIndividual(string TableName, System.Data.SqlClient.SqlConnection Connection)
        {
            try
            {

                SqlHelper.ExecuteDatatable("CREATE TABLE [dbo]." + QuoteIdentifier(TableName) + "(RFC NVARCHAR(50))", Connection);
                return "";
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_DownloadDAL.CreateTableRFCIndividual: " + ex.Message);
            }
        }

        /// <summary>
        /// With no column mappings, SqlBulkCopy matches columns by position, so the columns of dt
        /// must be in the same order as the destination table, as with the single RFC column made
        /// by CreateTableRFCIndividual.
        /// </summary>
        public void BulkInsIndividual(System.Data.DataTable dt, string TableName, SqlConnection _Connect)
        {
            try
            {
                using (var bulkCopy = new SqlBulkCopy(_Connect))
                {
                    bulkCopy.DestinationTableName = TableName;
                    bulkCopy.BulkCopyTimeout = 1000;
                    bulkCopy.WriteToServer(dt);
                    bulkCopy.Close();
                }
            }
            catch (Exception ex)
            {

                throw new Exception("CLS_DownloadDAL.BulkInsIndividual: " + ex.Message);
            }
        }


    }
}
