/*
 * Data access for RFCs matched against the Art. 69 list: the overrides fix the book, temporary
 * table, verification procedure and extra columns for the shared CLS_RFCLista_DAL logic, and the
 * public methods forward to the inherited steps under list-specific names. It also builds the
 * query text for the verification log report, which the caller runs with its own parameter values.
 */
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// RFCs encontrados en la lista del Art. 69 (book RFCArticulo69, lista LN69).
    /// </summary>
    public class CLS_Articulo69DAL : CLS_RFCLista_DAL
    {
        protected override string BookName { get { return "RFCArticulo69"; } }
        protected override string TablaTMP { get { return "#RESULT_I_SAT69"; } }
        protected override string ProcedimientoVerificacion { get { return "usp_BL_VerificacionA69"; } }
        protected override string[] Columnas
        {
            get
            {
                // Each entry is a column name, a space and its SQL type; FechaInicialCorregida is
                // the only datetime among them.
                return new[] { "Nombre nvarchar(max)", "TIPO nvarchar(100)", "SubTipo nvarchar(100)", "FechaPublicacion nvarchar(100)", "FechaInicialCorregida datetime", "Motivo nvarchar(max)", "Monto nvarchar(max)",
                    "EntidadFederativa nvarchar(500)", "FechaCancelacionCSD nvarchar(100)", "AdministracionCancelacion nvarchar(100)", "Ejercicio nvarchar(100)", "Periodo nvarchar(100)" };
            }
        }

        public int AlterBook69() { return AlterBook(); }
        public void VerifyDefaultProceduresA69(bool FromCHK) { VerifyDefaultProcedures(FromCHK); }
        public string CreateTableTMPArt69() { return CreateTableTMP(); }
        public DataTable InsertBookA69(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection) { return InsertBook(Origen, Usuario, Connection); }
        /// <summary>
        /// The general load passes a null RFC list; the individual one passes the caller's RFCs to
        /// the same LoadGrid.
        /// </summary>
        public DataTable LoadGridGeneralA69(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection) { return LoadGrid(Origen, Verificar, null, Connection); }
        public DataTable LoadGridIndividualA69(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, SqlConnection Connection) { return LoadGrid(Origen, Verificar, RFCs, Connection); }
        public int CambiarEstatusInvestigacionSATGeneral(string ListaRfcs, string Estatus) { return CambiarEstatusInvestigacionGeneral(ListaRfcs, Estatus); }
        public void UpdateTypeA69() { UpdateType(); }
        public string GetListaRFCIndividual69() { return GetListaRFC(); }
        public string GetListaRFCGeneral69() { return GetListaRFC(); }
        public string GetConcentradoXDivisionA69() { return GetConcentradoXDivision(); }
        public string ScriptsNewRFCsA69() { return ScriptsNewRFCs(); }

        /// <summary>
        /// Reporte de la bitácora de verificaciones: @ARTICULO ("69", "69B" o vacío para todos),
        /// @EMPRESA y @DIVISION se muestran, @CARGAR 1 todas o 0 solo la última.
        /// </summary>
        public string GetBitacoraVerification69And69B()
        {
            // Resolves the log's header table once and uses it in both the outer query and the MAX
            // subquery.
            string Tabla = GetHeaderTable("HistorialVerificacionArticulo69");
            // The MAX subquery spans every article: with @CARGAR 0 and @ARTICULO '69', if the
            // latest verification was for 69B the report is empty; several rows sharing the latest
            // timestamp all come back.
            return "SELECT @EMPRESA AS Empresa, @DIVISION AS Division, FechaVerificacion, Articulo, TotalVericacion, CantidadEncontrados, CantidadRFCClientes, CantidadRFCProveedores, RegistrosDuplicados, CantidadRFC_SN_Registrar, Message FROM " + Tabla +
                " WHERE NUM_DOC > 0 AND (@ARTICULO = '' OR Articulo = @ARTICULO) AND (@CARGAR = 1 OR FechaVerificacion = (SELECT MAX(FechaVerificacion) FROM " + Tabla + ")) ORDER BY FechaVerificacion DESC";
        }
    }
}
