/*
 * Stores iPaper's folders, schedule and complement day limit in one book. Save writes through the
 * data layer, and GetConfig reads back the row with the highest NUM_DOC, so that row wins over any
 * older ones.
 */
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos
{
    /// <summary>
    /// Configuración de iPaper (book Config_Paper): un solo registro vigente, el de mayor NUM_DOC.
    /// </summary>
    public class CLS_ConfPaper_BAL
    {
        public const string BookName = "Config_Paper";
        public const string TemplateVersion = "1.0.0.0";
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(BookName);

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // DiasLimiteComplemento is the only numeric field, and its length of 0 keeps the
            // default length.
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, BookName, "Configuración de iPaper.", TemplateVersion,
                "DirImportacionSAP,Texto,500", "DirProcesadosSAP,Texto,500", "DirErrorSAP,Texto,500",
                "DirImportacionB2B,Texto,500", "DirProcesadosB2B,Texto,500", "DirErrorB2B,Texto,500",
                "DiasEjecucion,Texto,50", "HoraEjecucion,Texto,10", "DiasLimiteComplemento,Numero,0");
        }

        /// <summary>La configuración vigente; null si no se ha guardado ninguna.</summary>
        public CLS_ConfPaper_Info GetConfig()
        {
            // The fragment starts with ORDER BY rather than AND, so no extra condition is added;
            // sorting descending puts the highest NUM_DOC first.
            DataTable Tabla = LibroDAL.Consultar("*", " ORDER BY NUM_DOC DESC");
            return Tabla.Rows.Count > 0 ? CLS_LibroPaper_DAL.GetEntityObject<CLS_ConfPaper_Info>(Tabla.Rows[0]) : null;
        }

        public int Save(CLS_ConfPaper_Info Info)
        {
            return LibroDAL.Guardar(Info);
        }
    }
}
