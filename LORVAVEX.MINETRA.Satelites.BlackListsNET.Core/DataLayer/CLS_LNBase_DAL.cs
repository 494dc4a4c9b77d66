using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Base de los DAL de BlackListsNET: tabla de encabezado de un book, consultas con parámetros
    /// (en la conexión abierta del llamador o en una propia) y la instalación de procedimientos,
    /// funciones y columnas, que pasa por SqlHelper para quedar dentro de la transacción del CHK.
    /// </summary>
    public abstract class CLS_LNBase_DAL
    {
        public string ConnectionString { get; set; }

        protected CLS_LNBase_DAL()
        {
            if (!string.IsNullOrEmpty(CONFIG.SystemConnectionString))
                ConnectionString = CONFIG.SystemConnectionString;
        }

        /// <summary>Tabla de encabezado del book; si no está registrado, el nombre del book.</summary>
        public string GetHeaderTable(string BookName)
        {
            string Tabla = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName(BookName);
            return string.IsNullOrEmpty(Tabla) ? BookName : Tabla;
        }

        protected DataTable Consulta(string Sql, SqlConnection Connection, params SqlParameter[] Parametros)
        {
            using (SqlCommand cmd = new SqlCommand(Sql, Connection) { CommandTimeout = 999 })
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                cmd.Parameters.AddRange(Parametros);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        protected DataTable Consulta(string Sql, params SqlParameter[] Parametros)
        {
            using (SqlConnection Connection = new SqlConnection(ConnectionString))
            {
                Connection.Open();
                return Consulta(Sql, Connection, Parametros);
            }
        }

        protected DataTable ConsultaEn(string Conexion, string Sql, params SqlParameter[] Parametros)
        {
            using (SqlConnection Connection = new SqlConnection(Conexion))
            {
                Connection.Open();
                return Consulta(Sql, Connection, Parametros);
            }
        }

        protected int Ejecuta(string Sql, SqlConnection Connection, params SqlParameter[] Parametros)
        {
            using (SqlCommand cmd = new SqlCommand(Sql, Connection) { CommandTimeout = 999 })
            {
                cmd.Parameters.AddRange(Parametros);
                return cmd.ExecuteNonQuery();
            }
        }

        protected int Ejecuta(string Sql, params SqlParameter[] Parametros)
        {
            using (SqlConnection Connection = new SqlConnection(ConnectionString))
            {
                Connection.Open();
                return Ejecuta(Sql, Connection, Parametros);
            }
        }

        /// <summary>
        /// Lista de parámetros @Prefijo0, @Prefijo1… para un IN; los valores se toman de una lista
        /// separada por comas.
        /// </summary>
        protected static string ListaParametros(string Prefijo, string Lista, List<SqlParameter> Parametros)
        {
            string[] Valores = (Lista ?? "").Split(',').Select(v => v.Trim().Trim('\'')).Where(v => v != "").ToArray();
            if (Valores.Length == 0)
                return "NULL";
            for (int i = 0; i < Valores.Length; i++)
                Parametros.Add(new SqlParameter("@" + Prefijo + i, Valores[i]));
            return string.Join(",", Valores.Select((v, i) => "@" + Prefijo + i));
        }

        /// <summary>Filtro de origen de los reportes: @ORIGEN 0 todos, 1 proveedores, 2 clientes.</summary>
        protected const string FiltroOrigen = "(@ORIGEN = 0 OR (@ORIGEN = 1 AND Origen = 'Proveedores') OR (@ORIGEN = 2 AND Origen = 'Clientes'))";

        /// <summary>
        /// Crea el objeto del script; si ya existe, el mismo texto con ALTER. Con SoloSiFalta no toca
        /// un objeto existente.
        /// </summary>
        protected void InstalaObjeto(string Nombre, string Script, bool SoloSiFalta = false)
        {
            bool Existe = new Funciones.CLS_FuncionesDAL().VerifyIfStoredExists(Nombre, ConnectionString);
            if (Existe && SoloSiFalta)
                return;
            if (Existe)
                Script = Script.Replace("CREATE PROCEDURE", "ALTER PROCEDURE").Replace("CREATE FUNCTION", "ALTER FUNCTION").Replace("CREATE VIEW", "ALTER VIEW");
            SqlHelper.ExecuteNonQuery(Script, ConnectionString);
        }

        /// <summary>
        /// Agrega a la tabla las columnas que le falten ("Nombre tipo"); devuelve cuántas agregó.
        /// </summary>
        protected int AgregaColumnas(string Tabla, params string[] Columnas)
        {
            DataTable Estructura = SqlHelper.ExecuteDatatable("SELECT TOP 0 * FROM " + Tabla, ConnectionString);
            int Agregadas = 0;
            foreach (string Columna in Columnas)
            {
                if (Estructura.Columns.Contains(Columna.Split(' ')[0]))
                    continue;
                SqlHelper.ExecuteNonQuery("ALTER TABLE " + Tabla + " ADD " + Columna + " NULL", ConnectionString);
                Agregadas++;
            }
            return Agregadas;
        }

        /// <summary>Corre en la conexión del llamador el script guardado (crea su tabla temporal).</summary>
        public void ExecuteProcedureTMP(string Script, SqlConnection Connection)
        {
            Ejecuta(Script, Connection);
        }

        /// <summary>Ejecuta el reporte guardado con @RANGO (días) y el usuario actual.</summary>
        public DataTable ExecReportNewRFCs(string ReportName, int Rango)
        {
            var Report = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.CLS_ReportBAL().GetReport(ReportName);
            if (Report == null)
                throw new Exception("No se encontro el reporte " + ReportName + ", favor de ejecutar el CHK");
            return Consulta(Report.SQLStatement, new SqlParameter("@RANGO", Rango), new SqlParameter("@USUARIO", gUsuario != null ? (gUsuario.Login ?? "") : ""));
        }
        /// <summary>
        /// Inserta un registro en el book con el siguiente folio (dbCONF_BLOQ.FOL_ACT es el folio
        /// libre) y devuelve el folio, que es el Id de las entidades de BlackListsNET.
        /// </summary>
        protected int InsertaRegistro(string BookName, Dictionary<string, object> Valores)
        {
            List<SqlParameter> Parametros = new List<SqlParameter> { new SqlParameter("@BOOK", BookName), new SqlParameter("@USUARIO_ALTA", gUsuario != null ? (gUsuario.Login ?? "") : "") };
            foreach (var v in Valores)
                Parametros.Add(new SqlParameter("@" + v.Key, v.Value ?? DBNull.Value));
            string Sql = "DECLARE @CVE_BLOQ int, @FOLIO int;\n" +
                "SELECT @CVE_BLOQ = CVE_BLOQ, @FOLIO = FOL_ACT FROM dbCONF_BLOQ WHERE DES_BLOQ = @BOOK AND ESTATUS = 'A';\n" +
                "INSERT INTO " + GetHeaderTable(BookName) + " (CVE_BLOQ, NUM_DOC, FHA_ALTA, USUARIO, " + string.Join(", ", Valores.Keys) + ") VALUES (@CVE_BLOQ, @FOLIO, GETDATE(), @USUARIO_ALTA, " + string.Join(", ", Valores.Keys.Select(k => "@" + k)) + ");\n" +
                "UPDATE dbCONF_BLOQ SET FOL_ACT = @FOLIO + 1 WHERE CVE_BLOQ = @CVE_BLOQ;\n" +
                "SELECT @FOLIO AS FOLIO;";
            return Convert.ToInt32(Consulta(Sql, Parametros.ToArray()).Rows[0][0]);
        }

        protected int ActualizaRegistro(string BookName, int NumDoc, Dictionary<string, object> Valores)
        {
            List<SqlParameter> Parametros = new List<SqlParameter> { new SqlParameter("@NUM_DOC", NumDoc) };
            foreach (var v in Valores)
                Parametros.Add(new SqlParameter("@" + v.Key, v.Value ?? DBNull.Value));
            return Ejecuta("UPDATE " + GetHeaderTable(BookName) + " SET FHA_CAMBIO = GETDATE(), " + string.Join(", ", Valores.Keys.Select(k => k + " = @" + k)) + " WHERE NUM_DOC = @NUM_DOC", Parametros.ToArray()) > 0 ? NumDoc : 0;
        }

        /// <summary>
        /// Dentro del CHK: inserta con el siguiente folio un registro de valores fijos si ninguno
        /// cumple la condición. Los valores son literales del código.
        /// </summary>
        protected void InsertaRegistroCHK(string BookName, string Condicion, string Columnas, string Valores)
        {
            string Tabla = GetHeaderTable(BookName);
            SqlHelper.ExecuteNonQuery("IF NOT EXISTS (SELECT 1 FROM " + Tabla + " WHERE NUM_DOC > 0 AND " + Condicion + ")\nBEGIN\n" +
                "INSERT INTO " + Tabla + " (CVE_BLOQ, NUM_DOC, FHA_ALTA, USUARIO, " + Columnas + ") SELECT CVE_BLOQ, FOL_ACT, GETDATE(), 'LORVAVEX', " + Valores + " FROM dbCONF_BLOQ WHERE DES_BLOQ = @BOOK AND ESTATUS = 'A';\n" +
                "UPDATE dbCONF_BLOQ SET FOL_ACT = FOL_ACT + 1 WHERE DES_BLOQ = @BOOK AND ESTATUS = 'A';\nEND", ConnectionString, new SqlParameter("@BOOK", BookName));
        }
    }
}
