/*
 * Data access for RFCs matched against the Art. 69B list: the overrides fix the book, temporary
 * table, verification procedure and extra columns for the shared CLS_RFCLista_DAL logic, and the
 * public methods forward to the inherited steps under list-specific names. The InfoSAT pair
 * creates a temporary table and then updates the formatted date columns, both on a connection the
 * caller supplies.
 */
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// RFCs encontrados en la lista del Art. 69B (book RFCArticulo69B, lista LN69B).
    /// </summary>
    public class CLS_Articulo69BDAL : CLS_RFCLista_DAL
    {
        protected override string BookName { get { return "RFCArticulo69B"; } }
        protected override string TablaTMP { get { return "#RESULT_I_SAT69B"; } }
        protected override string ProcedimientoVerificacion { get { return "usp_BL_VerificacionA69B"; } }
        protected override string[] Columnas
        {
            get
            {
                // The two ConFormato columns are datetime, unlike the text date columns beside
                // them, and are the two column names passed to UpdateInfoSATDates below.
                return new[] { "Nombre nvarchar(max)", "TIPO nvarchar(100)", "SubTipo nvarchar(100)", "FechaSATPresunto nvarchar(500)", "FechaSATDesvirtuado nvarchar(500)", "FechaSATDefinitivo nvarchar(500)",
                    "FechaSATSentenciaFavorable nvarchar(500)", "FechaSATPresuntoConFormato datetime", "FechaSATDesvirtuadoConFormato datetime" };
            }
        }

        public int AlterBook69B() { return AlterBook(); }
        public void VerifyDefaultProceduresA69B(bool FromCHK) { VerifyDefaultProcedures(FromCHK); }
        public string CreateTableTMPArt69B() { return CreateTableTMP(); }
        public DataTable InsertBookA69B(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection) { return InsertBook(Origen, Usuario, Connection); }
        /// <summary>
        /// The general load passes null for the RFC list; the individual variant passes the
        /// caller's RFCs to the same LoadGrid.
        /// </summary>
        public DataTable LoadGridGeneralA69B(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection) { return LoadGrid(Origen, Verificar, null, Connection); }
        public DataTable LoadGridIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, SqlConnection Connection) { return LoadGrid(Origen, Verificar, RFCs, Connection); }
        public int CambiarEstatusInvestigacionSATGeneral(string ListaRfcs, string Estatus) { return CambiarEstatusInvestigacionGeneral(ListaRfcs, Estatus); }
        public void UpdateTypeA69B() { UpdateType(); }
        /// <summary>
        /// The individual and general variants return the same GetListaRFC text.
        /// </summary>
        public string GetListaRFCIndividual69B() { return GetListaRFC(); }
        public string GetListaRFCGeneral69B() { return GetListaRFC(); }
        public string GetConcentradoXDivisionA69B() { return GetConcentradoXDivision(); }
        public string ScriptsNewRFCsA69B() { return ScriptsNewRFCs(); }

        // Fechas presunto / desvirtuado de la lista LN69B, leídas de los textos InfoSAT.
        public DataTable GetDatesSAT(SqlConnection Connection) { return GetDatesSAT("LN69B", "Infosatpresunto", "Infodesvirtuaron", Connection); }
        /// <summary>
        /// The # table lives only for the connection's session, so UpdateInfoSATDates must follow
        /// on this same connection.
        /// </summary>
        public void CreateTableTempRFCarticulo69BInfoSAT(SqlConnection Connection) { CreateTableTempInfoSAT("#RFCarticulo69BInfoSAT", Connection); }
        public void UpdateInfoSATDates(SqlConnection Connection) { UpdateInfoSATDates("LN69B", "#RFCarticulo69BInfoSAT", "FechaSATPresuntoConFormato", "FechaSATDesvirtuadoConFormato", Connection); }
    }
}
