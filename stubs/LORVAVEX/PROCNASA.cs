// Stand-in for the maker's framework (PROCNASA: data access, global configuration, helpers).
// Written from the project's callers only; does the real work through System.Data.SqlClient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;

namespace LORVAVEX.PROCNASA
{
    /// <summary>Process-wide configuration and the signed-in user.</summary>
    public static class GLOBAL
    {
        public static class CONFIG
        {
            public static string SystemConnectionString { get; set; }
            public static string EstuderConnectionString { get; set; }
            public static string PassConnectionString { get; set; }
            public static string CONN_STRING_SIST { get; set; }
            public static string CONN_STRING_PASS { get; set; }
            public static string CONN_STRING_BOOK { get; set; }
            public static string CLAVE_SISTEMA { get; set; }
            public static string DbEstuder { get; set; }
            public static string DbPass { get; set; }
            public static string DbSystem { get; set; }
            public static string Server { get; set; }
            public static string Username { get; set; }
            public static string Password { get; set; }
            public static string ProjectName { get; set; }
            public static string ProjectCode { get; set; }
            public static string LicenseCode { get; set; }
            public static string LicenseSerial { get; set; }
            public static string LicenseObjectId { get; set; }
        }

        public static CLS_UsuarioInfo gUsuario { get; set; }

        /// <summary>The signed-in user (Password: the one the program was started with).</summary>
        public class CLS_UsuarioInfo
        {
            public string Login { get; set; }
            public string Iniciales { get; set; }
            public string Password { get; set; }
        }
    }

    public static class Funciones
    {
        /// <summary>The folder path with its closing separator.</summary>
        public static string mod_path_(string path)
        {
            if (string.IsNullOrEmpty(path)) return path;
            return path.EndsWith("\\") || path.EndsWith("/") ? path : path + Path.DirectorySeparatorChar;
        }
    }
}

namespace LORVAVEX.PROCNASA.DataAccess
{
    using static LORVAVEX.PROCNASA.GLOBAL;

    /// <summary>
    /// The connections and transactions of one verification run: one per database of CONFIG
    /// (one only when the eBook and Estuder databases are the same).
    /// </summary>
    public class CLS_CHKConnections
    {
        public SqlConnection SystemConnection { get; private set; }
        public SqlTransaction SystemTransaction { get; private set; }
        public SqlConnection EstuderConnection { get; private set; }
        public SqlTransaction EstuderTransaction { get; private set; }
        internal string SystemConnectionString;
        internal string EstuderConnectionString;

        public void StartConnectionsAndTransactions()
        {
            SystemConnectionString = CONFIG.SystemConnectionString;
            EstuderConnectionString = CONFIG.EstuderConnectionString;
            if (!string.IsNullOrEmpty(SystemConnectionString))
            {
                SystemConnection = new SqlConnection(SystemConnectionString);
                SystemConnection.Open();
                SystemTransaction = SystemConnection.BeginTransaction();
            }
            if (!string.IsNullOrEmpty(EstuderConnectionString) && EstuderConnectionString != SystemConnectionString)
            {
                EstuderConnection = new SqlConnection(EstuderConnectionString);
                EstuderConnection.Open();
                EstuderTransaction = EstuderConnection.BeginTransaction();
            }
        }

        /// <summary>The open connection and transaction for a connection string, if this run holds one.</summary>
        internal bool TryGet(string connectionString, out SqlConnection connection, out SqlTransaction transaction)
        {
            connection = null; transaction = null;
            if (SystemConnection != null && connectionString == SystemConnectionString) { connection = SystemConnection; transaction = SystemTransaction; }
            else if (EstuderConnection != null && connectionString == EstuderConnectionString) { connection = EstuderConnection; transaction = EstuderTransaction; }
            return connection != null;
        }

        internal SqlTransaction TransactionOf(SqlConnection connection)
        {
            if (connection != null && connection == SystemConnection) return SystemTransaction;
            if (connection != null && connection == EstuderConnection) return EstuderTransaction;
            return null;
        }

        public void CloseWithCommit() { Close(true); }

        public void CloseWithRollBack() { Close(false); }

        private void Close(bool commit)
        {
            try
            {
                foreach (SqlTransaction tx in new[] { SystemTransaction, EstuderTransaction })
                {
                    if (tx == null) continue;
                    if (commit) tx.Commit(); else tx.Rollback();
                }
            }
            finally
            {
                SystemConnection?.Close();
                EstuderConnection?.Close();
                SystemConnection = null; SystemTransaction = null; EstuderConnection = null; EstuderTransaction = null;
                // A closed run no longer carries the later SqlHelper calls.
                if (ReferenceEquals(SqlHelper.CHKConnections, this)) SqlHelper.CHKConnections = null;
            }
        }
    }

    /// <summary>
    /// Runs SQL on a connection string. While CHKConnections is set, a call whose connection string
    /// is one of its databases runs on that open connection and inside its transaction.
    /// </summary>
    public static class SqlHelper
    {
        public static CLS_CHKConnections CHKConnections { get; set; }

        public static string BuildSQLConnectionString(string server, string user, string password, string database)
        {
            var builder = new SqlConnectionStringBuilder();
            builder.DataSource = server ?? "";
            builder.InitialCatalog = database ?? "";
            if (string.IsNullOrEmpty(user)) builder.IntegratedSecurity = true;
            else { builder.UserID = user; builder.Password = password ?? ""; }
            return builder.ConnectionString;
        }

        public static bool VerifyDatabaseConnection(string connectionString)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public static int ExecuteNonQuery(string sql, string connectionString)
        {
            return Run(connectionString, sql, 0, null, c => c.ExecuteNonQuery());
        }

        public static object ExecuteScalar(string sql, string connectionString)
        {
            return Run(connectionString, sql, 0, null, c => c.ExecuteScalar());
        }

        public static object ExecuteScalar(string sql, string connectionString, int timeoutSeconds)
        {
            return Run(connectionString, sql, timeoutSeconds, null, c => c.ExecuteScalar());
        }

        public static int ExecuteNonQuery(string sql, string connectionString, params SqlParameter[] parameters)
        {
            return Run(connectionString, sql, 0, Pairs(parameters), c => c.ExecuteNonQuery());
        }

        public static object ExecuteScalar(string sql, string connectionString, params SqlParameter[] parameters)
        {
            return Run(connectionString, sql, 0, Pairs(parameters), c => c.ExecuteScalar());
        }

        private static object[] Pairs(SqlParameter[] parameters)
        {
            return parameters.SelectMany(p => new object[] { p.ParameterName, p.Value }).ToArray();
        }

        public static DataTable ExecuteDatatable(string sql, string connectionString)
        {
            return Run(connectionString, sql, 0, null, Fill);
        }

        /// <summary>Runs on a connection the caller keeps open (its #temp tables live there).</summary>
        public static DataTable ExecuteDatatable(string sql, SqlConnection connection)
        {
            using (var command = new SqlCommand(sql, connection))
            {
                command.Transaction = CHKConnections?.TransactionOf(connection);
                return Fill(command);
            }
        }

        /// <summary>Runs a stored procedure; the keys of the table are the parameter names with "@".</summary>
        public static DataTable GetTableFromStoredProcedure(string procedure, Hashtable parameters, string connectionString, int timeoutSeconds)
        {
            var names = new List<string>();
            var values = new List<object>();
            if (parameters != null)
                foreach (DictionaryEntry entry in parameters)
                {
                    string name = entry.Key.ToString();
                    if (!name.StartsWith("@")) name = "@" + name;
                    names.Add(name);
                    values.Add(entry.Value);
                }
            var sql = new StringBuilder("EXEC " + procedure);
            for (int i = 0; i < names.Count; i++) sql.Append((i == 0 ? " " : ", ") + names[i] + " = " + names[i]);
            var args = new List<object>();
            for (int i = 0; i < names.Count; i++) { args.Add(names[i]); args.Add(values[i]); }
            return Run(connectionString, sql.ToString(), timeoutSeconds, args.ToArray(), Fill);
        }

        // Parameterized forms for the stand-in's own SQL: pairs of name, value.
        internal static int NonQuery(string connectionString, string sql, params object[] nameValues)
        {
            return Run(connectionString, sql, 0, nameValues, c => c.ExecuteNonQuery());
        }

        internal static object Scalar(string connectionString, string sql, params object[] nameValues)
        {
            object value = Run(connectionString, sql, 0, nameValues, c => c.ExecuteScalar());
            return value == DBNull.Value ? null : value;
        }

        internal static DataTable Table(string connectionString, string sql, params object[] nameValues)
        {
            return Run(connectionString, sql, 0, nameValues, Fill);
        }

        private static DataTable Fill(SqlCommand command)
        {
            var table = new DataTable();
            using (var adapter = new SqlDataAdapter(command)) adapter.Fill(table);
            return table;
        }

        private static T Run<T>(string connectionString, string sql, int timeoutSeconds, object[] nameValues, Func<SqlCommand, T> action)
        {
            SqlConnection connection = null;
            SqlTransaction transaction = null;
            bool shared = CHKConnections != null && CHKConnections.TryGet(connectionString, out connection, out transaction);
            if (!shared)
            {
                connection = new SqlConnection(connectionString);
                transaction = null;
                connection.Open();
            }
            try
            {
                using (var command = new SqlCommand(sql, connection, transaction))
                {
                    if (timeoutSeconds > 0) command.CommandTimeout = timeoutSeconds;
                    if (nameValues != null)
                        for (int i = 0; i + 1 < nameValues.Length; i += 2)
                            command.Parameters.Add(Parameter((string)nameValues[i], nameValues[i + 1]));
                    return action(command);
                }
            }
            finally
            {
                if (!shared) connection.Dispose();
            }
        }

        private static SqlParameter Parameter(string name, object value)
        {
            if (value == null) value = DBNull.Value;
            var parameter = new SqlParameter(name, value);
            if (value == DBNull.Value) parameter.SqlDbType = SqlDbType.NVarChar;
            return parameter;
        }
    }
}

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>Reversible encryption of stored secrets (AES with the stand-in's fixed key).</summary>
    public static class CLS_Encryption
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("LORVAVEX-PROCNASA-STANDIN-KEY-32");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("PROCNASA-IV-0016");

        public static string Encrypt(string text)
        {
            if (text == null) return null;
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(Key, IV))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string text)
        {
            if (text == null) return null;
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(Key, IV))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }

    public static class CLS_Image
    {
        public static byte[] ConvertImageToByteArray(Image image, ImageFormat format)
        {
            if (image == null) return null;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, format);
                return stream.ToArray();
            }
        }
    }

    public static class CLS_FileAccess
    {
        public static void WriteFile(string path, byte[] data)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
            File.WriteAllBytes(path, data ?? new byte[0]);
        }
    }

    public static class CLS_Reflection
    {
        /// <summary>A new object of the same type with the readable and writable properties copied.</summary>
        public static object CopyPropertyValues(object source)
        {
            if (source == null) return null;
            object copy = Activator.CreateInstance(source.GetType());
            foreach (var property in source.GetType().GetProperties())
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(copy, property.GetValue(source));
            return copy;
        }
    }

    public static class CLS_DateTime
    {
        /// <summary>The short date pattern of the current culture, e.g. "dd/MM/yyyy".</summary>
        public static string GetCurrentDateFormatsCustom()
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        }
    }

    public class CLS_DatabaseConnectionInfo
    {
        public string Server { get; set; }
        public string Database { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class CLS_DatabaseConnection
    {
        public string GetConnectionString(CLS_DatabaseConnectionInfo info)
        {
            return DataAccess.SqlHelper.BuildSQLConnectionString(info.Server, info.UserName, info.Password, info.Database);
        }
    }

    /// <summary>Sends mail through an SMTP server (System.Net.Mail).</summary>
    public static class CLS_Email
    {
        public static void SendEmailMessage(string server, int port, string login, string password, string from, string displayName,
            List<string> to, string subject, string body, bool highPriority, bool isHtml, List<string> attachments, bool ssl)
        {
            SendEmailMessage(server, port, login, password, from, displayName, to, subject, body, highPriority, isHtml, attachments, ssl, null);
        }

        public static void SendEmailMessage(string server, int port, string login, string password, string from, string displayName,
            List<string> to, string subject, string body, bool highPriority, bool isHtml, List<string> attachments, bool ssl, List<string> cc)
        {
            using (var message = new MailMessage())
            {
                message.From = new MailAddress(from, displayName);
                foreach (string address in to ?? new List<string>()) if (!string.IsNullOrWhiteSpace(address)) message.To.Add(address.Trim());
                foreach (string address in cc ?? new List<string>()) if (!string.IsNullOrWhiteSpace(address)) message.CC.Add(address.Trim());
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = isHtml;
                message.Priority = highPriority ? MailPriority.High : MailPriority.Normal;
                foreach (string file in attachments ?? new List<string>()) if (File.Exists(file)) message.Attachments.Add(new Attachment(file));
                using (var client = new SmtpClient(server, port))
                {
                    client.EnableSsl = ssl;
                    if (!string.IsNullOrEmpty(login)) client.Credentials = new NetworkCredential(login, password);
                    client.Send(message);
                }
            }
        }
    }
}

namespace LORVAVEX.PROCNASA.BackgroundTask
{
    /// <summary>One progress report of a background job to its form.</summary>
    public class CLS_BackgroundResponseInfo
    {
        public string StepCustom { get; set; }
        public string MssgGral { get; set; }
        public string MssgDet { get; set; }
        public string StrValue { get; set; }
        public System.Data.DataTable TableValue { get; set; }
        public int IntValue { get; set; }
        public object Obj { get; set; }
    }
}

// Namespaces the project's files import without using a type of them.
namespace LORVAVEX.PROCNASA.Clases { internal static class NamespaceMarker { } }
namespace LORVAVEX.PROCNASA.Clases.Enumerations { internal static class NamespaceMarker { } }
namespace LORVAVEX.PROCNASA.Clases.Exceptions { internal static class NamespaceMarker { } }
namespace LORVAVEX.PROCNASA.Common { internal static class NamespaceMarker { } }
namespace LORVAVEX.PROCNASA.EntityObjects.BinaryFile { internal static class NamespaceMarker { } }
