/*
 * Writes and reads control-log rows of the BitacoraControl_LN book through the base class helpers
 * InsertaRegistro, ActualizaRegistro and Consulta. Save inserts a new row or updates an existing
 * one. GetPreviousVSCURRENTBitacora reads the row for a given run together with the run before it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Bitácora de descargas de listas (book BitacoraControl_LN); el Id es el folio.
    /// </summary>
    public class CLS_BitacoraControl_LN_DAL : CLS_LNBase_DAL
    {
        public const string BookName = "BitacoraControl_LN";

        public int Save(CLS_BitacoraControl_LN_Info Info)
        {
            var Valores = new Dictionary<string, object>
            {
                { "FHA_INICIO", Info.FHA_INICIO }, { "FHA_FIN", Info.FHA_FIN }, { "Evento", Info.Evento }, { "Articulo", Info.Articulo },
                { "TipoAccion", Info.TipoAccion }, { "NoControl", Info.NoControl }, { "Resultado", Info.Resultado }
            };
            // Id 0 means the row is not stored yet. Assigning the returned id back to Info makes a
            // second Save update that row instead of inserting another one.
            if (Info.Id == 0)
                return Info.Id = InsertaRegistro(BookName, Valores);
            return ActualizaRegistro(BookName, Info.Id, Valores);
        }

        /// <summary>El registro de la corrida NoControl y el de la corrida anterior.</summary>
        public DataTable GetPreviousVSCURRENTBitacora(string NoControl)
        {
            // Only rows with NUM_DOC above zero count. Sorting descending and taking two gives the
            // requested run first, then the closest one below it. For example, stored runs 5, 7
            // and 9 with NoControl 7 return 7 and then 5. Fewer than two rows come back when there
            // are fewer matches.
            return Consulta("SELECT TOP 2 * FROM " + GetHeaderTable(BookName) + " WHERE NUM_DOC > 0 AND NoControl <= @NoControl ORDER BY NoControl DESC", new SqlParameter("@NoControl", NoControl ?? ""));
        }
    }
}
