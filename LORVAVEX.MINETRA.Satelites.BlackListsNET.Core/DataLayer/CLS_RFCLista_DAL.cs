using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.Properties;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Verificación de RFCs contra una lista del SAT, común a 69, 69B, 69BBis, DOF y
    /// notificaciones. Una corrida, en una sola conexión: ExecuteProcedureTMP crea la tabla temporal,
    /// VerificacionLocal (o el web service) da los RFCs encontrados, que se copian a la temporal,
    /// InsertBook los pasa al book con su folio y LoadGrid los muestra.
    /// </summary>
    public abstract class CLS_RFCLista_DAL : CLS_LNBase_DAL
    {
        /// <summary>Book de RFCs encontrados.</summary>
        protected abstract string BookName { get; }
        /// <summary>Tabla temporal de la corrida (#RESULT_I_…).</summary>
        protected abstract string TablaTMP { get; }
        /// <summary>Procedimiento que cruza la lista con clientes y proveedores.</summary>
        protected abstract string ProcedimientoVerificacion { get; }
        /// <summary>Columnas de la lista que guarda el book, además de RFC y Origen ("Nombre tipo").</summary>
        protected abstract string[] Columnas { get; }

        private string NombresColumnas { get { return string.Join(", ", Columnas.Select(c => c.Split(' ')[0])); } }

        protected static int CodigoOrigen(CLS_Enums_Info.OriginType Origen)
        {
            return Origen == CLS_Enums_Info.OriginType.Proveedores ? 1 : Origen == CLS_Enums_Info.OriginType.Clientes ? 2 : 0;
        }

        public string CreateTableTMP()
        {
            return "CREATE TABLE " + TablaTMP + " (RFC nvarchar(50), " + string.Join(", ", Columnas) + ", ORIGEN nvarchar(50))";
        }

        /// <summary>
        /// Instala el procedimiento de verificación. Desde el CHK lo crea o lo actualiza; fuera de él
        /// solo lo crea si falta.
        /// </summary>
        public void VerifyDefaultProcedures(bool FromCHK)
        {
            string Script = Resources.ResourceManager.GetString(ProcedimientoVerificacion)
                .Replace("@TAB_SUPPLIER", GetHeaderTable("eSupplier"))
                .Replace("@TAB_CLIENT", GetHeaderTable("eClient"));
            InstalaObjeto(ProcedimientoVerificacion, Script, !FromCHK);
        }

        /// <summary>
        /// RFCs de proveedores y/o clientes que están en la lista; con RFCs (separados por comas)
        /// solo esos, sean o no clientes o proveedores.
        /// </summary>
        public DataTable VerificacionLocal(CLS_Enums_Info.OriginType Origen, string RFCs, SqlConnection Connection)
        {
            using (SqlCommand cmd = new SqlCommand(ProcedimientoVerificacion, Connection) { CommandType = CommandType.StoredProcedure, CommandTimeout = 999 })
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                cmd.Parameters.AddWithValue("@ORIGEN", CodigoOrigen(Origen));
                cmd.Parameters.AddWithValue("@RFCS", (RFCs ?? "").Replace(" ", "").Replace("\r", "").Replace("\n", ","));
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// Pasa al book los RFCs de la tabla temporal del origen dado, con folios consecutivos y la
        /// fecha de validación de la corrida; devuelve esos RFCs.
        /// </summary>
        public DataTable InsertBook(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection)
        {
            string Filtro = " WHERE (@ORIGEN = 0 OR (@ORIGEN = 1 AND Origen = 'Proveedores') OR (@ORIGEN = 2 AND Origen = 'Clientes'))";
            string Sql = "DECLARE @CVE_BLOQ int, @FOLIO int, @FECHA datetime;\n" +
                "SET @FECHA = GETDATE();\n" +
                "SELECT @CVE_BLOQ = CVE_BLOQ, @FOLIO = FOL_ACT FROM dbCONF_BLOQ WHERE DES_BLOQ = @BOOK AND ESTATUS = 'A';\n" +
                "INSERT INTO " + GetHeaderTable(BookName) + " (CVE_BLOQ, NUM_DOC, FHA_ALTA, USUARIO, RFC, " + NombresColumnas + ", Origen, FechaValidacionRFC)\n" +
                "SELECT @CVE_BLOQ, @FOLIO + ROW_NUMBER() OVER (ORDER BY RFC, Origen) - 1, @FECHA, @USUARIO, RFC, " + NombresColumnas + ", Origen, @FECHA FROM " + TablaTMP + Filtro + ";\n" +
                "UPDATE dbCONF_BLOQ SET FOL_ACT = @FOLIO + (SELECT COUNT(*) FROM " + TablaTMP + Filtro + ") WHERE CVE_BLOQ = @CVE_BLOQ;\n" +
                "SELECT * FROM " + TablaTMP + Filtro + " ORDER BY RFC;";
            return Consulta(Sql, Connection, new SqlParameter("@BOOK", BookName), new SqlParameter("@USUARIO", Usuario ?? ""), new SqlParameter("@ORIGEN", CodigoOrigen(Origen)));
        }

        /// <summary>
        /// Verificar: los RFCs de la última corrida; Visualizar: todos los guardados. RFCs (separados
        /// por comas) limita a esos.
        /// </summary>
        public DataTable LoadGrid(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, string RFCs, SqlConnection Connection)
        {
            string Tabla = GetHeaderTable(BookName);
            List<SqlParameter> Parametros = new List<SqlParameter> { new SqlParameter("@ORIGEN", CodigoOrigen(Origen)), new SqlParameter("@VERIFICAR", (int)Verificar) };
            string Sql = "SELECT * FROM " + Tabla + " WHERE NUM_DOC > 0 AND " + FiltroOrigen +
                " AND (@VERIFICAR = 1 OR FechaValidacionRFC = (SELECT MAX(FechaValidacionRFC) FROM " + Tabla + "))";
            if (RFCs != null)
                Sql += " AND RFC IN (" + ListaParametros("RFC", RFCs.Replace("\r", "").Replace("\n", ","), Parametros) + ")";
            DataTable Resultado = Consulta(Sql + " ORDER BY RFC", Connection, Parametros.ToArray());
            // Con los nombres de columna de los procedimientos de verificación, por los que agrupan las formas.
            Resultado.Columns["Origen"].ColumnName = "ORIGEN";
            Resultado.Columns["Tipo"].ColumnName = "TIPO";
            return Resultado;
        }

        /// <summary>Estatus de investigación de los registros (CVE_ENC separados por comas).</summary>
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus)
        {
            List<SqlParameter> Parametros = new List<SqlParameter> { new SqlParameter("@ESTATUS", Estatus == "Remover Estatus" ? "" : Estatus ?? ""), new SqlParameter("@USUARIO", gUsuario != null ? (gUsuario.Login ?? "") : "") };
            int[] Ids = (ListaID ?? "").Split(',').Where(i => i.Trim() != "").Select(i => Convert.ToInt32(i.Trim())).ToArray();
            if (Ids.Length == 0) return 0;
            Parametros.AddRange(Ids.Select((Id, i) => new SqlParameter("@ID" + i, Id)));
            return Ejecuta("UPDATE " + GetHeaderTable(BookName) + " SET EstatusInvestigacion = @ESTATUS, UsuarioCambioEstatus = @USUARIO WHERE CVE_ENC IN (" + string.Join(",", Ids.Select((Id, i) => "@ID" + i)) + ")", Parametros.ToArray());
        }

        /// <summary>Estatus general de todos los registros de los RFCs dados (separados por comas).</summary>
        public int CambiarEstatusInvestigacionGeneral(string ListaRFCs, string Estatus)
        {
            List<SqlParameter> Parametros = new List<SqlParameter> { new SqlParameter("@ESTATUS", Estatus == "Remover Estatus" ? "" : Estatus ?? ""), new SqlParameter("@USUARIO", gUsuario != null ? (gUsuario.Login ?? "") : "") };
            string Lista = ListaParametros("RFC", ListaRFCs, Parametros);
            return Ejecuta("UPDATE " + GetHeaderTable(BookName) + " SET EstatusInvestigacionGeneral = @ESTATUS, UsuarioCambioEstatusGeneral = @USUARIO WHERE RFC IN (" + Lista + ")", Parametros.ToArray());
        }

        /// <summary>Agrega al book las columnas de estatus y de la lista que le falten.</summary>
        public int AlterBook()
        {
            return AgregaColumnas(GetHeaderTable(BookName), Columnas.Concat(new[] { "Origen nvarchar(50)", "FechaValidacionRFC datetime", "EstatusInvestigacion nvarchar(500)", "UsuarioCambioEstatus nvarchar(50)", "EstatusInvestigacionGeneral nvarchar(500)", "UsuarioCambioEstatusGeneral nvarchar(50)" }).ToArray());
        }

        /// <summary>Quita los espacios sobrantes del Tipo guardado.</summary>
        public void UpdateType()
        {
            string Tabla = GetHeaderTable(BookName);
            SqlHelper.ExecuteNonQuery("UPDATE " + Tabla + " SET Tipo = LTRIM(RTRIM(Tipo)) WHERE Tipo <> LTRIM(RTRIM(Tipo))", ConnectionString);
        }

        /// <summary>Reporte de resultados: @VERIFICAR 0 última corrida, 1 todo; @ORIGEN 0, 1, 2.</summary>
        public string GetListaRFC()
        {
            string Tabla = GetHeaderTable(BookName);
            return "SELECT RFC, " + NombresColumnas + ", Origen, FechaValidacionRFC, EstatusInvestigacion, EstatusInvestigacionGeneral FROM " + Tabla +
                " WHERE NUM_DOC > 0 AND " + FiltroOrigen + " AND (@VERIFICAR = 1 OR FechaValidacionRFC = (SELECT MAX(FechaValidacionRFC) FROM " + Tabla + ")) ORDER BY RFC";
        }

        /// <summary>Reporte de RFCs que entraron al book en los últimos @RANGO días.</summary>
        public string ScriptsNewRFCs()
        {
            return "SELECT RFC, " + NombresColumnas + ", Origen, FechaValidacionRFC FROM " + GetHeaderTable(BookName) +
                " WHERE NUM_DOC > 0 AND DATEDIFF(day, FHA_ALTA, GETDATE()) <= @RANGO ORDER BY RFC";
        }

        /// <summary>Reporte concentrado por división (los datos de división vienen de los prompts).</summary>
        public string GetConcentradoXDivision()
        {
            return "SELECT @Empresa AS Empresa, @Division AS Division, RFC, " + NombresColumnas + ", Origen, FechaValidacionRFC, EstatusInvestigacion, EstatusInvestigacionGeneral FROM " +
                GetHeaderTable(BookName) + " WHERE NUM_DOC > 0 AND " + FiltroOrigen + " ORDER BY Origen, RFC";
        }
        #region Fechas InfoSAT de la lista descargada

        /// <summary>Textos de fecha del SAT de la lista (con CVE_ENC) y las columnas por formatear.</summary>
        protected DataTable GetDatesSAT(string TablaLN, string CampoPresunto, string CampoDesvirtuado, SqlConnection Connection)
        {
            return Consulta("SELECT CVE_ENC, " + CampoPresunto + " AS InfoSATPresunto, " + CampoDesvirtuado + " AS infoDesvirtuaron, CAST(NULL AS nvarchar(30)) AS FechaSATPresuntoConFormato, CAST(NULL AS nvarchar(30)) AS FechaSATDesvirtuadoConFormato FROM " + TablaLN + " WHERE NUM_DOC > 0", Connection);
        }

        protected void CreateTableTempInfoSAT(string TablaTemp, SqlConnection Connection)
        {
            Ejecuta("CREATE TABLE " + TablaTemp + " (CVE_ENC int, FechaSATPresuntoConFormato datetime NULL, FechaSATDesvirtuadoConFormato datetime NULL)", Connection);
        }

        /// <summary>Columnas que la copia masiva lleva a la tabla temporal.</summary>
        public DataSet CreateInfoSATFieldsDS()
        {
            DataSet ds = new DataSet();
            DataTable Field = ds.Tables.Add("Field");
            Field.Columns.Add("FieldName");
            Field.Rows.Add("CVE_ENC");
            Field.Rows.Add("FechaSATPresuntoConFormato");
            Field.Rows.Add("FechaSATDesvirtuadoConFormato");
            return ds;
        }

        protected void UpdateInfoSATDates(string TablaLN, string TablaTemp, string CampoPresunto, string CampoDesvirtuado, SqlConnection Connection)
        {
            Ejecuta("UPDATE " + TablaLN + " SET " + CampoPresunto + " = (SELECT T.FechaSATPresuntoConFormato FROM " + TablaTemp + " T WHERE T.CVE_ENC = " + TablaLN + ".CVE_ENC), " +
                CampoDesvirtuado + " = (SELECT T.FechaSATDesvirtuadoConFormato FROM " + TablaTemp + " T WHERE T.CVE_ENC = " + TablaLN + ".CVE_ENC) WHERE CVE_ENC IN (SELECT CVE_ENC FROM " + TablaTemp + ")", Connection);
        }

        /// <summary>Funciones de fecha que usan los scripts de las listas.</summary>
        public void GetNewDateLN() { InstalaObjeto("fn_GetNewDateLN", Resources.fn_GetNewDateLN); }
        public void GetFECHAFORMATEADA() { InstalaObjeto("fn_FECHAFORMATEADA", Resources.fn_FECHAFORMATEADA); }

        #endregion
    }
}
