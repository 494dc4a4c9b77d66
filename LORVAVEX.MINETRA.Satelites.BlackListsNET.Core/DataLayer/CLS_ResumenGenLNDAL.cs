using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.Properties;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Procedimientos y scripts de reporte del resumen de RFCs en listas (book ResumenGenLN).
    /// </summary>
    public class CLS_ResumenGenLNDAL : CLS_LNBase_DAL
    {
        /// <summary>
        /// Instala el procedimiento que rehace el resumen de un artículo desde su book de RFCs
        /// (marcadores @TAB_RESUMEN, @TAB_RFC, @ARTICULO, @CAMPO_NOMBRE).
        /// </summary>
        public void InstalaResumen(string Procedimiento, string BookRFC, string Articulo, string CampoNombre)
        {
            InstalaObjeto(Procedimiento, Resources.usp_BL_ResumenLN.Replace("usp_BL_ResumenLN", Procedimiento).Replace("@TAB_RESUMEN", GetHeaderTable("ResumenGenLN"))
                .Replace("@TAB_RFC", GetHeaderTable(BookRFC)).Replace("@ARTICULO", Articulo).Replace("@CAMPO_NOMBRE", CampoNombre));
        }

        /// <summary>Reporte del resumen de un artículo: @VERIFICAR 0 última verificación, 1 todo; @ORIGEN 0, 1, 2.</summary>
        public string ScriptResumen(string Articulo)
        {
            string Tabla = GetHeaderTable("ResumenGenLN");
            return "SELECT RFC, Nombre, Origen, Articulo, Tipo, EstatusInvestigacion, FechaVerificacion FROM " + Tabla + " WHERE NUM_DOC > 0 AND Articulo = '" + Articulo + "' AND " + FiltroOrigen +
                " AND (@VERIFICAR = 1 OR FechaVerificacion = (SELECT MAX(FechaVerificacion) FROM " + Tabla + " WHERE Articulo = '" + Articulo + "')) ORDER BY RFC";
        }

        /// <summary>RFCs del resumen verificados en los últimos @RANGO días.</summary>
        public string ScriptNuevos(string Articulo)
        {
            return "SELECT RFC, Nombre, Origen, Articulo, Tipo, EstatusInvestigacion, FechaVerificacion FROM " + GetHeaderTable("ResumenGenLN") + " WHERE NUM_DOC > 0 AND Articulo = '" + Articulo +
                "' AND DATEDIFF(day, FechaVerificacion, GETDATE()) <= @RANGO ORDER BY RFC";
        }
    }
}
