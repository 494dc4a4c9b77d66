/*
 * Installs three stored procedures from script text kept in the project resources, filling
 * table-name placeholders with configured names, and then calls those procedures or runs a direct
 * count to return per-RFC invoice and event summaries. The constructor resolves the client,
 * supplier and gComprobanteSAT header table names once, and these cached names decide both the
 * substituted text and whether a creation method does anything at all. The Get methods that call a
 * procedure rely on it already existing in the database, for example from the matching Create
 * method. Every method except the constructor catches any failure and rethrows a new Exception
 * whose message is a method label followed by the inner message.
 */
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.Properties;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Eventos
{
    public class CLS_Eventos_DAL
    {
        #region Constants and Fields
        public const string HeaderTableNameLN69B = "LN69B";

        /// <summary>
        /// Filled by the constructor from CLS_MAESTRA.GetHeaderTableName; a blank value is treated
        /// as "not configured", so methods that need it skip their work or return 0.
        /// </summary>
        private string HeaderTableNameClient;
        private string HeaderTableNameSupplier;
        private string HeaderTableNameGComprobanteSAT;
        private BusinessLayer.Funciones.Funciones funciones;
        #endregion Constants and Fields

        #region Properties
        public string ConnectionString { get; set; }

        /// <summary>
        /// Set in the constructor from whether the gComprobanteSAT name is non-blank; the Create
        /// methods test the field directly, so changing this property does not change what they do.
        /// </summary>
        public bool ExistGComprobanteSAT { get; set; }
        #endregion Properties

        #region Constructors and Destructors
        public CLS_Eventos_DAL()
        {
            // When the system connection string is empty, ConnectionString keeps its default and
            // the table-name lookups below run with that value; setting the property afterwards
            // does not repeat them.
            if (!string.IsNullOrEmpty(CONFIG.SystemConnectionString))
            {
                this.ConnectionString = CONFIG.SystemConnectionString;
            }

            this.funciones = new BusinessLayer.Funciones.Funciones();

            CLS_MAESTRA maestra = new CLS_MAESTRA()
            {
                ConnectionString = this.ConnectionString
            };
            this.HeaderTableNameClient = maestra.GetHeaderTableName("eClient");
            this.HeaderTableNameSupplier = maestra.GetHeaderTableName("eSupplier");
            this.HeaderTableNameGComprobanteSAT = maestra.GetHeaderTableName("gComprobanteSATENC");

            // Si no existe la tabla gComprobanteSAT, entonces el SP no se debe ejecutar
            this.ExistGComprobanteSAT = !string.IsNullOrWhiteSpace(this.HeaderTableNameGComprobanteSAT);
        }

        #endregion

        #region Public Methods And Operators

        public void CreateProcedureSP_GetInvoicesSummary()
        {
            try
            {
                StringBuilder spContent = new StringBuilder();
                // The resource script is loaded before the blank-name check, so a missing table
                // simply discards it and returns without touching the database.
                spContent.Append(Resources.SP_GetInvoicesSummary);

                // Si no existe la tabla gComprobanteSAT, entonces el SP no se debe ejecutar
                if (string.IsNullOrWhiteSpace(this.HeaderTableNameGComprobanteSAT))
                {
                    return;
                }

                // StringBuilder.Replace changes every occurrence of the token, so each @TAB_ENC in
                // the script gets the resolved table name.
                spContent = spContent.Replace("@TAB_ENC", this.HeaderTableNameGComprobanteSAT);

                if (this.funciones.VerifyIfStoredExists("SP_GetInvoicesSummary", this.ConnectionString))
                {
                    // Switching the keyword lets repeated calls update an existing procedure
                    // instead of failing on a duplicate CREATE.
                    spContent = spContent.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
                }

                SqlHelper.ExecuteNonQuery(spContent.ToString(), this.ConnectionString);
            }
            catch (Exception e)
            {
                // Only the message text is carried over; the inner exception object and its stack
                // trace are not attached to the new exception.
                throw new Exception("CLS_Articulo69BDAL.CreateProcedureSP_GetInvoicesSummary: " + e.Message);
            }
        }

        public void CreateProcedureSP_GetFacturasEventos()
        {
            try
            {
                StringBuilder spContent = new StringBuilder();
                spContent.Append(Resources.SP_GetFacturasEventos);

                // Si no existe la tabla gComprobanteSAT, entonces el SP no se debe ejecutar
                if (string.IsNullOrWhiteSpace(this.HeaderTableNameGComprobanteSAT))
                {
                    return;
                }

                spContent = spContent.Replace("@TAB_ENC", this.HeaderTableNameGComprobanteSAT);

                if (this.funciones.VerifyIfStoredExists("SP_GetFacturasEventos", this.ConnectionString))
                {
                    spContent = spContent.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
                }

                SqlHelper.ExecuteNonQuery(spContent.ToString(), this.ConnectionString);
            }
            catch (Exception e)
            {
                throw new Exception("CLS_Articulo69BDAL.CreateProcedureSP_GetFacturasEventos: " + e.Message);
            }
        }

        public void CreateProcedureSP_GetGeneralSummary()
        {
            try
            {
                StringBuilder spContent = new StringBuilder();
                spContent.Append(Resources.SP_GetGeneralSummary);

                // Reads the table name straight from DBMAESTRA for the active block (ESTATUS 'A')
                // named gComprobanteSATENC, instead of using the name cached by the constructor.
                var TabEnc = SqlHelper.ExecuteScalar("SELECT TAB_ENC FROM DBMAESTRA M INNER JOIN DBCONF_BLOQ B ON M.CVE_BLOQ = B.CVE_BLOQ WHERE B.ESTATUS = 'A' AND B.DES_BLOQ = 'gComprobanteSATENC';", this.ConnectionString);
                // A null result becomes null here, and a DBNull becomes an empty string; the blank
                // check below catches both.
                var TablaGComprobanteSAT = TabEnc != null ? TabEnc.ToString() : null;

                // All three names are required, because the script has one placeholder for each
                // table; if any is blank the procedure is not created.
                if (string.IsNullOrWhiteSpace(TablaGComprobanteSAT) || string.IsNullOrWhiteSpace(this.HeaderTableNameClient) || string.IsNullOrWhiteSpace(this.HeaderTableNameSupplier))
                {
                    return;
                }

                // Each placeholder is a distinct token, so replacing them one after another does
                // not overlap.
                spContent = spContent.Replace("@TAB_ENC_COMP", TablaGComprobanteSAT);
                spContent = spContent.Replace("@TAB_ENC_CLIENT", this.HeaderTableNameClient);
                spContent = spContent.Replace("@TAB_ENC_SUPPLIER", this.HeaderTableNameSupplier);

                if (this.funciones.VerifyIfStoredExists("SP_GetGeneralSummary", this.ConnectionString))
                {
                    spContent = spContent.Replace("CREATE PROCEDURE", "ALTER PROCEDURE");
                }

                SqlHelper.ExecuteNonQuery(spContent.ToString(), this.ConnectionString);
            }
            catch (Exception e)
            {
                throw new Exception("CLS_Articulo69BDAL.CreateProcedureSP_GetGeneralSummary: " + e.Message);
            }
        }

        /// <param name="Origen">Proveedores o Clientes</param>
        public int GetTotalSuppliersOrClientsRFCS(CLS_Enums_Info.OriginType Origen)
        {
            try
            {
                // Rejects both Todos and Ninguno.
                if (Origen == CLS_Enums_Info.OriginType.Todos || Origen == CLS_Enums_Info.OriginType.Ninguno)
                {
                    // Thrown inside the try block, so the caller receives it wrapped with the
                    // method prefix.
                    throw new Exception("El origen seleccionado no es válido");
                }

                // Nombre de la tabla
                string HeaderTableName = Origen == CLS_Enums_Info.OriginType.Proveedores ? this.HeaderTableNameSupplier : this.HeaderTableNameClient;
                if (string.IsNullOrWhiteSpace(HeaderTableName))
                {
                    // An unconfigured table yields 0, the same result as a configured table that
                    // holds no rows.
                    return 0;
                }

                StringBuilder sqlcmd = new StringBuilder();

                // The table name is inserted straight into the SQL text; the count ignores
                // repeated rfc values, so rows A, A, B give 2.
                sqlcmd.AppendFormat("select count(DISTINCT rfc) from {0};"
                , HeaderTableName);

                return Convert.ToInt32(SqlHelper.ExecuteScalar(sqlcmd.ToString(), this.ConnectionString, 999));

            }
            catch (Exception ex)
            {
                throw new Exception("CLS_Articulo69BDAL.GetSuppliersOrClientsRFCS: " + ex.Message);
            }
        }


        /// <param name="Origen">Proveedores o Clientes</param>
        public DataTable GetInvoicesSummary(CLS_Enums_Info.OriginType Origen, string RFC, List<string> fechas)
        {
            try
            {
                if (Origen == CLS_Enums_Info.OriginType.Todos || Origen == CLS_Enums_Info.OriginType.Ninguno)
                {
                    throw new Exception("El origen seleccionado no es válido");
                }

                if (string.IsNullOrWhiteSpace(RFC))
                {
                    throw new Exception("No recibí el parámetro RFC");
                }

                // Se llena el hastable
                Hashtable h = new Hashtable();
                // The enum is passed as its underlying integer, so the procedure must use the same
                // numbering.
                h.Add("@ORIGEN", Convert.ToInt32(Origen));
                h.Add("@RFC", RFC);
                // The dates travel as one comma-separated string; a null list becomes an empty
                // string, and the items "a" and "b" become "a,b".
                h.Add("@FECHAS", string.Join(",", fechas ?? new List<string>()));

                return SqlHelper.GetTableFromStoredProcedure("SP_GetInvoicesSummary", h, this.ConnectionString, 999);
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_Articulo69BDAL.GetInvoicesSummary: " + ex.Message);
            }
        }

        /// <param name="Origen">Proveedores o Clientes</param>
        public DataTable GetGeneralSummary(CLS_Enums_Info.OriginType Origen, List<string> RFCs)
        {
            try
            {
                if (Origen == CLS_Enums_Info.OriginType.Todos || Origen == CLS_Enums_Info.OriginType.Ninguno)
                {
                    throw new Exception("El origen seleccionado no es válido");
                }

                // Se llena el hastable
                Hashtable h = new Hashtable();
                h.Add("@ORIGEN", Convert.ToInt32(Origen));
                // Unlike the single-RFC methods, an empty or null list is not rejected; it is sent
                // as an empty string.
                h.Add("@RFCS", string.Join(",", RFCs ?? new List<string>()));

                return SqlHelper.GetTableFromStoredProcedure("SP_GetGeneralSummary", h, this.ConnectionString, 999);
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_Articulo69BDAL.GetGeneralSummary: " + ex.Message);
            }
        }

        /// <param name="Origen">Proveedores o Clientes</param>
        public DataTable GetFacturasEventos(CLS_Enums_Info.OriginType Origen, string RFC, DateTime FechaInicial, DateTime FechaFinal)
        {
            try
            {
                if (Origen == CLS_Enums_Info.OriginType.Todos || Origen == CLS_Enums_Info.OriginType.Ninguno)
                {
                    throw new Exception("El origen seleccionado no es válido");
                }

                if (string.IsNullOrWhiteSpace(RFC))
                {
                    throw new Exception("No recibí el parámetro RFC");
                }

                // DateTime.MinValue, the default for an unset DateTime, counts as a missing date.
                if (FechaInicial == DateTime.MinValue || FechaFinal == DateTime.MinValue)
                {
                    throw new Exception("No recibí el parámetro correcto de las fechas");
                }

                // Equal values pass, so a one-day range is allowed; the comparison includes the
                // time of day, even though only the date is sent below.
                if (FechaInicial > FechaFinal)
                {
                    throw new Exception("La fecha inicial no puede ser mayor a la fecha final");
                }

                // Se llena el hastable
                Hashtable h = new Hashtable();
                h.Add("@ORIGEN", Convert.ToInt32(Origen));
                h.Add("@RFC", RFC);
                // The format keeps only the date, so any time of day on either bound is dropped
                // before the procedure sees it.
                h.Add("@FI", FechaInicial.ToString("yyyy-MM-dd"));
                h.Add("@FF", FechaFinal.ToString("yyyy-MM-dd"));

                return SqlHelper.GetTableFromStoredProcedure("SP_GetFacturasEventos", h, this.ConnectionString, 999);
            }
            catch (Exception ex)
            {
                throw new Exception("CLS_Articulo69BDAL.GetFacturasEventos: " + ex.Message);
            }
        }

        #endregion
    }
}
