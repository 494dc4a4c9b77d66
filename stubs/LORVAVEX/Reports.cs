// Stand-in for the maker's framework (CoreFoundation eBook: reports and their prompts, file attachments,
// filters and F4 help, e-mail templates, subsets and buttons, procedure catalog, program parameters,
// dashboards, default books: company, clients, suppliers). Written from the project's callers only.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    public class CLS_ReportInfo
    {
        public enum eReportType { REPORT, SP }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string SQLStatement { get; set; }
        public string StoredProcedure { get; set; }
        public eReportType ReportType { get; set; }
        /// <summary>Whether a module's installer may overwrite this definition (true unless the stored row says otherwise).</summary>
        public bool ActualizarPorChk { get; set; } = true;
    }

    public class CLS_ReportQuestionInfo
    {
        public string FilterName { get; set; }
        public string FilterPrompt { get; set; }
        public string FieldType { get; set; }
        public string CompareOperator { get; set; }
        public string DefaultValue { get; set; }
        public bool Obligatorio { get; set; }
        public int HelpId { get; set; }
    }

    public class CLS_FileAttachInfo
    {
        public int Id { get; set; }
        public string ProgramSec { get; set; }
        public int IdSec { get; set; }
        public DateTime AttachDate { get; set; }
        public string FileName { get; set; }
        public byte[] FileData { get; set; }
    }

    public class CLS_TemplateFilters_Detail
    {
        public string VariableName { get; set; }
        /// <summary>"O" joins the next condition with OR, anything else with AND.</summary>
        public string Concatena { get; set; }
        public string FieldName { get; set; }
        public string FieldDescription { get; set; }
        public string FieldBookType { get; set; }
        public string SectionType { get; set; }
        public string Operator { get; set; }
        public string DefValue { get; set; }
    }

    /// <summary>The two columns an F4 help shows and the filter applied to its book.</summary>
    public class CLS_TabEstInfo
    {
        public string Header1 { get; set; }
        public string Field1 { get; set; }
        public string Header2 { get; set; }
        public string Field2 { get; set; }
        public int FilterId { get; set; }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>Report definitions (dbCONF_REPORTES) and their prompts.</summary>
    public class CLS_ReportBAL
    {
        private string ConnectionString => CONFIG.SystemConnectionString;

        public CLS_ReportInfo GetReport(string name)
        {
            DataTable table = SqlHelper.Table(ConnectionString,
                "SELECT ID, NAME, DESCRIPTION, SQLSTATEMENT, STOREDPROCEDURE, REPORTTYPE, ACTUALIZARPORCHK FROM dbCONF_REPORTES WHERE NAME = @n", "@n", name);
            if (table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            return new CLS_ReportInfo
            {
                Id = Convert.ToInt32(row["ID"]),
                Name = Convert.ToString(row["NAME"]),
                Description = Convert.ToString(row["DESCRIPTION"]),
                SQLStatement = Convert.ToString(row["SQLSTATEMENT"]),
                StoredProcedure = Convert.ToString(row["STOREDPROCEDURE"]),
                ReportType = (CLS_ReportInfo.eReportType)Convert.ToInt32(row["REPORTTYPE"]),
                ActualizarPorChk = row["ACTUALIZARPORCHK"] == DBNull.Value || Convert.ToBoolean(row["ACTUALIZARPORCHK"]),
            };
        }

        /// <summary>Creates or updates the report (by Id, else by name) and replaces its prompts; returns its Id.</summary>
        public int Save(CLS_ReportInfo report, List<CLS_ReportQuestionInfo> questions)
        {
            if (report.Id <= 0)
            {
                CLS_ReportInfo stored = GetReport(report.Name);
                if (stored != null) report.Id = stored.Id;
            }
            if (report.Id <= 0)
                report.Id = Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                    "INSERT INTO dbCONF_REPORTES (NAME, DESCRIPTION, SQLSTATEMENT, STOREDPROCEDURE, REPORTTYPE, ACTUALIZARPORCHK) VALUES (@n, @d, @s, @sp, @t, @a); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    "@n", report.Name, "@d", report.Description, "@s", report.SQLStatement, "@sp", report.StoredProcedure, "@t", (int)report.ReportType, "@a", report.ActualizarPorChk));
            else
                SqlHelper.NonQuery(ConnectionString,
                    "UPDATE dbCONF_REPORTES SET NAME = @n, DESCRIPTION = @d, SQLSTATEMENT = @s, STOREDPROCEDURE = @sp, REPORTTYPE = @t, ACTUALIZARPORCHK = @a WHERE ID = @id",
                    "@n", report.Name, "@d", report.Description, "@s", report.SQLStatement, "@sp", report.StoredProcedure, "@t", (int)report.ReportType, "@a", report.ActualizarPorChk, "@id", report.Id);
            SqlHelper.NonQuery(ConnectionString, "DELETE FROM dbCONF_REPORTES_PREGUNTAS WHERE REPORTID = @id", "@id", report.Id);
            int order = 1;
            foreach (CLS_ReportQuestionInfo q in questions ?? new List<CLS_ReportQuestionInfo>())
                SqlHelper.NonQuery(ConnectionString,
                    "INSERT INTO dbCONF_REPORTES_PREGUNTAS (REPORTID, ORDEN, FILTERNAME, FILTERPROMPT, FIELDTYPE, COMPAREOPERATOR, DEFAULTVALUE, OBLIGATORIO, HELPID) " +
                    "VALUES (@r, @o, @fn, @fp, @ft, @co, @dv, @ob, @h)",
                    "@r", report.Id, "@o", order++, "@fn", q.FilterName, "@fp", q.FilterPrompt, "@ft", q.FieldType, "@co", q.CompareOperator, "@dv", q.DefaultValue, "@ob", q.Obligatorio, "@h", q.HelpId);
            return report.Id;
        }

        /// <summary>Writes the report's .rpt attachment under basePath\Reports and returns its path ("" when it has none).</summary>
        public string GetRPTFilePath(string basePath, int reportId)
        {
            CLS_FileAttachInfo attach = new CLS_FileAttach().GetFileAttach("dbCONF_REPORTES", reportId, true);
            if (attach == null || attach.FileData == null) return string.Empty;
            string path = Path.Combine(Path.Combine(basePath, "Reports"), reportId + "_" + attach.FileName);
            PROCNASA.BusinessLayer.CLS_FileAccess.WriteFile(path, attach.FileData);
            return path;
        }
    }

    /// <summary>Files attached to a program section and record (DBFILEATTACH).</summary>
    public class CLS_FileAttach
    {
        private string ConnectionString => CONFIG.SystemConnectionString;

        /// <summary>The attachment of (programSec, idSec), null when none; withData = false leaves FileData empty.</summary>
        public CLS_FileAttachInfo GetFileAttach(string programSec, int idSec, bool withData)
        {
            DataTable table = SqlHelper.Table(ConnectionString,
                "SELECT ID, PROGRAMSEC, IDSEC, ATTACHDATE, FILENAME" + (withData ? ", FILEDATA" : "") + " FROM DBFILEATTACH WHERE PROGRAMSEC = @p AND IDSEC = @i", "@p", programSec, "@i", idSec);
            if (table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            return new CLS_FileAttachInfo
            {
                Id = Convert.ToInt32(row["ID"]),
                ProgramSec = Convert.ToString(row["PROGRAMSEC"]),
                IdSec = Convert.ToInt32(row["IDSEC"]),
                AttachDate = row["ATTACHDATE"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["ATTACHDATE"]),
                FileName = Convert.ToString(row["FILENAME"]),
                FileData = withData && row["FILEDATA"] != DBNull.Value ? (byte[])row["FILEDATA"] : null,
            };
        }

        public int Save(CLS_FileAttachInfo attach)
        {
            if (attach.Id <= 0)
                attach.Id = Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                    "INSERT INTO DBFILEATTACH (PROGRAMSEC, IDSEC, ATTACHDATE, FILENAME, FILEDATA) VALUES (@p, @i, @d, @f, @b); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    "@p", attach.ProgramSec, "@i", attach.IdSec, "@d", attach.AttachDate, "@f", attach.FileName, "@b", attach.FileData));
            else
                SqlHelper.NonQuery(ConnectionString, "UPDATE DBFILEATTACH SET PROGRAMSEC = @p, IDSEC = @i, ATTACHDATE = @d, FILENAME = @f, FILEDATA = @b WHERE ID = @id",
                    "@p", attach.ProgramSec, "@i", attach.IdSec, "@d", attach.AttachDate, "@f", attach.FileName, "@b", attach.FileData, "@id", attach.Id);
            return attach.Id;
        }
    }

    /// <summary>Saved filters of a template (DBFILTERS / DBFILTERSDET).</summary>
    public class CLS_TemplateFilters
    {
        public int FilterId { get; set; }
        public int TemplateId { get; set; }
        public string FilterDescription { get; set; }
        public string FilterSelection { get; set; }
        public List<CLS_TemplateFilters_Detail> FilterCollection { get; set; } = new List<CLS_TemplateFilters_Detail>();

        public static int GetFilterId(string filterDescription)
        {
            object id = SqlHelper.Scalar(CONFIG.SystemConnectionString, "SELECT ID FROM DBFILTERS WHERE DESCRIPTION = @d", "@d", filterDescription);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        /// <summary>The WHERE text of the conditions: with variables ([F] = @ftro1) or with their default values ([F] = 'x').</summary>
        public static string GenerateFilterString(List<CLS_TemplateFilters_Detail> details, bool withVariables)
        {
            var text = new StringBuilder();
            for (int i = 0; i < details.Count; i++)
            {
                CLS_TemplateFilters_Detail d = details[i];
                if (i > 0) text.Append(details[i - 1].Concatena == "O" ? " OR " : " AND ");
                string value = withVariables ? d.VariableName : "'" + (d.DefValue ?? "").Replace("'", "''") + "'";
                text.Append("[" + d.FieldName + "] " + (string.IsNullOrEmpty(d.Operator) ? "=" : d.Operator) + " " + value);
            }
            return text.ToString();
        }

        public int Save()
        {
            string cs = CONFIG.SystemConnectionString;
            if (FilterId <= 0)
                FilterId = Convert.ToInt32(SqlHelper.Scalar(cs,
                    "INSERT INTO DBFILTERS (DESCRIPTION, FILTERSELECTION, TEMPLATEID) VALUES (@d, @s, @t); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    "@d", FilterDescription, "@s", FilterSelection, "@t", TemplateId));
            else
                SqlHelper.NonQuery(cs, "UPDATE DBFILTERS SET DESCRIPTION = @d, FILTERSELECTION = @s, TEMPLATEID = @t WHERE ID = @id",
                    "@d", FilterDescription, "@s", FilterSelection, "@t", TemplateId, "@id", FilterId);
            SqlHelper.NonQuery(cs, "DELETE FROM DBFILTERSDET WHERE FILTERID = @id", "@id", FilterId);
            foreach (CLS_TemplateFilters_Detail d in FilterCollection ?? new List<CLS_TemplateFilters_Detail>())
                SqlHelper.NonQuery(cs,
                    "INSERT INTO DBFILTERSDET (FILTERID, VARIABLENAME, CONCATENA, FIELDNAME, FIELDDESCRIPTION, FIELDBOOKTYPE, SECTIONTYPE, OPERATOR, DEFVALUE) VALUES (@f, @v, @c, @fn, @fd, @ft, @s, @o, @dv)",
                    "@f", FilterId, "@v", d.VariableName, "@c", d.Concatena, "@fn", d.FieldName, "@fd", d.FieldDescription, "@ft", d.FieldBookType, "@s", d.SectionType, "@o", d.Operator, "@dv", d.DefValue);
            return FilterId;
        }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks
{
    public class CLS_EmailTemplateInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string EmailSender { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public class CLS_SubsetInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>The book (template) the subset shows.</summary>
        public string BookName { get; set; }
        /// <summary>The WHERE text applied to the book.</summary>
        public string Filter { get; set; }
    }

    public class CLS_ProceduresDbInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }
        public string StoredProcedure { get; set; }
    }

    public class CLS_ProgramParametersInfo
    {
        public int Id { get; set; }
        public int ProcedureId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class CLS_DashboardInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int ReportId { get; set; }
        public string Layout { get; set; }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks
{
    /// <summary>A button of a subset or form that runs an option (DBBUTTONS).</summary>
    public class CLS_ButtonInfo
    {
        public enum eType { OPEN_FORM, FilterSave }

        public int Id { get; set; }
        public int IdConfiguracion { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public short Order { get; set; }
        public Estuder.EntityObjects.CLS_OptionTypeInfo.eMinetraElement MinetraOptionType { get; set; }
        public string MinetraParameters { get; set; }
        public string OptionTypeId { get; set; }
        public string ProgramName { get; set; }
        public string ProgramSectionName { get; set; }
        public string Prompt { get; set; }
        public eType ProcessType { get; set; }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    public class CLS_EmailTemplate
    {
        private string ConnectionString => CONFIG.SystemConnectionString;

        public CLS_EmailTemplateInfo GetEmailTemplate(string name)
        {
            DataTable table = SqlHelper.Table(ConnectionString, "SELECT ID, NAME, DISPLAYNAME, EMAILSENDER, SUBJECT, BODY FROM DBEMAILTEMPLATES WHERE NAME = @n", "@n", name);
            if (table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            return new CLS_EmailTemplateInfo
            {
                Id = Convert.ToInt32(row["ID"]),
                Name = Convert.ToString(row["NAME"]),
                DisplayName = Convert.ToString(row["DISPLAYNAME"]),
                EmailSender = Convert.ToString(row["EMAILSENDER"]),
                Subject = Convert.ToString(row["SUBJECT"]),
                Body = Convert.ToString(row["BODY"]),
            };
        }

        /// <summary>Creates or updates the template of that name.</summary>
        public int Save(CLS_EmailTemplateInfo template)
        {
            if (template.Id <= 0) template.Id = GetEmailTemplate(template.Name)?.Id ?? 0;
            if (template.Id <= 0)
                template.Id = Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                    "INSERT INTO DBEMAILTEMPLATES (NAME, DISPLAYNAME, EMAILSENDER, SUBJECT, BODY) VALUES (@n, @dn, @e, @s, @b); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    "@n", template.Name, "@dn", template.DisplayName, "@e", template.EmailSender, "@s", template.Subject, "@b", template.Body));
            else
                SqlHelper.NonQuery(ConnectionString, "UPDATE DBEMAILTEMPLATES SET NAME = @n, DISPLAYNAME = @dn, EMAILSENDER = @e, SUBJECT = @s, BODY = @b WHERE ID = @id",
                    "@n", template.Name, "@dn", template.DisplayName, "@e", template.EmailSender, "@s", template.Subject, "@b", template.Body, "@id", template.Id);
            return template.Id;
        }
    }

    /// <summary>Catalog of SQL scripts (DBPROCEDURES: ID, NAME, DESCRIPTION, CODE, STOREDPROCEDURE, BASESTOREDPROCEDURE).</summary>
    public class CLS_ProceduresDbBAL
    {
        private string ConnectionString => CONFIG.SystemConnectionString;

        /// <summary>Creates (Id 0, or a new name) or updates the record; returns its Id.</summary>
        public int Save(CLS_ProceduresDbInfo procedure)
        {
            if (procedure.Id <= 0)
            {
                object id = SqlHelper.Scalar(ConnectionString, "SELECT ID FROM DBPROCEDURES WHERE NAME = @n", "@n", procedure.Name);
                procedure.Id = id == null ? 0 : Convert.ToInt32(id);
            }
            if (procedure.Id <= 0)
                procedure.Id = Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                    "INSERT INTO DBPROCEDURES (NAME, DESCRIPTION, CODE, STOREDPROCEDURE) VALUES (@n, @d, @c, @s); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    "@n", procedure.Name, "@d", procedure.Description, "@c", procedure.Code, "@s", procedure.StoredProcedure));
            else
                SqlHelper.NonQuery(ConnectionString, "UPDATE DBPROCEDURES SET NAME = @n, DESCRIPTION = @d, CODE = @c, STOREDPROCEDURE = @s WHERE ID = @id",
                    "@n", procedure.Name, "@d", procedure.Description, "@c", procedure.Code, "@s", procedure.StoredProcedure, "@id", procedure.Id);
            return procedure.Id;
        }

        public CLS_ProceduresDbInfo GetEntityObjects(int id)
        {
            DataTable table = SqlHelper.Table(ConnectionString, "SELECT ID, NAME, DESCRIPTION, CODE, STOREDPROCEDURE FROM DBPROCEDURES WHERE ID = @id", "@id", id);
            if (table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            return new CLS_ProceduresDbInfo
            {
                Id = Convert.ToInt32(row["ID"]),
                Name = Convert.ToString(row["NAME"]),
                Description = Convert.ToString(row["DESCRIPTION"]),
                Code = Convert.ToString(row["CODE"]),
                StoredProcedure = Convert.ToString(row["STOREDPROCEDURE"]),
            };
        }

        /// <summary>Keeps the record's current script as its base version.</summary>
        public void UpdateBaseStoredProcedure(CLS_ProceduresDbInfo procedure)
        {
            SqlHelper.NonQuery(ConnectionString, "UPDATE DBPROCEDURES SET BASESTOREDPROCEDURE = STOREDPROCEDURE WHERE ID = @id", "@id", procedure.Id);
        }
    }

    public class CLS_ProgramParametersBAL
    {
        public int Save(CLS_ProgramParametersInfo parameter)
        {
            parameter.Id = Convert.ToInt32(SqlHelper.Scalar(CONFIG.SystemConnectionString,
                "INSERT INTO DBPROGRAMPARAMETERS (PROCEDUREID, NAME, VALUE) VALUES (@p, @n, @v); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                "@p", parameter.ProcedureId, "@n", parameter.Name, "@v", parameter.Value));
            return parameter.Id;
        }
    }

    /// <summary>Subsets (saved views of a book) and their buttons (DBSUBSETS, DBBUTTONS).</summary>
    public class CLS_SubSet
    {
        private string ConnectionString => CONFIG.SystemConnectionString;

        public CLS_SubsetInfo GetSubSetConfiguration(string name)
        {
            DataTable table = SqlHelper.Table(ConnectionString, "SELECT ID, NAME, DESCRIPTION, BOOKNAME, FILTERSELECTION FROM DBSUBSETS WHERE NAME = @n", "@n", name);
            if (table.Rows.Count == 0) return null;
            DataRow row = table.Rows[0];
            return new CLS_SubsetInfo
            {
                Id = Convert.ToInt32(row["ID"]),
                Name = Convert.ToString(row["NAME"]),
                Description = Convert.ToString(row["DESCRIPTION"]),
                BookName = Convert.ToString(row["BOOKNAME"]),
                Filter = Convert.ToString(row["FILTERSELECTION"]),
            };
        }

        /// <summary>Creates or updates the subset of that name; returns its Id.</summary>
        public int Save(CLS_SubsetInfo subset)
        {
            if (subset.Id <= 0) subset.Id = GetSubSetConfiguration(subset.Name)?.Id ?? 0;
            if (subset.Id <= 0)
                subset.Id = Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                    "INSERT INTO DBSUBSETS (NAME, DESCRIPTION, BOOKNAME, FILTERSELECTION) VALUES (@n, @d, @b, @f); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    "@n", subset.Name, "@d", subset.Description, "@b", subset.BookName, "@f", subset.Filter));
            else
                SqlHelper.NonQuery(ConnectionString, "UPDATE DBSUBSETS SET NAME = @n, DESCRIPTION = @d, BOOKNAME = @b, FILTERSELECTION = @f WHERE ID = @id",
                    "@n", subset.Name, "@d", subset.Description, "@b", subset.BookName, "@f", subset.Filter, "@id", subset.Id);
            return subset.Id;
        }

        /// <summary>Adds the button to the subset, or updates the subset's button of the same description; returns its Id.</summary>
        public int SaveButton(int subsetId, CLS_ButtonInfo button)
        {
            object id = SqlHelper.Scalar(ConnectionString, "SELECT ID FROM DBBUTTONS WHERE SUBSETID = @s AND DESCRIPTION = @d", "@s", subsetId, "@d", button.Description);
            var values = new object[] { "@s", subsetId, "@d", button.Description, "@e", button.Enabled, "@o", (int)button.Order, "@mt", (int)button.MinetraOptionType,
                "@mp", button.MinetraParameters, "@ot", button.OptionTypeId, "@pn", button.ProgramName, "@ps", button.ProgramSectionName, "@pr", button.Prompt,
                "@pt", (int)button.ProcessType, "@ic", button.IdConfiguracion };
            if (id == null)
                return Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                    "INSERT INTO DBBUTTONS (SUBSETID, DESCRIPTION, ENABLED, ORDEN, MINETRAOPTIONTYPE, MINETRAPARAMETERS, OPTIONTYPEID, PROGRAMNAME, PROGRAMSECTIONNAME, PROMPT, PROCESSTYPE, IDCONFIGURACION) " +
                    "VALUES (@s, @d, @e, @o, @mt, @mp, @ot, @pn, @ps, @pr, @pt, @ic); SELECT CAST(SCOPE_IDENTITY() AS INT)", values));
            SqlHelper.NonQuery(ConnectionString,
                "UPDATE DBBUTTONS SET ENABLED = @e, ORDEN = @o, MINETRAOPTIONTYPE = @mt, MINETRAPARAMETERS = @mp, OPTIONTYPEID = @ot, PROGRAMNAME = @pn, " +
                "PROGRAMSECTIONNAME = @ps, PROMPT = @pr, PROCESSTYPE = @pt, IDCONFIGURACION = @ic WHERE SUBSETID = @s AND DESCRIPTION = @d", values);
            return Convert.ToInt32(id);
        }
    }

    /// <summary>Dashboards (DBDASHBOARDS): a name over a report.</summary>
    public class CLS_DashboardBAL
    {
        private string ConnectionString => CONFIG.SystemConnectionString;

        public int GetId(string name)
        {
            object id = SqlHelper.Scalar(ConnectionString, "SELECT ID FROM DBDASHBOARDS WHERE NAME = @n", "@n", name);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        /// <summary>Creates or updates the dashboard of that name; returns its Id.</summary>
        public int Save(CLS_DashboardInfo dashboard)
        {
            if (dashboard.Id <= 0) dashboard.Id = GetId(dashboard.Name);
            if (dashboard.Id <= 0)
                dashboard.Id = Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                    "INSERT INTO DBDASHBOARDS (NAME, DESCRIPTION, REPORTID, LAYOUT) VALUES (@n, @d, @r, @l); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    "@n", dashboard.Name, "@d", dashboard.Description, "@r", dashboard.ReportId, "@l", dashboard.Layout));
            else
                SqlHelper.NonQuery(ConnectionString, "UPDATE DBDASHBOARDS SET NAME = @n, DESCRIPTION = @d, REPORTID = @r, LAYOUT = @l WHERE ID = @id",
                    "@n", dashboard.Name, "@d", dashboard.Description, "@r", dashboard.ReportId, "@l", dashboard.Layout, "@id", dashboard.Id);
            return dashboard.Id;
        }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks
{
    public class CLS_CompaniaInfo
    {
        public int Id { get; set; }
        public string Rfc { get; set; }
        public string RazonSocial { get; set; }
    }

    /// <summary>The default "integrador" record of the clients or suppliers book.</summary>
    public class CLS_IntegradorInfo
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks
{
    /// <summary>The company book "eCompania" (one document).</summary>
    public class CLS_CompaniaBAL
    {
        public const string BookName = "eCompania";

        public CLS_BookStructure GetCompanyInfoBookStructure(string assemblyName)
        {
            return DefaultBook.Structure(assemblyName, BookName, "Datos de la empresa",
                new[] { "Rfc,RFC,CLAVE,13", "RazonSocial,Razón social,TEXTO,250", "Domicilio,Domicilio,TEXTO,500", "Email,Correo electrónico,TEXTO,250" });
        }

        /// <summary>The company's data; empty values while none is captured.</summary>
        public CLS_CompaniaInfo GetCompaniaInfo()
        {
            string table = new CLS_MAESTRA().GetHeaderTableName(BookName);
            var info = new CLS_CompaniaInfo { Rfc = string.Empty, RazonSocial = string.Empty };
            if (string.IsNullOrEmpty(table)) return info;
            DataTable rows = SqlHelper.ExecuteDatatable("SELECT TOP 1 NUM_DOC, Rfc, RazonSocial FROM [" + table + "] WHERE NUM_DOC > 0 ORDER BY NUM_DOC", CONFIG.SystemConnectionString);
            if (rows.Rows.Count == 0) return info;
            info.Id = Convert.ToInt32(rows.Rows[0]["NUM_DOC"]);
            info.Rfc = Convert.ToString(rows.Rows[0]["Rfc"]);
            info.RazonSocial = Convert.ToString(rows.Rows[0]["RazonSocial"]);
            return info;
        }
    }

    internal static class DefaultBook
    {
        /// <summary>A book whose fields are given as "Name,Description,TYPE,Length".</summary>
        internal static CLS_BookStructure Structure(string assemblyName, string bookName, string description, string[] fields)
        {
            var book = new CLS_BookInfo { Name = bookName, Description = description, HeaderTableName = bookName, ActualFolio = 1, InitialFolio = 1,
                LastUser = gUsuario?.Login, Status = CLS_BookInfo.eStatus.Active };
            var template = new CLS_Template { Description = bookName, Version = "1.0.0" };
            int y = 5;
            foreach (string field in fields)
            {
                string[] parts = field.Split(',');
                template.Fields.Add(new CLS_Template_Fields { FieldName = parts[0], Description = parts[1], FieldType = parts[2], Length = int.Parse(parts[3]),
                    SectionType = 'E', Coord_X = 5, Coord_Y = y += 20, TabIndex = y });
            }
            return new CLS_BookStructure(assemblyName, book, description, template);
        }

        /// <summary>The document of the book named nombre (created when missing).</summary>
        internal static CLS_IntegradorInfo GetOrCreate(string bookName, string nombre)
        {
            string cs = CONFIG.SystemConnectionString;
            string table = new CLS_MAESTRA().GetHeaderTableName(bookName);
            if (string.IsNullOrEmpty(table)) throw new Exception("No existe el book " + bookName);
            object id = SqlHelper.Scalar(cs, "SELECT TOP 1 NUM_DOC FROM [" + table + "] WHERE NUM_DOC > 0 AND Nombre = @n ORDER BY NUM_DOC", "@n", nombre);
            if (id == null)
                id = Common.DataLayer.Functions.InsertinBook(bookName, new List<Common.DataLayer.CLS_FieldValues>
                {
                    new Common.DataLayer.CLS_FieldValues("Clave", "INTEGRADOR"),
                    new Common.DataLayer.CLS_FieldValues("Nombre", nombre),
                }, null, cs);
            return new CLS_IntegradorInfo { Id = Convert.ToInt32(id), Nombre = nombre };
        }

        internal static readonly string[] PartyFields =
            { "Clave,Clave,CLAVE,20", "RFC,RFC,TEXTO,13", "Nombre,Nombre,TEXTO,250", "Email,Correo electrónico,TEXTO,250", "Division,División,TEXTO,50", "Sucursal,Sucursal,TEXTO,50" };
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.DefaultBooks
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;

    /// <summary>The clients book "eClient".</summary>
    public class Client
    {
        public const string BookName = "eClient";

        public CLS_BookStructure GetClientsBookStructure(string assemblyName)
        {
            return DefaultBook.Structure(assemblyName, BookName, "Clientes", DefaultBook.PartyFields);
        }

        public CLS_IntegradorInfo GetOrCreateDefaultIntegrador()
        {
            return DefaultBook.GetOrCreate(BookName, "Integrador");
        }
    }

    /// <summary>The suppliers book "eSupplier".</summary>
    public class CLS_SupplierBAL
    {
        public const string BookName = "eSupplier";

        public CLS_BookStructure GetBookStructure(string assemblyName)
        {
            return DefaultBook.Structure(assemblyName, BookName, "Proveedores", DefaultBook.PartyFields);
        }

        public CLS_IntegradorInfo GetOrCreateDefaultIntegrador()
        {
            return DefaultBook.GetOrCreate(BookName, "Integrador");
        }
    }
}
