// Stand-in for the maker's framework (CoreFoundation eBook: the book registry, books and their tables,
// the module installer base). Written from the project's callers only; real work through SqlClient.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    public class CLS_BookInfo
    {
        public enum eStatus { A, Active, Inactive }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string HeaderTableName { get; set; }
        public string DetailTableName { get; set; }
        public int ActualFolio { get; set; }
        public int InitialFolio { get; set; }
        public string LastUser { get; set; }
        public eStatus Status { get; set; }
        public bool IsForModule { get; set; }
        public string ModuleName { get; set; }
        public string MandatoryParameters { get; set; }
        public string MandatoryProcess { get; set; }
    }

    public class CLS_TemplateInfo
    {
        public enum eType { Normal, Asistente }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>One book a module registers: its header, its template (fields) and the module name.</summary>
    public class CLS_BookStructure
    {
        public CLS_BookStructure(string assemblyName, CLS_BookInfo book, string description, CLS_Template template)
        {
            AssemblyName = assemblyName;
            Book = book;
            Description = description;
            Template = template;
        }

        public string AssemblyName { get; set; }
        public CLS_BookInfo Book { get; set; }
        public string Description { get; set; }
        public CLS_Template Template { get; set; }
    }

    public class CLS_Template
    {
        public CLS_Template()
        {
            Fields = new CLS_Template_Field_Collection();
        }

        /// <summary>The stored template of that name (Id 0 when there is none).</summary>
        public CLS_Template(string name) : this()
        {
            Description = name;
            object id = SqlHelper.Scalar(CONFIG.SystemConnectionString, "SELECT ID FROM DBTEMPLATES WHERE NAME = @n", "@n", name);
            Id = id == null ? 0 : Convert.ToInt32(id);
        }

        public int Id { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
        public CLS_TemplateInfo.eType TemplateType { get; set; }
        public CLS_Template_Field_Collection Fields { get; set; }
    }

    public class CLS_Template_Field_Collection : List<CLS_Template_Fields>
    {
    }

    public class CLS_Template_Fields
    {
        public string FieldName { get; set; }
        public string Description { get; set; }
        /// <summary>TEXTO, CLAVE, NUMERO, FECHA, SINO or ARCHIVO.</summary>
        public string FieldType { get; set; }
        public string Letter { get; set; }
        public string DefaultValue { get; set; }
        /// <summary>'E' header, 'D' detail.</summary>
        public char SectionType { get; set; } = 'E';
        public int Coord_X { get; set; }
        public int Coord_Y { get; set; }
        public int TabIndex { get; set; }
        public int Length { get; set; }
        public int BaseField { get; set; }
        public int Width { get; set; }
        public bool Hide { get; set; }
        public bool isMandatory { get; set; }
        public bool MultiLine { get; set; }
        public bool IsEmail { get; set; }
        public bool Read_Only { get; set; }
        public bool ActualizaChecka { get; set; }
    }

    /// <summary>Which module registered which book.</summary>
    public static class CLS_AppExtAssemblyBookConfig
    {
        public static void RegisterBookStruct(string assemblyName, int bookId, CLS_BookStructure structure)
        {
            SqlHelper.NonQuery(CONFIG.SystemConnectionString,
                "IF NOT EXISTS (SELECT 1 FROM DBAPPEXTASSEMBLYBOOK WHERE ASSEMBLYNAME = @a AND CVE_BLOQ = @b) " +
                "INSERT INTO DBAPPEXTASSEMBLYBOOK (ASSEMBLYNAME, CVE_BLOQ, DESCRIPCION) VALUES (@a, @b, @d)",
                "@a", assemblyName, "@b", bookId, "@d", structure?.Description);
        }
    }

    /// <summary>
    /// Base of a module's installer ("CHK"). ExecuteAssemblyBookStructure creates the framework's own
    /// tables when missing (embedded Schema.sql), then registers and creates or alters each book of
    /// GetDefaultBookStruct, reporting progress in ProgressTable and through ProgressPercent.
    /// </summary>
    public abstract class CLS_AssemblyStructure
    {
        /// <summary>One row per step: Paso, Descripcion, Estado.</summary>
        public DataTable ProgressTable { get; } = NewProgressTable();

        public event Action<int> ProgressPercent;

        public abstract string GetAssemblyName();
        public abstract string GetAssemblyDescription();
        public abstract Image GetAssemblyIcon();
        public abstract string GetAssemblyUrl();
        public abstract List<CLS_BookStructure> GetDefaultBookStruct();

        public virtual int ExecuteAssemblyBookStructure()
        {
            List<CLS_BookStructure> structures = GetDefaultBookStruct() ?? new List<CLS_BookStructure>();
            ProgressTable.Rows.Clear();
            ProgressTable.Rows.Add(0, "Tablas del sistema", "Pendiente");
            for (int i = 0; i < structures.Count; i++)
                ProgressTable.Rows.Add(i + 1, structures[i].Book.Name, "Pendiente");

            InstallSchema();
            InstallSchema("LORVAVEX.AuditaNET.sql");
            Report(0, structures.Count);

            string assemblyName = structures.Count > 0 && !string.IsNullOrEmpty(structures[0].AssemblyName) ? structures[0].AssemblyName : GetAssemblyName();
            var book = new CLS_Book { ConnectionString = CONFIG.SystemConnectionString };
            int count = 0;
            for (int i = 0; i < structures.Count; i++)
            {
                bool reload = false;
                CLS_BookStructure structure = structures[i];
                structure.Book.IsForModule = true;
                if (string.IsNullOrEmpty(structure.Book.ModuleName)) structure.Book.ModuleName = structure.AssemblyName;
                int id = book.VerifyBookStruct(structure.Book, structure.Template, ref reload);
                CLS_AppExtAssemblyBookConfig.RegisterBookStruct(structure.AssemblyName, id, structure);
                count++;
                Report(i + 1, structures.Count);
            }
            Chk_Net.BusinessLayer.CLS_SatelliteBAL.Register(assemblyName, GetAssemblyDescription());
            return count;
        }

        private void Report(int step, int total)
        {
            ProgressTable.Rows[step]["Estado"] = "Terminado";
            ProgressPercent?.Invoke(total == 0 ? 100 : step * 100 / total);
        }

        private static DataTable NewProgressTable()
        {
            var table = new DataTable("Progreso");
            table.Columns.Add("Paso", typeof(int));
            table.Columns.Add("Descripcion", typeof(string));
            table.Columns.Add("Estado", typeof(string));
            return table;
        }

        /// <summary>
        /// Runs Schema.sql: its batches (split on lines "GO") before the line "-- ESTUDER" on the
        /// eBook database, those after it on the Estuder database. AuditaNET.sql runs the same way.
        /// </summary>
        internal static void InstallSchema(string resource = "LORVAVEX.Schema.sql")
        {
            string script;
            using (Stream stream = typeof(CLS_AssemblyStructure).Assembly.GetManifestResourceStream(resource))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                script = reader.ReadToEnd();
            string connection = CONFIG.SystemConnectionString;
            var batch = new StringBuilder();
            foreach (string line in script.Replace("\r", "").Split('\n'))
            {
                string trimmed = line.Trim();
                if (trimmed.Equals("GO", StringComparison.OrdinalIgnoreCase) || trimmed == "-- ESTUDER")
                {
                    if (batch.ToString().Trim().Length > 0) SqlHelper.ExecuteNonQuery(batch.ToString(), connection);
                    batch.Clear();
                    if (trimmed == "-- ESTUDER") connection = CONFIG.EstuderConnectionString;
                }
                else batch.AppendLine(line);
            }
            if (batch.ToString().Trim().Length > 0) SqlHelper.ExecuteNonQuery(batch.ToString(), connection);
        }
    }

    public class CLS_HELP
    {
        public int GetHelpId(string helpName)
        {
            object id = SqlHelper.Scalar(CONFIG.SystemConnectionString, "SELECT ID FROM DBHELP WHERE NAME = @n", "@n", helpName);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        /// <summary>Creates or updates an F4 help over a template's book; returns its id.</summary>
        public int Save(string helpName, string templateName, CLS_TabEstInfo columns)
        {
            int id = GetHelpId(helpName);
            if (id == 0)
                id = Convert.ToInt32(SqlHelper.Scalar(CONFIG.SystemConnectionString,
                    "INSERT INTO DBHELP (NAME, TEMPLATENAME, HEADER1, FIELD1, HEADER2, FIELD2, FILTERID) VALUES (@n, @t, @h1, @f1, @h2, @f2, @fi); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    "@n", helpName, "@t", templateName, "@h1", columns.Header1, "@f1", columns.Field1, "@h2", columns.Header2, "@f2", columns.Field2, "@fi", columns.FilterId));
            else
                SqlHelper.NonQuery(CONFIG.SystemConnectionString,
                    "UPDATE DBHELP SET TEMPLATENAME = @t, HEADER1 = @h1, FIELD1 = @f1, HEADER2 = @h2, FIELD2 = @f2, FILTERID = @fi WHERE ID = @id",
                    "@t", templateName, "@h1", columns.Header1, "@f1", columns.Field1, "@h2", columns.Header2, "@f2", columns.Field2, "@fi", columns.FilterId, "@id", id);
            return id;
        }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;

    /// <summary>The book registry (dbCONF_BLOQ / DBMAESTRA / DBTEMPLATES) and each book's tables.</summary>
    public class CLS_Book
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        public CLS_BookInfo GetBook(string name)
        {
            DataTable table = SqlHelper.Table(ConnectionString,
                "SELECT B.CVE_BLOQ, B.DES_BLOQ, B.DESCRIPCION, B.FOL_ACT, B.FOL_INI, B.ESTATUS, B.ULTIMOUSR, B.MODULO, B.ISFORMODULE, M.TAB_ENC, M.TAB_DET " +
                "FROM dbCONF_BLOQ B INNER JOIN DBMAESTRA M ON M.CVE_BLOQ = B.CVE_BLOQ WHERE B.DES_BLOQ = @n", "@n", name);
            if (table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            return new CLS_BookInfo
            {
                Id = Convert.ToInt32(row["CVE_BLOQ"]),
                Name = Convert.ToString(row["DES_BLOQ"]),
                Description = Convert.ToString(row["DESCRIPCION"]),
                ActualFolio = row["FOL_ACT"] == DBNull.Value ? 0 : Convert.ToInt32(row["FOL_ACT"]),
                InitialFolio = row["FOL_INI"] == DBNull.Value ? 0 : Convert.ToInt32(row["FOL_INI"]),
                Status = Convert.ToString(row["ESTATUS"]) == "A" ? CLS_BookInfo.eStatus.Active : CLS_BookInfo.eStatus.Inactive,
                LastUser = Convert.ToString(row["ULTIMOUSR"]),
                ModuleName = Convert.ToString(row["MODULO"]),
                IsForModule = row["ISFORMODULE"] != DBNull.Value && Convert.ToBoolean(row["ISFORMODULE"]),
                HeaderTableName = Convert.ToString(row["TAB_ENC"]),
                DetailTableName = Convert.ToString(row["TAB_DET"]),
            };
        }

        /// <summary>
        /// Registers the book when new (folio, status, header table = HeaderTableName or the book's
        /// name, detail table = header + "DET" when the template has 'D' fields), stores its template,
        /// and creates its tables or adds the columns they lack. Returns the book's id.
        /// </summary>
        public int VerifyBookStruct(CLS_BookInfo bookInfo, CLS_Template template, ref bool reloadLogForm)
        {
            var fields = template?.Fields ?? new CLS_Template_Field_Collection();
            var header = fields.Where(f => f.SectionType != 'D').ToList();
            var detail = fields.Where(f => f.SectionType == 'D').ToList();
            CLS_BookInfo stored = GetBook(bookInfo.Name);
            string user = bookInfo.LastUser ?? gUsuario?.Login;
            int id;
            string headerTable, detailTable;
            if (stored == null)
            {
                headerTable = string.IsNullOrEmpty(bookInfo.HeaderTableName) ? bookInfo.Name : bookInfo.HeaderTableName;
                detailTable = detail.Count > 0 ? headerTable + "DET" : "";
                id = Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                    "INSERT INTO dbCONF_BLOQ (DES_BLOQ, DESCRIPCION, FOL_ACT, FOL_INI, ESTATUS, ULTIMOUSR, MODULO, ISFORMODULE, FHA_ALTA) " +
                    "VALUES (@n, @d, @fa, @fi, @e, @u, @m, @im, GETDATE()); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    "@n", bookInfo.Name, "@d", bookInfo.Description, "@fa", Math.Max(bookInfo.ActualFolio, 1), "@fi", Math.Max(bookInfo.InitialFolio, 1),
                    "@e", bookInfo.Status == CLS_BookInfo.eStatus.Inactive ? "I" : "A", "@u", user, "@m", bookInfo.ModuleName, "@im", bookInfo.IsForModule));
                SqlHelper.NonQuery(ConnectionString, "INSERT INTO DBMAESTRA (CVE_BLOQ, TAB_ENC, TAB_DET) VALUES (@b, @h, @t)", "@b", id, "@h", headerTable, "@t", detailTable);
                reloadLogForm = true;
            }
            else
            {
                id = stored.Id;
                headerTable = stored.HeaderTableName;
                detailTable = stored.DetailTableName;
                if (detail.Count > 0 && string.IsNullOrEmpty(detailTable))
                {
                    detailTable = headerTable + "DET";
                    SqlHelper.NonQuery(ConnectionString, "UPDATE DBMAESTRA SET TAB_DET = @t WHERE CVE_BLOQ = @b", "@t", detailTable, "@b", id);
                }
                SqlHelper.NonQuery(ConnectionString, "UPDATE dbCONF_BLOQ SET DESCRIPCION = @d, MODULO = @m, ISFORMODULE = @im, ULTIMOUSR = @u WHERE CVE_BLOQ = @b",
                    "@d", bookInfo.Description, "@m", bookInfo.ModuleName, "@im", bookInfo.IsForModule, "@u", user, "@b", id);
            }
            bookInfo.Id = id;
            bookInfo.HeaderTableName = headerTable;
            bookInfo.DetailTableName = detailTable;

            if (template != null)
            {
                object templateId = SqlHelper.Scalar(ConnectionString, "SELECT ID FROM DBTEMPLATES WHERE CVE_BLOQ = @b", "@b", id);
                if (templateId == null)
                    templateId = SqlHelper.Scalar(ConnectionString,
                        "INSERT INTO DBTEMPLATES (CVE_BLOQ, NAME, DESCRIPTION, VERSION, TEMPLATETYPE) VALUES (@b, @n, @d, @v, @t); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                        "@b", id, "@n", bookInfo.Name, "@d", template.Description, "@v", template.Version, "@t", (int)template.TemplateType);
                else
                    SqlHelper.NonQuery(ConnectionString, "UPDATE DBTEMPLATES SET DESCRIPTION = @d, VERSION = @v, TEMPLATETYPE = @t WHERE ID = @id",
                        "@d", template.Description, "@v", template.Version, "@t", (int)template.TemplateType, "@id", templateId);
                template.Id = Convert.ToInt32(templateId);
            }

            VerifyTable(headerTable, header, "CVE_ENC INT IDENTITY(1,1) PRIMARY KEY, CVE_BLOQ INT NULL, NUM_DOC INT NULL, FHA_ALTA DATETIME NULL, FHA_CAMBIO DATETIME NULL, " +
                "USUARIO NVARCHAR(50) NULL, ULTIMOUSR NVARCHAR(50) NULL, ACTUALIZADO BIT NULL, NUMDOCPADRE INT NULL, BLQPADRE INT NULL, CONT_ENC INT NULL");
            if (!string.IsNullOrEmpty(detailTable))
                VerifyTable(detailTable, detail, "CVE_DET INT IDENTITY(1,1) PRIMARY KEY, CVE_BLOQ INT NULL, NUM_DOC INT NULL, CONT_DET INT NULL");
            return id;
        }

        // Columns every book table has; a template field of the same name is that column.
        private static readonly HashSet<string> SystemColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "CVE_ENC", "CVE_DET", "CVE_BLOQ", "NUM_DOC", "FHA_ALTA", "FHA_CAMBIO", "USUARIO", "ULTIMOUSR", "ACTUALIZADO", "NUMDOCPADRE", "BLQPADRE", "CONT_ENC", "CONT_DET" };

        private void VerifyTable(string table, List<CLS_Template_Fields> fields, string systemColumns)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var unique = fields.Where(f => !string.IsNullOrEmpty(f.FieldName) && names.Add(f.FieldName)).ToList();
            if (SqlHelper.Scalar(ConnectionString, "SELECT OBJECT_ID(@t)", "@t", table) == null)
            {
                var sql = new StringBuilder("CREATE TABLE [" + table + "] (" + systemColumns);
                foreach (CLS_Template_Fields field in unique)
                    if (!SystemColumns.Contains(field.FieldName))
                        sql.Append(", [" + field.FieldName + "] " + SqlType(field) + " NULL");
                SqlHelper.ExecuteNonQuery(sql.Append(")").ToString(), ConnectionString);
                return;
            }
            DataTable existing = SqlHelper.ExecuteDatatable("SELECT TOP 0 * FROM [" + table + "]", ConnectionString);
            foreach (CLS_Template_Fields field in unique)
                if (!existing.Columns.Contains(field.FieldName))
                    SqlHelper.ExecuteNonQuery("ALTER TABLE [" + table + "] ADD [" + field.FieldName + "] " + SqlType(field) + " NULL", ConnectionString);
        }

        internal static string SqlType(CLS_Template_Fields field)
        {
            switch ((field.FieldType ?? "TEXTO").ToUpperInvariant())
            {
                case "CLAVE": return "NVARCHAR(" + (field.Length > 0 && field.Length <= 4000 ? field.Length : 50) + ")";
                case "NUMERO": return "DECIMAL(18,4)";
                case "FECHA": return "DATETIME";
                case "SINO": return "BIT";
                case "ARCHIVO": return "VARBINARY(MAX)";
                default: return field.Length > 0 && field.Length <= 4000 ? "NVARCHAR(" + field.Length + ")" : "NVARCHAR(MAX)";
            }
        }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer
{
    /// <summary>Reads the registry of books: table names and ids.</summary>
    public class CLS_MAESTRA
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>The header table of an active book; a detail table is found by its own name. "" when absent.</summary>
        public string GetHeaderTableName(string bookName)
        {
            object table = SqlHelper.Scalar(ConnectionString,
                "SELECT M.TAB_ENC FROM DBMAESTRA M INNER JOIN dbCONF_BLOQ B ON M.CVE_BLOQ = B.CVE_BLOQ WHERE B.DES_BLOQ = @n AND B.ESTATUS = 'A'", "@n", bookName);
            if (table == null)
                table = SqlHelper.Scalar(ConnectionString, "SELECT TAB_DET FROM DBMAESTRA WHERE TAB_DET = @n", "@n", bookName);
            return table == null ? string.Empty : table.ToString();
        }

        public int GetBookIdbyTableName(string tableName)
        {
            object id = SqlHelper.Scalar(ConnectionString, "SELECT CVE_BLOQ FROM DBMAESTRA WHERE TAB_ENC = @t", "@t", tableName);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        public string GetDetailTableName(int bookId)
        {
            object table = SqlHelper.Scalar(ConnectionString, "SELECT TAB_DET FROM DBMAESTRA WHERE CVE_BLOQ = @b", "@b", bookId);
            return table == null ? string.Empty : table.ToString();
        }
    }

    public class ModEnums
    {
        public enum FieldType { VarChar, Date, Int, IsBool, IsHeavyText }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;

    /// <summary>A column and its value (as text) for InsertinBook / UpdateinBook.</summary>
    public class CLS_FieldValues
    {
        public CLS_FieldValues(string fieldName, string value) : this(fieldName, value, ModEnums.FieldType.VarChar) { }

        public CLS_FieldValues(string fieldName, string value, ModEnums.FieldType fieldType)
        {
            FieldName = fieldName;
            Value = value;
            FieldType = fieldType;
        }

        public string FieldName { get; set; }
        public string Value { get; set; }
        public ModEnums.FieldType FieldType { get; set; }

        internal object SqlValue()
        {
            if (Value == null) return DBNull.Value;
            switch (FieldType)
            {
                case ModEnums.FieldType.Date:
                    return Value.Trim().Length == 0 ? (object)DBNull.Value : DateTime.Parse(Value, CultureInfo.CurrentCulture);
                case ModEnums.FieldType.Int:
                    return Value.Trim().Length == 0 ? (object)DBNull.Value : Convert.ToInt32(decimal.Parse(Value, CultureInfo.InvariantCulture));
                case ModEnums.FieldType.IsBool:
                    if (bool.TryParse(Value, out bool flag)) return flag ? 1 : 0;
                    return Value.Trim().Length == 0 ? 0 : Convert.ToInt32(decimal.Parse(Value, CultureInfo.InvariantCulture));
                default:
                    return Value;
            }
        }
    }

    /// <summary>Writes a document (header row and detail rows) into a book with the next folio.</summary>
    public static class Functions
    {
        /// <summary>Inserts the document with the book's next folio (NUM_DOC) and returns it.</summary>
        public static int InsertinBook(string bookName, List<CLS_FieldValues> header, List<List<CLS_FieldValues>> details, string connectionString)
        {
            CLS_BookInfo book = new CLS_Book { ConnectionString = connectionString }.GetBook(bookName);
            if (book == null) throw new Exception("InsertinBook: no existe el book " + bookName);
            int folio = Convert.ToInt32(SqlHelper.Scalar(connectionString, "SELECT FOL_ACT FROM dbCONF_BLOQ WHERE CVE_BLOQ = @b", "@b", book.Id));
            string user = gUsuario?.Login;
            var columns = new List<string> { "CVE_BLOQ", "NUM_DOC", "FHA_ALTA", "USUARIO" };
            var values = new List<object> { book.Id, folio, DateTime.Now, user };
            foreach (CLS_FieldValues field in header ?? new List<CLS_FieldValues>()) { columns.Add(field.FieldName); values.Add(field.SqlValue()); }
            Insert(book.HeaderTableName, columns, values, connectionString);
            SqlHelper.NonQuery(connectionString, "UPDATE dbCONF_BLOQ SET FOL_ACT = @f WHERE CVE_BLOQ = @b", "@f", folio + 1, "@b", book.Id);
            InsertDetails(book, folio, details, connectionString);
            return folio;
        }

        /// <summary>Updates the document NUM_DOC = id; given details replace the stored ones. Returns the rows updated.</summary>
        public static int UpdateinBook(string bookName, List<CLS_FieldValues> header, List<List<CLS_FieldValues>> details, int id, string connectionString)
        {
            CLS_BookInfo book = new CLS_Book { ConnectionString = connectionString }.GetBook(bookName);
            if (book == null) throw new Exception("UpdateinBook: no existe el book " + bookName);
            var sql = new StringBuilder("UPDATE [" + book.HeaderTableName + "] SET FHA_CAMBIO = @p0, ULTIMOUSR = @p1");
            var args = new List<object> { "@p0", DateTime.Now, "@p1", gUsuario?.Login };
            int n = 2;
            foreach (CLS_FieldValues field in header ?? new List<CLS_FieldValues>())
            {
                sql.Append(", [" + field.FieldName + "] = @p" + n);
                args.Add("@p" + n); args.Add(field.SqlValue()); n++;
            }
            sql.Append(" WHERE NUM_DOC = @id");
            args.Add("@id"); args.Add(id);
            int rows = SqlHelper.NonQuery(connectionString, sql.ToString(), args.ToArray());
            if (details != null && !string.IsNullOrEmpty(book.DetailTableName))
            {
                SqlHelper.NonQuery(connectionString, "DELETE FROM [" + book.DetailTableName + "] WHERE NUM_DOC = @id", "@id", id);
                InsertDetails(book, id, details, connectionString);
            }
            return rows;
        }

        private static void InsertDetails(CLS_BookInfo book, int folio, List<List<CLS_FieldValues>> details, string connectionString)
        {
            if (details == null || details.Count == 0) return;
            if (string.IsNullOrEmpty(book.DetailTableName)) throw new Exception("El book " + book.Name + " no tiene detalle");
            int line = 1;
            foreach (List<CLS_FieldValues> detail in details)
            {
                var columns = new List<string> { "CVE_BLOQ", "NUM_DOC", "CONT_DET" };
                var values = new List<object> { book.Id, folio, line++ };
                foreach (CLS_FieldValues field in detail) { columns.Add(field.FieldName); values.Add(field.SqlValue()); }
                Insert(book.DetailTableName, columns, values, connectionString);
            }
        }

        private static void Insert(string table, List<string> columns, List<object> values, string connectionString)
        {
            var args = new List<object>();
            for (int i = 0; i < columns.Count; i++) { args.Add("@p" + i); args.Add(values[i]); }
            SqlHelper.NonQuery(connectionString, "INSERT INTO [" + table + "] (" + string.Join(", ", columns.Select(c => "[" + c + "]")) +
                ") VALUES (" + string.Join(", ", Enumerable.Range(0, columns.Count).Select(i => "@p" + i)) + ")", args.ToArray());
        }
    }
}
