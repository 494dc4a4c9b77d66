/*
 * Binds the shared RFC-list verification to the Art. 69B notifications list and adds single-record
 * reads and writes keyed by the folio NUM_DOC. GetEntityObject turns a book row into the entity,
 * and Valores turns the entity back into a column map. Because of this, Insert and Update write
 * the same fields that the read fills. The other public methods forward to the base run, grid,
 * status and report operations. The two URL queries read download addresses from the
 * ConfiguracionLN book.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Notificaciones;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones
{
    /// <summary>
    /// RFCs encontrados en las notificaciones del Art. 69B (book RFCNotificaciones69B, lista
    /// LN69BNotificaciones). El Id de la entidad es su folio (NUM_DOC).
    /// </summary>
    public class CLS_RFCNotificaciones69BDAL : CLS_RFCLista_DAL
    {
        protected override string BookName { get { return "RFCNotificaciones69B"; } }
        protected override string TablaTMP { get { return "#RESULT_I_NOT69B"; } }
        protected override string ProcedimientoVerificacion { get { return "usp_BL_VerificacionNOTA69B"; } }
        /// <summary>
        /// Differs from the DOF list by FhaNotificacionOficioPresuncion, which is kept as text like
        /// FechaDePublicacion, while FhaAltaDoc is datetime. The first word of each entry is the
        /// column name used in the book INSERT.
        /// </summary>
        protected override string[] Columnas
        {
            get
            {
                return new[] { "RazonSocial nvarchar(max)", "TIPO nvarchar(100)", "NUM_OFICIO nvarchar(max)", "FechaDePublicacion nvarchar(200)", "FhaNotificacionOficioPresuncion nvarchar(200)", "FhaAltaDoc datetime", "URL_doc nvarchar(max)" };
            }
        }

        public CLS_RFCNotificaciones69BInfo GetEntityObject(int Id)
        {
            DataTable dt = Consulta("SELECT * FROM " + GetHeaderTable(BookName) + " WHERE NUM_DOC = @NUM_DOC", new SqlParameter("@NUM_DOC", Id));
            // A folio with no row yields null; if several rows shared the folio, only the first
            // would be read.
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            // Text columns go through ToString, so a database NULL becomes an empty string, while
            // the two datetime columns map DBNull to a null DateTime?.
            return new CLS_RFCNotificaciones69BInfo
            {
                Id = Convert.ToInt32(r["NUM_DOC"]), RFC = r["RFC"].ToString(), RazonSocial = r["RazonSocial"].ToString(), Tipo = r["Tipo"].ToString(), NUM_OFICIO = r["NUM_OFICIO"].ToString(),
                FechaDePublicacion = r["FechaDePublicacion"].ToString(), FhaNotificacionOficioPresuncion = r["FhaNotificacionOficioPresuncion"].ToString(),
                FhaAltaDoc = r["FhaAltaDoc"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["FhaAltaDoc"]), URL_doc = r["URL_doc"].ToString(), Origen = r["Origen"].ToString(),
                EstatusInvestigacion = r["EstatusInvestigacion"].ToString(), UsuarioCambioEstatus = r["UsuarioCambioEstatus"].ToString(),
                FechaValidacionRFC = r["FechaValidacionRFC"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["FechaValidacionRFC"]),
                EstatusInvestigacionGeneral = r["EstatusInvestigacionGeneral"].ToString(), UsuarioCambioEstatusGeneral = r["UsuarioCambioEstatusGeneral"].ToString()
            };
        }

        /// <summary>
        /// Holds the 14 data columns keyed by book column name. NUM_DOC is absent, so Update
        /// identifies the row by Info.Id, passed separately, and Insert supplies no folio.
        /// </summary>
        private static Dictionary<string, object> Valores(CLS_RFCNotificaciones69BInfo Info)
        {
            return new Dictionary<string, object>
            {
                { "RFC", Info.RFC }, { "RazonSocial", Info.RazonSocial }, { "Tipo", Info.Tipo }, { "NUM_OFICIO", Info.NUM_OFICIO }, { "FechaDePublicacion", Info.FechaDePublicacion },
                { "FhaNotificacionOficioPresuncion", Info.FhaNotificacionOficioPresuncion }, { "FhaAltaDoc", Info.FhaAltaDoc }, { "URL_doc", Info.URL_doc }, { "Origen", Info.Origen },
                { "EstatusInvestigacion", Info.EstatusInvestigacion }, { "UsuarioCambioEstatus", Info.UsuarioCambioEstatus }, { "FechaValidacionRFC", Info.FechaValidacionRFC },
                { "EstatusInvestigacionGeneral", Info.EstatusInvestigacionGeneral }, { "UsuarioCambioEstatusGeneral", Info.UsuarioCambioEstatusGeneral }
            };
        }

        public int Insert(CLS_RFCNotificaciones69BInfo Info) { return InsertaRegistro(BookName, Valores(Info)); }
        public int Update(CLS_RFCNotificaciones69BInfo Info) { return ActualizaRegistro(BookName, Info.Id, Valores(Info)); }
        /// <summary>
        /// Removes every book row with the given folio and returns Ejecuta's result.
        /// </summary>
        public int Delete(int Id) { return Ejecuta("DELETE FROM " + GetHeaderTable(BookName) + " WHERE NUM_DOC = @NUM_DOC", new SqlParameter("@NUM_DOC", Id)); }

        public void VerifyDefaultProceduresNOTA69B(bool FromCHK) { VerifyDefaultProcedures(FromCHK); }
        public string CreateTableTMPNotificaciones() { return CreateTableTMP(); }
        public DataTable InsertBookNOTA69B(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection) { return InsertBook(Origen, Usuario, Connection); }
        /// <summary>
        /// Both loaders pass a null RFC list, so the grid is limited only by origin and by last run
        /// versus all rows.
        /// </summary>
        public DataTable LoadGridNOTGeneralA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection) { return LoadGrid(Origen, Verificar, null, Connection); }
        public DataTable LoadGridNOTIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection) { return LoadGrid(Origen, Verificar, null, Connection); }
        public int CambiarEstatusInvestigacionNOTGeneral(string ListaRFCs, string Estatus) { return CambiarEstatusInvestigacionGeneral(ListaRFCs, Estatus); }
        public string GetListaRFCNOTGeneral69B() { return GetListaRFC(); }
        public string GetListaRFCNOTIndividual69B() { return GetListaRFC(); }
        public string ScriptsNewRFCsNOTA69B() { return ScriptsNewRFCs(); }

        /// <summary>Direcciones de descarga de la lista de notificaciones (configuración general).</summary>
        public DataTable GetListURL() { return Consulta("SELECT URLNotificaciones AS URL FROM " + GetHeaderTable("ConfiguracionLN") + " WHERE NUM_DOC > 0 AND URLNotificaciones <> ''"); }
        /// <summary>
        /// Same shape as GetListURL but reads URLNASA. The &lt;&gt; '' test also drops NULL
        /// addresses, because the comparison is not true for NULL, and the URL alias gives both
        /// queries one column name.
        /// </summary>
        public DataTable GetListURLNASA() { return Consulta("SELECT URLNASA AS URL FROM " + GetHeaderTable("ConfiguracionLN") + " WHERE NUM_DOC > 0 AND URLNASA <> ''"); }
    }
}
