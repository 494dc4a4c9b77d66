/*
 * Data access for RFCs matched against the Art. 69B Bis list: the overrides fix the book,
 * temporary table, verification procedure and extra columns for the shared CLS_RFCLista_DAL logic,
 * and the public methods re-expose the inherited steps under list-specific names. It adds
 * branch-database reports that run on a connection string passed in, open their own connection
 * through ConsultaEn and filter by origin with FiltroOrigen, so @ORIGEN 0 keeps every row, 1 only
 * Proveedores and 2 only Clientes. The InfoSAT steps take a SqlConnection from the caller, so the
 * temporary table and the date update must share one session.
 */
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Comprobantes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// RFCs encontrados en la lista del Art. 69B Bis (book RFCArticulo69BBis, lista LN69BBis).
    /// </summary>
    public class CLS_Articulo69BBisDAL : CLS_RFCLista_DAL
    {
        /// <summary>
        /// Also used verbatim as the table name in the branch queries below, with no GetHeaderTable
        /// lookup, so the branch database must hold a table with this exact name.
        /// </summary>
        protected override string BookName { get { return "RFCArticulo69BBis"; } }
        protected override string TablaTMP { get { return "#RESULT_I_SAT69BBis"; } }
        protected override string ProcedimientoVerificacion { get { return "usp_BL_VerificacionA69BBis"; } }
        protected override string[] Columnas
        {
            get
            {
                // Each entry is a column name, a space, then its SQL type; the two
                // publication-date columns are text here, unlike the datetime date columns of the
                // Art. 69B list.
                return new[] { "RazonSocial nvarchar(max)", "TIPO nvarchar(100)", "SubTipo nvarchar(100)", "NumYFechaOficioGlobalDefinitivoSAT nvarchar(500)", "FechaPubSATDefinitivo nvarchar(100)",
                    "NumYFechaOficioGlobalDefinitivoDOF nvarchar(500)", "FechaPubDOFDefinitivo nvarchar(100)" };
            }
        }

        /// <summary>
        /// Members from here to ScriptsNewRFCsA69BBis only forward to inherited methods and add no
        /// logic of their own.
        /// </summary>
        public int AlterBook69BBis() { return AlterBook(); }
        public void VerifyDefaultProceduresA69BBis(bool FromCHK) { VerifyDefaultProcedures(FromCHK); }
        public string CreateTableTMPArt69BBis() { return CreateTableTMP(); }
        public DataTable InsertBookA69BBis(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection) { return InsertBook(Origen, Usuario, Connection); }
        /// <summary>
        /// The general load passes null as the RFC list, while the individual load below passes the
        /// caller's RFCs to the same LoadGrid.
        /// </summary>
        public DataTable LoadGridGeneralA69BBis(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection) { return LoadGrid(Origen, Verificar, null, Connection); }
        public DataTable LoadGridIndividualA69BBis(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, SqlConnection Connection) { return LoadGrid(Origen, Verificar, RFCs, Connection); }
        public int CambiarEstatusInvestigacionSATGeneral(string ListaRfcs, string Estatus) { return CambiarEstatusInvestigacionGeneral(ListaRfcs, Estatus); }
        public void UpdateTypeA69BBis() { UpdateType(); }
        /// <summary>
        /// The individual and general variants both return the same GetListaRFC text.
        /// </summary>
        public string GetListaRFCIndividual69BBis() { return GetListaRFC(); }
        public string GetListaRFCGeneral69BBis() { return GetListaRFC(); }
        public string GetConcentradoXDivisionA69BBis() { return GetConcentradoXDivision(); }
        public string ScriptsNewRFCsA69BBis() { return ScriptsNewRFCs(); }

        // Fechas de los oficios globales de la lista LN69BBis, leídas de sus textos.
        public DataTable GetDatesSAT(SqlConnection Connection) { return GetDatesSAT("LN69BBis", "NumYFechaOficioGlobalDefinitivoSAT", "NumYFechaOficioGlobalDefinitivoDOF", Connection); }
        /// <summary>
        /// Creates the # temporary table on the given connection; SQL Server drops it when that
        /// session ends, so UpdateInfoSATDates must be called afterwards with the same connection
        /// object.
        /// </summary>
        public void CreateTableTempRFCArticulo69BBisInfoSAT(SqlConnection Connection) { CreateTableTempInfoSAT("#RFCarticulo69BBisInfoSAT", Connection); }
        public void UpdateInfoSATDates(SqlConnection Connection) { UpdateInfoSATDates("LN69BBis", "#RFCarticulo69BBisInfoSAT", "FechaPubSATDefinitivo", "FechaPubDOFDefinitivo", Connection); }

        #region Concentrado por división (base de datos de sucursales)

        public DataTable GetRFCSListaNegra(string ConexionSucursales, string Empresa, string Division, CLS_Enums_Info.OriginType Origen, string DivisionOrigen)
        {
            // Null Empresa, Division or DivisionOrigen become empty strings, so a missing value
            // shows as '' in the result columns rather than NULL; rows with NUM_DOC 0 or below are
            // left out.
            return ConsultaEn(ConexionSucursales, "SELECT @Empresa AS Empresa, @Division AS Division, @DivisionOrigen AS DivisionOrigen, RFC, RazonSocial, Tipo, Origen, EstatusInvestigacion FROM " + BookName +
                " WHERE NUM_DOC > 0 AND " + FiltroOrigen + " ORDER BY RFC",
                new SqlParameter("@Empresa", Empresa ?? ""), new SqlParameter("@Division", Division ?? ""), new SqlParameter("@DivisionOrigen", DivisionOrigen ?? ""), new SqlParameter("@ORIGEN", CodigoOrigen(Origen)));
        }

        public DataTable LoadConcentradoXDivisionA69BBis(CLS_Enums_Info.TotalInvoices TotalFacturas, CLS_Enums_Info.InvoicesModule Modulo, CLS_Enums_Info.OriginType Origen, string Division, string DivisionOrigen, string Empresa, CLS_Enums_Info.ConcentratedReport Detalles, string Connection)
        {
            // Runs the script from GetConcentradoXDivision with only @Empresa, @Division and
            // @ORIGEN bound, so that script can rely on no other parameters.
            return ConsultaEn(Connection, GetConcentradoXDivision(), new SqlParameter("@Empresa", Empresa ?? ""), new SqlParameter("@Division", Division ?? ""), new SqlParameter("@ORIGEN", CodigoOrigen(Origen)));
        }

        public DataTable GetReportConcentratedHeader69BBis(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origen, string Division, string DivisionOrigen, string Empresa, string Connection)
        {
            return ConsultaEn(Connection, "SELECT @Empresa AS Empresa, @Division AS Division, RFC, RazonSocial, Tipo, Origen, FechaValidacionRFC, EstatusInvestigacion, EstatusInvestigacionGeneral FROM " + BookName +
                " WHERE NUM_DOC > 0 AND RFC = @RFC AND " + FiltroOrigen,
                new SqlParameter("@Empresa", Empresa ?? ""), new SqlParameter("@Division", Division ?? ""), new SqlParameter("@RFC", RFC ?? ""), new SqlParameter("@ORIGEN", CodigoOrigen(Origen)));
        }

        public DataTable GetReportConcentratedDetails69BBis(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.InvoicesModule Modulo, string Connection)
        {
            // CurrentArticle and Modulo are sent as their enum member names through ToString, so
            // renaming an enum member changes the value the details script receives.
            return ConsultaEn(Connection, new ComprobantesDAL().GetScriptsConcentratedDetails(),
                new SqlParameter("@RFC", RFC ?? ""), new SqlParameter("@CURRENTARTICLE", CurrentArticle.ToString()), new SqlParameter("@ORIGINTYPE", CodigoOrigen(Origen)), new SqlParameter("@MODULO", Modulo.ToString()));
        }

        #endregion
    }
}
