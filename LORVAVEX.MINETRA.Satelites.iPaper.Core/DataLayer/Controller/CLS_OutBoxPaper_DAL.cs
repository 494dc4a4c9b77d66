using System;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer.Controller
{
    /// <summary>
    /// Ajustes de la tabla de la bandeja de correos (book OutBoxIPaper).
    /// </summary>
    public class CLS_OutBoxPaper_DAL
    {
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(CLS_OutBoxPaper_BAL.BookName);

        /// <summary>
        /// Deja la columna Body como VARCHAR(MAX) para que quepa el cuerpo HTML completo de los correos
        /// (los campos de texto del book tienen longitud fija). Corre en la verificación de tablas.
        /// </summary>
        public void ActualizarBodyBandeja()
        {
            string Tabla = LibroDAL.GetHeaderTableName();
            if (!String.IsNullOrEmpty(Tabla))
            {
                SqlHelper.ExecuteNonQuery(String.Format("ALTER TABLE {0} ALTER COLUMN Body VARCHAR(MAX) NULL", Tabla), LibroDAL.ConnectionString);
            }
        }
    }
}
