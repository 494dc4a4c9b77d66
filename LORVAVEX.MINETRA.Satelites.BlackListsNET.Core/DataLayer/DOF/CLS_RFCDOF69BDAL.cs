/*
 * Binds the shared RFC-list verification to the DOF Art. 69B list by supplying its book, temporary
 * table, procedure and extra columns, and exposes the base operations under DOF-specific names. A
 * run calls CreateTableTMPDOF, copies in the found RFCs, then calls InsertBookDOFA69B and the grid
 * loaders. All of these must share one connection because the # temporary table lives only in that
 * session. The new-RFC report calls fn_DiferenciaFechaDOF, so GetDifferenceDateDOFFunction must
 * have installed that function first.
 */
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.Properties;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.DOF
{
    /// <summary>
    /// RFCs encontrados en la lista del DOF del Art. 69B (book RFCDOF69B, lista LN69BDOF).
    /// </summary>
    public class CLS_RFCDOF69BDAL : CLS_RFCLista_DAL
    {
        protected override string BookName { get { return "RFCDOF69B"; } }
        protected override string TablaTMP { get { return "#RESULT_I_DOF69B"; } }
        protected override string ProcedimientoVerificacion { get { return "usp_BL_VerificacionDOFA69B"; } }
        /// <summary>
        /// Each entry is "Name sqltype". The full text builds the temporary table and the columns
        /// AlterBook adds, while only the first word goes into the book INSERT list, e.g.
        /// FhaAltaDoc from "FhaAltaDoc datetime".
        /// </summary>
        protected override string[] Columnas
        {
            get { return new[] { "RazonSocial nvarchar(max)", "TIPO nvarchar(100)", "NUM_OFICIO nvarchar(max)", "FechaDePublicacion nvarchar(200)", "FhaAltaDoc datetime", "URL_doc nvarchar(max)" }; }
        }

        public void VerifyDefaultProceduresDOFA69B(bool FromCHK) { VerifyDefaultProcedures(FromCHK); }
        public string CreateTableTMPDOF() { return CreateTableTMP(); }
        public DataTable InsertBookDOFA69B(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection) { return InsertBook(Origen, Usuario, Connection); }
        /// <summary>
        /// Both grid loaders pass a null RFC list, so neither restricts by RFC; only the origin and
        /// the last-run-or-all choice shape the result.
        /// </summary>
        public DataTable LoadGridDOFGeneralA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection) { return LoadGrid(Origen, Verificar, null, Connection); }
        public DataTable LoadGridDOFIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection) { return LoadGrid(Origen, Verificar, null, Connection); }
        public int CambiarEstatusInvestigacionDOFGeneral(string ListaRFCs, string Estatus) { return CambiarEstatusInvestigacionGeneral(ListaRFCs, Estatus); }
        public string GetListaRFCDOFGeneral69B() { return GetListaRFC(); }
        public string GetListaRFCDOFIndividual69B() { return GetListaRFC(); }

        /// <summary>RFCs publicados en el DOF en los últimos @RANGO días.</summary>
        public string ScriptsNewRFCsDOFA69B()
        {
            // Ages rows by the DOF date in FhaAltaDoc through fn_DiferenciaFechaDOF, whereas the
            // base ScriptsNewRFCs ages them by FHA_ALTA, the date the row entered the book.
            return "SELECT RFC, RazonSocial, Tipo, NUM_OFICIO, FechaDePublicacion, FhaAltaDoc, Origen, FechaValidacionRFC FROM " + GetHeaderTable(BookName) +
                " WHERE NUM_DOC > 0 AND dbo.fn_DiferenciaFechaDOF(FhaAltaDoc) <= @RANGO ORDER BY RFC";
        }

        /// <summary>Función con los días transcurridos desde una fecha del DOF.</summary>
        public void GetDifferenceDateDOFFunction() { InstalaObjeto("fn_DiferenciaFechaDOF", Resources.fn_DiferenciaFechaDOF); }
    }
}
