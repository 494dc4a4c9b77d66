/*
 * Reads and writes three BlackListsNET books through the CLS_LNBase_DAL helpers: the investigation
 * status catalog, the verification history and the digitized-document index. Status defaults are
 * seeded once by InstallDefaultValues, history rows are mapped to and from
 * CLS_HistorialVerificacionArticulo69Info, and the AlterBook methods add columns that the read and
 * save code expects, so they must run before those columns are read or written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Estatus de investigación (book EstatusInvestigacion), historial de verificaciones (book
    /// HistorialVerificacionArticulo69) y documentos digitalizados (book Digitalizador_Articulo69).
    /// Los Id son los folios.
    /// </summary>
    public class CLS_CatalogosLN_DAL : CLS_LNBase_DAL
    {
        public const string BookEstatus = "EstatusInvestigacion";
        public const string BookHistorial = "HistorialVerificacionArticulo69";
        public const string BookDigitalizador = "Digitalizador_Articulo69";
        /// <summary>
        /// Each value becomes both Estatus and Descripcion of a seeded row and is pasted into SQL
        /// as a quoted literal, so none may contain a single quote.
        /// </summary>
        public static readonly string[] EstatusDefault = { "En Investigación", "Sin Incidencias", "Con Incidencias", "Remover Estatus" };

        #region Estatus de investigación

        public void InstallDefaultValues()
        {
            // Inserts a status only when no row with NUM_DOC above 0 has that Estatus, so repeated
            // runs add no duplicates; each insert takes the book's next folio.
            foreach (string Estatus in EstatusDefault)
                InsertaRegistroCHK(BookEstatus, "Estatus = '" + Estatus + "'", "Estatus, Descripcion", "'" + Estatus + "', '" + Estatus + "'");
        }

        /// <summary>Estatus (columna Estatus) con su folio (NUM_DOC), en orden de alta.</summary>
        public DataTable ListaEstatusInvestigacion()
        {
            return Consulta("SELECT NUM_DOC, Estatus, Descripcion FROM " + GetHeaderTable(BookEstatus) + " WHERE NUM_DOC > 0 ORDER BY NUM_DOC");
        }

        #endregion

        #region Historial de verificaciones

        private static CLS_HistorialVerificacionArticulo69Info Historial(DataRow r)
        {
            // Null counters read as 0; the string columns use ToString, so a NULL there becomes an
            // empty string.
            Func<string, int> Entero = c => r[c] == DBNull.Value ? 0 : Convert.ToInt32(r[c]);
            // Every column named here must exist in the row, or the indexer throws;
            // ClaveVerificacion, Articulo and Message are among the columns AlterBookHistorial
            // adds.
            return new CLS_HistorialVerificacionArticulo69Info
            {
                Id = Entero("NUM_DOC"), FechaVerificacion = r["FechaVerificacion"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(r["FechaVerificacion"]),
                TotalVericacion = Entero("TotalVericacion"), CantidadEncontrados = Entero("CantidadEncontrados"), CantidadRFCClientes = Entero("CantidadRFCClientes"),
                ClientesDuplicados = Entero("ClientesDuplicados"), CantidadRFCProveedores = Entero("CantidadRFCProveedores"), ProveedoresDuplicados = Entero("ProveedoresDuplicados"),
                RegClientesDuplicados = Entero("RegClientesDuplicados"), RegProveedoresDuplicados = Entero("RegProveedoresDuplicados"), RegistrosDuplicados = Entero("RegistrosDuplicados"),
                CantidadRFC_SN_Registrar = Entero("CantidadRFC_SN_Registrar"), Message = r["Message"].ToString(), ClaveVerificacion = r["ClaveVerificacion"].ToString(), Articulo = r["Articulo"].ToString()
            };
        }

        public CLS_HistorialVerificacionArticulo69Info GetHistorial(int Id)
        {
            DataTable dt = Consulta("SELECT * FROM " + GetHeaderTable(BookHistorial) + " WHERE NUM_DOC = @NUM_DOC", new SqlParameter("@NUM_DOC", Id));
            // No matching folio returns null rather than an empty object.
            return dt.Rows.Count == 0 ? null : Historial(dt.Rows[0]);
        }

        public List<CLS_HistorialVerificacionArticulo69Info> GetHistorialByClave(string ClaveVerificacion)
        {
            // A null clave is searched as '', matching only rows whose ClaveVerificacion is empty.
            DataTable dt = Consulta("SELECT * FROM " + GetHeaderTable(BookHistorial) + " WHERE NUM_DOC > 0 AND ClaveVerificacion = @CLAVE ORDER BY NUM_DOC", new SqlParameter("@CLAVE", ClaveVerificacion ?? ""));
            return dt.Rows.Cast<DataRow>().Select(Historial).ToList();
        }

        public int SaveHistorial(CLS_HistorialVerificacionArticulo69Info Info)
        {
            var Valores = new Dictionary<string, object>
            {
                { "FechaVerificacion", Info.FechaVerificacion }, { "TotalVericacion", Info.TotalVericacion }, { "CantidadEncontrados", Info.CantidadEncontrados },
                { "CantidadRFCClientes", Info.CantidadRFCClientes }, { "ClientesDuplicados", Info.ClientesDuplicados }, { "CantidadRFCProveedores", Info.CantidadRFCProveedores },
                { "ProveedoresDuplicados", Info.ProveedoresDuplicados }, { "RegClientesDuplicados", Info.RegClientesDuplicados }, { "RegProveedoresDuplicados", Info.RegProveedoresDuplicados },
                { "RegistrosDuplicados", Info.RegistrosDuplicados }, { "CantidadRFC_SN_Registrar", Info.CantidadRFC_SN_Registrar }, { "Message", Info.Message },
                { "ClaveVerificacion", Info.ClaveVerificacion }, { "Articulo", Info.Articulo }
            };
            // Id above 0 updates and returns that Id, or 0 if no row matched; otherwise the
            // insert's new folio is stored in Info.Id and returned, so with Id 0 becoming 15,
            // later saves of the same object update folio 15.
            return Info.Id > 0 ? ActualizaRegistro(BookHistorial, Info.Id, Valores) : (Info.Id = InsertaRegistro(BookHistorial, Valores));
        }

        public int AlterBookHistorial()
        {
            // Returns how many columns were added, 0 once all three exist.
            return AgregaColumnas(GetHeaderTable(BookHistorial), "ClaveVerificacion nvarchar(100)", "Articulo nvarchar(100)", "Message nvarchar(max)");
        }

        #endregion

        #region Digitalizador

        public CLS_Digitalizador_Info GetDigitalizador(int Id)
        {
            DataTable dt = Consulta("SELECT * FROM " + GetHeaderTable(BookDigitalizador) + " WHERE NUM_DOC = @NUM_DOC", new SqlParameter("@NUM_DOC", Id));
            if (dt.Rows.Count == 0)
                return null;
            DataRow r = dt.Rows[0];
            // Id is taken from the argument, not the row; a NULL FileDataId reads as 0.
            return new CLS_Digitalizador_Info { Id = Id, RFC = r["RFC"].ToString(), FileName = r["FileName"].ToString(), FileType = r["FileType"].ToString(), FileDataId = r["FileDataId"] == DBNull.Value ? 0 : Convert.ToInt32(r["FileDataId"]) };
        }

        public int AlterBookDigitalizador()
        {
            return AgregaColumnas(GetHeaderTable(BookDigitalizador), "Articulo nvarchar(50)", "Descripcion nvarchar(500)");
        }

        #endregion
    }
}
