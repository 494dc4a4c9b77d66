// Stand-in for the maker's framework (CoreFoundation Estuder: menu tree DBNIVMEN00, ribbon
// DBRIBBONCONFIGURATION, client configuration). Written from the project's callers only; real work
// through SqlClient on CONFIG.EstuderConnectionString.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects
{
    /// <summary>A row of the menu tree: a branch (item) or an option.</summary>
    public class CLS_MenuInfo
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string ProgramCode { get; set; }
        public string OptionName { get; set; }
        public string Description { get; set; }
    }

    /// <summary>What a menu option runs.</summary>
    public class CLS_MenuOptionInfo
    {
        public string OptionType { get; set; }
        public int OptionId { get; set; }
        public string AssemblyPath { get; set; }
        public string Parameters { get; set; }
        public byte[] Icon { get; set; }
        public string UrlDocumentation { get; set; }
    }

    public class CLS_OptionTypeInfo
    {
        public enum eMinetraElement { SUBSET, SubSet }
    }

    public class CLS_EstuderConfigurationInfo
    {
        public string SmtpServer { get; set; }
        public int SmtpPort { get; set; }
        public string SmtpLogin { get; set; }
        public string SmtpPass { get; set; }
        public bool SmtpSSL { get; set; }
        public string AdministratorEmail { get; set; }
    }
}

namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer
{
    /// <summary>The menu tree (DBNIVMEN00).</summary>
    public class CLS_MENU
    {
        private string ConnectionString => CONFIG.EstuderConnectionString;

        /// <summary>The rows matching the filter's program code and caption (when given).</summary>
        public List<CLS_MenuInfo> FindBy(CLS_MenuInfo filter)
        {
            DataTable table = SqlHelper.Table(ConnectionString,
                "SELECT ID, PARENTID, PROGRAMCODE00, OPCION00, DESCRIPCION FROM DBNIVMEN00 WHERE ID > 0 " +
                "AND (@pc IS NULL OR PROGRAMCODE00 = @pc) AND (@op IS NULL OR OPCION00 = @op) ORDER BY ID",
                "@pc", string.IsNullOrEmpty(filter?.ProgramCode) ? null : filter.ProgramCode,
                "@op", string.IsNullOrEmpty(filter?.OptionName) ? null : filter.OptionName);
            return table.Rows.Cast<DataRow>().Select(r => new CLS_MenuInfo
            {
                Id = Convert.ToInt32(r["ID"]),
                ParentId = Convert.ToInt32(r["PARENTID"]),
                ProgramCode = Convert.ToString(r["PROGRAMCODE00"]),
                OptionName = Convert.ToString(r["OPCION00"]),
                Description = Convert.ToString(r["DESCRIPCION"]),
            }).ToList();
        }

        public int CreateMenuItem(CLS_MenuInfo menu, CLS_MenuOptionInfo option)
        {
            if (option == null || string.IsNullOrEmpty(option.OptionType))
                return CreateMenuItem(menu.ParentId, menu.OptionName, menu.Description, menu.ProgramCode);
            return Insert(menu.ParentId, menu.OptionName, menu.Description, option.OptionType, option.OptionId, option.AssemblyPath, option.Parameters,
                option.Icon, option.UrlDocumentation, menu.ProgramCode);
        }

        public int CreateMenuItem(int parentId, string caption, string description, string programCode)
        {
            return Insert(parentId, caption, description, "MENU", 0, null, null, null, null, programCode);
        }

        /// <summary>An option that opens an element of the system (report, dashboard, subset…) by id.</summary>
        public int CreateMenuOption(int parentId, string caption, string description, string optionType, int optionId, byte[] icon, string urlDocumentation, string programCode, string programSection)
        {
            return Insert(parentId, caption, description, optionType, optionId, null, null, icon, urlDocumentation, programCode);
        }

        /// <summary>An option that starts a program with its parameters.</summary>
        public int CreateMenuOption(int parentId, string caption, string description, string optionType, string assemblyPath, string parameters, byte[] icon, string urlDocumentation, string programCode, string programSection)
        {
            return Insert(parentId, caption, description, optionType, 0, assemblyPath, parameters, icon, urlDocumentation, programCode);
        }

        private int Insert(int parentId, string caption, string description, string optionType, int optionId, string assemblyPath, string parameters, byte[] icon, string url, string programCode)
        {
            return Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                "INSERT INTO DBNIVMEN00 (PARENTID, PROGRAMCODE00, OPCION00, DESCRIPCION, TIPOOPCION, OPTIONID, ASSEMBLYPATH, PARAMETROS, ICONO, URLDOC) " +
                "VALUES (@p, @pc, @o, @d, @t, @oi, @a, @pa, @i, @u); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                "@p", parentId, "@pc", programCode, "@o", caption, "@d", description, "@t", optionType, "@oi", optionId, "@a", assemblyPath, "@pa", parameters, "@i", icon, "@u", url));
        }
    }

    /// <summary>The ribbon (DBRIBBONCONFIGURATION): pages, groups, and items that point at menu options.</summary>
    public class CLS_RibbonConfiguration
    {
        private string ConnectionString => CONFIG.EstuderConnectionString;

        public int RibbonAddPage(string caption, string programCode)
        {
            object id = SqlHelper.Scalar(ConnectionString, "SELECT ID FROM DBRIBBONCONFIGURATION WHERE TIPO = 'PAGE' AND [Description] = @d", "@d", caption);
            if (id != null) return Convert.ToInt32(id);
            return Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                "INSERT INTO DBRIBBONCONFIGURATION (TIPO, PARENTID, [Description], MenuOptionId, POSICION, PROGRAMCODE) VALUES ('PAGE', 0, @d, 0, 0, @pc); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                "@d", caption, "@pc", programCode));
        }

        /// <summary>Gives the page and all its groups this program code.</summary>
        public void RibbonFixGroupProgramCode(int pageId, string programCode)
        {
            SqlHelper.NonQuery(ConnectionString, "UPDATE DBRIBBONCONFIGURATION SET PROGRAMCODE = @pc WHERE ID = @p OR (TIPO = 'GROUP' AND PARENTID = @p)", "@pc", programCode, "@p", pageId);
        }

        /// <summary>Deletes the page's group of that caption and its items.</summary>
        public void RibbonCleanObsoleteGroup(int pageId, string groupCaption, string programCode)
        {
            object id = SqlHelper.Scalar(ConnectionString, "SELECT ID FROM DBRIBBONCONFIGURATION WHERE TIPO = 'GROUP' AND PARENTID = @p AND [Description] = @d", "@p", pageId, "@d", groupCaption);
            if (id == null) return;
            SqlHelper.NonQuery(ConnectionString, "DELETE FROM DBRIBBONCONFIGURATION WHERE (TIPO = 'ITEM' AND PARENTID = @g) OR ID = @g", "@g", Convert.ToInt32(id));
        }

        public int RibbonAddGroup(int pageId, int position, string caption, string programCode)
        {
            object id = SqlHelper.Scalar(ConnectionString, "SELECT ID FROM DBRIBBONCONFIGURATION WHERE TIPO = 'GROUP' AND PARENTID = @p AND [Description] = @d", "@p", pageId, "@d", caption);
            if (id != null)
            {
                SqlHelper.NonQuery(ConnectionString, "UPDATE DBRIBBONCONFIGURATION SET POSICION = @pos, PROGRAMCODE = @pc WHERE ID = @id", "@pos", position, "@pc", programCode, "@id", Convert.ToInt32(id));
                return Convert.ToInt32(id);
            }
            return Convert.ToInt32(SqlHelper.Scalar(ConnectionString,
                "INSERT INTO DBRIBBONCONFIGURATION (TIPO, PARENTID, [Description], MenuOptionId, POSICION, PROGRAMCODE) VALUES ('GROUP', @p, @d, 0, @pos, @pc); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                "@p", pageId, "@d", caption, "@pos", position, "@pc", programCode));
        }

        /// <summary>Adds to the group, in order, the menu options of this program code with these captions (captions with no option are skipped).</summary>
        public void RibbonAddItems(int groupId, List<string> captions, string programCode)
        {
            int position = 0;
            foreach (string caption in captions)
            {
                position++;
                object option = SqlHelper.Scalar(ConnectionString,
                    "SELECT MIN(ID) FROM DBNIVMEN00 WHERE ID > 0 AND PROGRAMCODE00 = @pc AND OPCION00 = @o AND TIPOOPCION <> 'MENU'", "@pc", programCode, "@o", caption);
                if (option == null) continue;
                object id = SqlHelper.Scalar(ConnectionString, "SELECT ID FROM DBRIBBONCONFIGURATION WHERE TIPO = 'ITEM' AND PARENTID = @g AND MenuOptionId = @m",
                    "@g", groupId, "@m", Convert.ToInt32(option));
                if (id == null)
                    SqlHelper.NonQuery(ConnectionString,
                        "INSERT INTO DBRIBBONCONFIGURATION (TIPO, PARENTID, [Description], MenuOptionId, POSICION, PROGRAMCODE) VALUES ('ITEM', @g, @d, @m, @pos, @pc)",
                        "@g", groupId, "@d", caption, "@m", Convert.ToInt32(option), "@pos", position, "@pc", programCode);
                else
                    SqlHelper.NonQuery(ConnectionString, "UPDATE DBRIBBONCONFIGURATION SET [Description] = @d, POSICION = @pos WHERE ID = @id",
                        "@d", caption, "@pos", position, "@id", Convert.ToInt32(id));
            }
        }

        /// <summary>Deletes the group's items whose caption is not in the list.</summary>
        public void RibbonRemoveMissingItems(int groupId, List<string> captions)
        {
            DataTable items = SqlHelper.Table(ConnectionString, "SELECT ID, [Description] FROM DBRIBBONCONFIGURATION WHERE TIPO = 'ITEM' AND PARENTID = @g", "@g", groupId);
            foreach (DataRow item in items.Rows)
                if (!captions.Contains(Convert.ToString(item["Description"])))
                    SqlHelper.NonQuery(ConnectionString, "DELETE FROM DBRIBBONCONFIGURATION WHERE ID = @id", "@id", Convert.ToInt32(item["ID"]));
        }

        public void RibbonRemoveEmptyGroups(int pageId)
        {
            SqlHelper.NonQuery(ConnectionString,
                "DELETE FROM DBRIBBONCONFIGURATION WHERE TIPO = 'GROUP' AND PARENTID = @p AND NOT EXISTS (SELECT 1 FROM DBRIBBONCONFIGURATION I WHERE I.TIPO = 'ITEM' AND I.PARENTID = DBRIBBONCONFIGURATION.ID)",
                "@p", pageId);
        }
    }

    /// <summary>The client's configuration (DBCLIENTCONFIGURATION, one row): SMTP settings and background image.</summary>
    public class CLS_ClientConfiguration
    {
        private string ConnectionString => CONFIG.EstuderConnectionString;

        /// <summary>The stored settings; empty values (port 25) while none are stored.</summary>
        public CLS_EstuderConfigurationInfo GetConfig()
        {
            DataTable table = SqlHelper.Table(ConnectionString,
                "SELECT TOP 1 SMTPSERVER, SMTPPORT, SMTPLOGIN, SMTPPASS, SMTPSSL, ADMINISTRATOREMAIL FROM DBCLIENTCONFIGURATION ORDER BY ID");
            var info = new CLS_EstuderConfigurationInfo { SmtpServer = "", SmtpPort = 25, SmtpLogin = "", SmtpPass = "", AdministratorEmail = "" };
            if (table.Rows.Count == 0) return info;
            DataRow row = table.Rows[0];
            info.SmtpServer = Convert.ToString(row["SMTPSERVER"]);
            info.SmtpPort = row["SMTPPORT"] == DBNull.Value ? 25 : Convert.ToInt32(row["SMTPPORT"]);
            info.SmtpLogin = Convert.ToString(row["SMTPLOGIN"]);
            string password = Convert.ToString(row["SMTPPASS"]);
            try { info.SmtpPass = PROCNASA.BusinessLayer.CLS_Encryption.Decrypt(password); }
            catch { info.SmtpPass = password; }
            info.SmtpSSL = row["SMTPSSL"] != DBNull.Value && Convert.ToBoolean(row["SMTPSSL"]);
            info.AdministratorEmail = Convert.ToString(row["ADMINISTRATOREMAIL"]);
            return info;
        }

        /// <summary>Stores the image file (path and content) as the main window's background.</summary>
        public void InstallBackgroundImage(string path)
        {
            byte[] image = File.ReadAllBytes(path);
            if (SqlHelper.Scalar(ConnectionString, "SELECT COUNT(*) FROM DBCLIENTCONFIGURATION") is int count && count > 0)
                SqlHelper.NonQuery(ConnectionString, "UPDATE DBCLIENTCONFIGURATION SET BACKGROUNDPATH = @p, BACKGROUNDIMAGE = @i", "@p", path, "@i", image);
            else
                SqlHelper.NonQuery(ConnectionString, "INSERT INTO DBCLIENTCONFIGURATION (SMTPPORT, SMTPSSL, BACKGROUNDPATH, BACKGROUNDIMAGE) VALUES (25, 0, @p, @i)", "@p", path, "@i", image);
        }
    }
}
