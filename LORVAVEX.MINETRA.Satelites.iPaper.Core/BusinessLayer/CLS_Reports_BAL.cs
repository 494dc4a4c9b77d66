/*
 * Installs or updates SQL Server stored procedures, views and a table-valued function from SQL
 * scripts embedded as resources. Each public Verify method follows the same steps: it looks up the
 * physical table names through CLS_MAESTRA.GetHeaderTableName, pastes them over placeholder tokens
 * in the script text, asks the database whether the object already exists, and if so rewrites
 * CREATE to ALTER before running the script. All queries use the ConnectionString property, which
 * the constructor fills from the global configuration. Procedures are checked by name in
 * sysobjects, views with OBJECT_ID type 'V' and the function with type 'TF'.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer
{
    /// <summary>
    /// Business logic layer for the Paper reports and their database objects
    /// </summary>
    public partial class CLS_Reports_BAL
    {
        /// <summary>
        /// Name of the truncate procedure; VerifyTruncateTableSP passes it to the existence check,
        /// so it must match the name the usp_TruncateTable resource script creates.
        /// </summary>
        public const string TruncateTableSpName = "usp_TruncateTable";

        #region Constructors

        public CLS_Reports_BAL()
        {
            // Every query reads ConnectionString when it runs, so a caller can assign another
            // connection string after construction and before calling any Verify method.
            ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Get or Set connection string to be used.
        /// </summary>
        public string ConnectionString { get; set; }        

        #endregion Properties

        /// <summary>
        /// Deploys SP_Audi_ReportesPaper from the Get_ReportePaper resource after swapping in five
        /// table names; errors from the lookups or the SQL call are not caught here and reach the
        /// caller.
        /// </summary>
        public void VerifyDefaultProceduresPaper()
        {
            CLS_MAESTRA mTables = new CLS_MAESTRA();                        
            // Each key is resolved to the table name configured for it; the returned text goes
            // into the script verbatim, so whatever comes back becomes the identifier the
            // procedure uses.
            string nombreTblDoctoRel = mTables.GetHeaderTableName("ComplementosPagosDoctoRelacionadoSAT");            
            string nombreTblPagosPago = mTables.GetHeaderTableName("ComplementosPagosPagoSAT");            
            string nomTablaMaestraGastosSAT = mTables.GetHeaderTableName("gMaestraSAT");            
            string tableMaestraSAP = mTables.GetHeaderTableName("MaestraSAP");
            string tableMaestraB2B = mTables.GetHeaderTableName("MaestraB2B");

            string script = "";

            #region Reporte Paper

            // String.Replace is ordinal, case-sensitive and replaces every occurrence, including
            // matches inside longer words; each later Replace also scans names already pasted in,
            // so a table name containing a later token would be rewritten too.
            script = Properties.Resources.Get_ReportePaper.Replace("gMaestraSAT", nomTablaMaestraGastosSAT);
            script = script.Replace("DocRel", nombreTblDoctoRel);
            script = script.Replace("PagosPago", nombreTblPagosPago);
            script = script.Replace("TEMP_B2BPaper", tableMaestraB2B);
            script = script.Replace("TEMP_MaestraPaper", tableMaestraSAP);
            // The name checked here must be the one the resource creates, otherwise an existing
            // procedure would get CREATE again and the execution would fail.
            if (verifyIfStoredExists("SP_Audi_ReportesPaper"))
            {
                // CREATE PROCEDURE fails on an existing name, so switching to ALTER lets one
                // script both install and update. The match is case-sensitive, so the resource
                // must spell it exactly this way.
                script = script.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            }           
            SqlHelper.ExecuteNonQuery(script, ConnectionString);
            #endregion

        }

        /// <summary>
        /// Deploys SP_Aud_PaperComparativo02 from Get_ReportePaper02, filling twelve table tokens
        /// plus an exclusion value and the company RFC.
        /// </summary>
        public void VerifyDefaultProcedurePaper02()
        {
            CLS_MAESTRA mTables = new CLS_MAESTRA();
            string nombreTblDoctoRel = mTables.GetHeaderTableName("ComplementosPagosDoctoRelacionadoSAT");
            string nombreTblPagosPago = mTables.GetHeaderTableName("ComplementosPagosPagoSAT");
            string nomTablaMaestraGastosSAT = mTables.GetHeaderTableName("gMaestraSAT");
            string tableMaestraSAP = mTables.GetHeaderTableName("MaestraSAP");
            string tblContact = mTables.GetHeaderTableName("PContacto");
            string tblProveedor = mTables.GetHeaderTableName("PProveedor");
            string tblConfigPaper = mTables.GetHeaderTableName("Config_Paper");
            string tblEmailSAP = mTables.GetHeaderTableName("OutBoxIPaper");
            string tableMaestraEnc = mTables.GetHeaderTableName("gComprobanteSATENC");
            string tblErrores = mTables.GetHeaderTableName("Errores_Paper");
            string tblExcluirComp = mTables.GetHeaderTableName("ExcluirComplementosPaper");
            string tblExcluirProvAndError = mTables.GetHeaderTableName("ExcluirProveedoresAndErrores");
            CLS_CompaniaBAL lCompaniaBAL = new CLS_CompaniaBAL();
            // The company RFC is read once per call and inserted as literal text into the script.
            string compRfc = lCompaniaBAL.GetCompaniaInfo().Rfc;
            string script = "";

            #region Reporte Paper

            // Tokens here differ from the first procedure: this script uses PagosPP and MaestraSAP
            // where Get_ReportePaper uses PagosPago and TEMP_MaestraPaper.
            script = Properties.Resources.Get_ReportePaper02.Replace("gMaestraSAT", nomTablaMaestraGastosSAT);
            script = script.Replace("DocRel", nombreTblDoctoRel);
            script = script.Replace("PagosPP", nombreTblPagosPago);
            script = script.Replace("MaestraSAP", tableMaestraSAP);
            script = script.Replace("ConfigP", tblConfigPaper);
            script = script.Replace("EmailPaper", tblEmailSAP);
            script = script.Replace("DirCon", tblContact);
            script = script.Replace("CatProv", tblProveedor);
            script = script.Replace("CompSAT", tableMaestraEnc);
            script = script.Replace("Errores_P", tblErrores);
            script = script.Replace("BookExcluir", tblExcluirComp);
            script = script.Replace("ExcProvError", tblExcluirProvAndError);
            // Enum ToString yields the member name, so the text ExcluirProveedor, not its numeric
            // value, replaces @ValorExclusion in the script.
            script = script.Replace("@ValorExclusion", CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.ExcluirProveedor.ToString());
            script = script.Replace("Comp_RFC", compRfc);
            if (verifyIfStoredExists("SP_Aud_PaperComparativo02"))
            {
                script = script.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            }
            SqlHelper.ExecuteNonQuery(script, ConnectionString);
            #endregion

        }

        /// <summary>
        /// The truncate procedure script has no tokens and is run as stored in the resource,
        /// created or altered depending on the existence check.
        /// </summary>
        public void VerifyTruncateTableSP()
        {
            string script = Properties.Resources.usp_TruncateTable;
            if (verifyIfStoredExists(TruncateTableSpName))
            {
                script = script.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
            }

            SqlHelper.ExecuteNonQuery(script, ConnectionString);
        }

        #region Verify

        /// <summary>
        /// Returns true when any row in sysobjects has this name. No type is filtered, so a table
        /// or view with the same name also counts as existing.
        /// </summary>
        bool verifyIfStoredExists(string StoredName)
        {
            try
            {
                var sb = new StringBuilder();
                // The name is concatenated inside a quoted literal, so it must not contain a
                // single quote; callers here pass fixed names only.
                sb.AppendLine("IF EXISTS (SELECT * FROM sysobjects WHERE name='" + StoredName + "') BEGIN");
                sb.AppendLine("SELECT 1");
                sb.AppendLine("END");
                sb.AppendLine("ELSE BEGIN");
                sb.AppendLine("SELECT 0");
                sb.AppendLine("END");

                // The batch selects 1 or 0; Convert.ToBoolean turns 1 into true and 0 into false.
                return Convert.ToBoolean(SqlHelper.ExecuteScalar(sb.ToString(), ConnectionString));
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception holding only the message text, with neither the
                // original exception type nor an inner exception.
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Vistas

        /// <summary>
        /// Creates or alters vw_FACTURAS_CANCELADAS_PROVEEDORES. If either table lookup returns
        /// null, empty or whitespace, nothing runs and no error is raised.
        /// </summary>
        public void VerifyDefaultViewPaper01()
        {
            try
            {
                //Revisamos si la tabla destino Maestra ya se creó
                CLS_MAESTRA mTables = new CLS_MAESTRA();
                string tableMaestraEnc = mTables.GetHeaderTableName("gMaestraSAT");
                string tableMaestraSAP = mTables.GetHeaderTableName("MaestraSAP");

                string sql = string.Empty;
                if (!string.IsNullOrWhiteSpace(tableMaestraEnc) && !string.IsNullOrWhiteSpace(tableMaestraSAP))
                {
                    // #TABLE takes the gMaestraSAT table and #TBL the MaestraSAP table; neither
                    // token contains the other, so their order does not matter.
                    sql = Properties.Resources.v_COMPROBANTES_CANCELADOS_PROVEEDORES.Replace("#TABLE", tableMaestraEnc);
                    sql = sql.Replace("#TBL", tableMaestraSAP);

                    if (verifyIfViewExists("vw_FACTURAS_CANCELADAS_PROVEEDORES"))
                        sql = sql.Replace("CREATE VIEW", "ALTER VIEW");

                    SqlHelper.ExecuteNonQuery(sql, ConnectionString);
                }
            }
            catch (Exception ex)
            {
                // The method name is prefixed to the message so the caller can tell which
                // deployment step failed.
                throw new Exception("VerifyDefaultViewPaper01: " + ex.Message);
            }
        }

        /// <summary>
        /// Unlike views 04 and 05, this one does not check whether the lookup returned a name
        /// before building and running the script.
        /// </summary>
        public void VerifyDefaultViewPaper02()
        {
            //Revisamos si la tabla destino Maestra ya se creó
            CLS_MAESTRA mTables = new CLS_MAESTRA();
            string tableRfcEF69 = mTables.GetHeaderTableName("RFCArticulo69");

            string sql = string.Empty;
            sql = Properties.Resources.v_PROVEEDORES_BL69.Replace("#TABLE", tableRfcEF69);

            if (verifyIfViewExists("PROVEEDORES_BLACKLIST_69"))
                sql = sql.Replace("CREATE VIEW", "ALTER VIEW");            

            SqlHelper.ExecuteNonQuery(sql, ConnectionString);
        }

        /// <summary>
        /// Same steps as view 02, for the RFCArticulo69B table and the PROVEEDORES_BLACKLIST_69B
        /// view, again without an empty-name check.
        /// </summary>
        public void VerifyDefaultViewPaper03()
        {
            //Revisamos si la tabla destino Maestra ya se creó
            CLS_MAESTRA mTables = new CLS_MAESTRA();
            string tableRfc69B = mTables.GetHeaderTableName("RFCArticulo69B");

            string sql = string.Empty;
            sql = Properties.Resources.v_PROVEEDORES_BL69B.Replace("#TABLE", tableRfc69B);

            if (verifyIfViewExists("PROVEEDORES_BLACKLIST_69B"))
                sql = sql.Replace("CREATE VIEW", "ALTER VIEW");

            SqlHelper.ExecuteNonQuery(sql, ConnectionString);
        }

        /// <summary>
        /// Skips the view entirely when no table name is configured for RFCDOF69B. IsNullOrEmpty
        /// lets a whitespace-only name through, unlike the IsNullOrWhiteSpace checks in views 01
        /// and 001.
        /// </summary>
        public void VerifyDefaultViewPaper04()
        {
            //Revisamos si la tabla destino Maestra ya se creó
            CLS_MAESTRA mTables = new CLS_MAESTRA();
            string tableRfcDOF69B = mTables.GetHeaderTableName("RFCDOF69B");

            if (!string.IsNullOrEmpty(tableRfcDOF69B))
            {
                string sql = string.Empty;
                sql = Properties.Resources.v_PROVEEDORES_BLDOF.Replace("#TABLE", tableRfcDOF69B);

                if (verifyIfViewExists("PROVEEDORES_BLACKLIST_DOF"))
                    sql = sql.Replace("CREATE VIEW", "ALTER VIEW");

                SqlHelper.ExecuteNonQuery(sql, ConnectionString);
            }
        }

        /// <summary>
        /// Same conditional steps as view 04, for RFCNotificaciones69B and the
        /// PROVEEDORES_BLACKLIST_NOTIFICACIONES view.
        /// </summary>
        public void VerifyDefaultViewPaper05()
        {
            //Revisamos si la tabla destino Maestra ya se creó
            CLS_MAESTRA mTables = new CLS_MAESTRA();
            string tableRfcNotificaciones69B = mTables.GetHeaderTableName("RFCNotificaciones69B");

            if (!string.IsNullOrEmpty(tableRfcNotificaciones69B))
            {
                string sql = string.Empty;
                sql = Properties.Resources.v_PROVEEDORES_BLNOTIFICACIONES.Replace("#TABLE", tableRfcNotificaciones69B);

                if (verifyIfViewExists("PROVEEDORES_BLACKLIST_NOTIFICACIONES"))
                    sql = sql.Replace("CREATE VIEW", "ALTER VIEW");

                SqlHelper.ExecuteNonQuery(sql, ConnectionString);
            }
        }

        #endregion

        /// <summary>
        /// Creates or alters vw_GET_BL_PROV from the ResumenGenLN and
        /// HistorialVerificacionArticulo69 tables; it does nothing unless both names are non-blank.
        /// </summary>
        public void VerifyDefaultViewPaper001()
        {
            try
            {
                //Revisamos si la tabla destino Maestra ya se creó
                CLS_MAESTRA mTables = new CLS_MAESTRA();
                string tableResumenGen = mTables.GetHeaderTableName("ResumenGenLN");
                string tableHistory = mTables.GetHeaderTableName("HistorialVerificacionArticulo69");

                string sql = string.Empty;
                if (!string.IsNullOrWhiteSpace(tableResumenGen) && !string.IsNullOrWhiteSpace(tableHistory))
                {
                    sql = Properties.Resources.vw_GET_BL_PROV.Replace("#TABLE", tableResumenGen);
                    sql = sql.Replace("#TBL", tableHistory);

                    if (verifyIfViewExists("vw_GET_BL_PROV"))
                        sql = sql.Replace("CREATE VIEW", "ALTER VIEW");

                    SqlHelper.ExecuteNonQuery(sql, ConnectionString);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("VerifyDefaultViewPaper001: " + ex.Message);
            }
        }

        #region Funciones        
        
        /// <summary>
        /// Creates or alters ufn_GET_BL_PROV. A failure reaches the caller.
        /// </summary>
        public void VerifyDefaultFunctionBL_ALL()
        {
            try
            {
                //Revisamos si la tabla destino Maestra ya se creó
                CLS_MAESTRA mTables = new CLS_MAESTRA();                
                string tableResumenGen = mTables.GetHeaderTableName("ResumenGenLN");                

                string sql = string.Empty;
                // When ResumenGenLN has no configured name the function is not deployed and the
                // method returns without error.
                if (!string.IsNullOrEmpty(tableResumenGen))
                {
                    sql = Properties.Resources.ufn_GET_BL_PROV.Replace("#TABLE", tableResumenGen);                    

                    // OBJECT_ID with type 'TF' matches only a multi-statement table-valued
                    // function, so the check returns true only when the existing object is of that
                    // type.
                    if (verifyIfFunctionExists("ufn_GET_BL_PROV"))
                        sql = sql.Replace("CREATE FUNCTION", "ALTER FUNCTION");

                    SqlHelper.ExecuteNonQuery(sql, ConnectionString);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("VerifyDefaultFunctionBL_ALL: " + ex.Message);
            }
        }

        #endregion

        #region Verify     
       
        /// <summary>
        /// Returns true only when OBJECT_ID finds a view of this name in the database the
        /// connection opens; other object types with the same name give false.
        /// </summary>
        bool verifyIfViewExists(string ViewName)
        {
            try
            {
                #region Query                
                var sb = new StringBuilder();
                // The view name is concatenated into a quoted literal, so it must not contain a
                // single quote.
                sb.AppendLine("IF OBJECT_ID('" + ViewName + "', 'V') IS NOT NULL BEGIN");
                sb.AppendLine("    SELECT 1 AS [RES];");
                sb.AppendLine("END ELSE BEGIN");
                sb.AppendLine("    SELECT 0 AS [RES];");
                sb.AppendLine("END");
                #endregion

                return Convert.ToBoolean(SqlHelper.ExecuteScalar(sb.ToString(), ConnectionString));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as verifyIfViewExists, but limited to table-valued functions through the
        /// 'TF' type code.
        /// </summary>
        bool verifyIfFunctionExists(string FunctName)
        {
            try
            {
                #region Query                
                var sb = new StringBuilder();
                sb.AppendLine("IF OBJECT_ID('" + FunctName + "', 'TF') IS NOT NULL BEGIN");
                sb.AppendLine("    SELECT 1 AS [RES];");
                sb.AppendLine("END ELSE BEGIN");
                sb.AppendLine("    SELECT 0 AS [RES];");
                sb.AppendLine("END");
                #endregion

                return Convert.ToBoolean(SqlHelper.ExecuteScalar(sb.ToString(), ConnectionString));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion
    }
}
