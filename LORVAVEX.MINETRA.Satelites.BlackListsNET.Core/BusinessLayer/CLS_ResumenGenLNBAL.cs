/*
 * Installs and serves the SQL for the RFC summary book, one procedure per article, and defines
 * that book's fields. All of the work is delegated to one CLS_ResumenGenLNDAL instance.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;

    /// <summary>
    /// Resumen de RFCs en listas (book ResumenGenLN: un registro por RFC, origen y artículo), que
    /// los procedimientos usp_BL_Resumen… rehacen desde los books de RFCs y leen los reportes y
    /// dashboards.
    /// </summary>
    public class CLS_ResumenGenLNBAL
    {
        public const string BookName = "ResumenGenLN";
        private CLS_ResumenGenLNDAL _ResumenDAO = new CLS_ResumenGenLNDAL();

        /// <summary>
        /// Each install call passes the procedure name, the source book, the article key and that
        /// book's name column; 69BBis reads RazonSocial, while 69 and 69B read Nombre.
        /// </summary>
        public void VerifyProceduresResumenA69() { _ResumenDAO.InstalaResumen("usp_BL_ResumenA69", "RFCArticulo69", "69", "Nombre"); }
        public void VerifyProceduresResumenA69B() { _ResumenDAO.InstalaResumen("usp_BL_ResumenA69B", "RFCArticulo69B", "69B", "Nombre"); }
        public void VerifyProceduresResumenA69BBis() { _ResumenDAO.InstalaResumen("usp_BL_ResumenA69BBis", "RFCArticulo69BBis", "69BBis", "RazonSocial"); }

        /// <summary>
        /// The General and Individual variants of an article return the same script, ScriptResumen
        /// for that article key.
        /// </summary>
        public string ScriptsLoadResumenGeneral69() { return _ResumenDAO.ScriptResumen("69"); }
        public string ScriptsLoadResumenIndividual69() { return _ResumenDAO.ScriptResumen("69"); }
        public string ScriptsLoadResumenGeneral69B() { return _ResumenDAO.ScriptResumen("69B"); }
        public string ScriptsLoadResumenIndividual69B() { return _ResumenDAO.ScriptResumen("69B"); }
        public string ScriptsLoadResumenGeneral69BBis() { return _ResumenDAO.ScriptResumen("69BBis"); }
        public string ScriptsLoadResumenIndividual69BBis() { return _ResumenDAO.ScriptResumen("69BBis"); }
        /// <summary>
        /// New-RFC scripts exist only for 69B and 69BBis.
        /// </summary>
        public string ScriptsNewRFCsResumenA69B() { return _ResumenDAO.ScriptNuevos("69B"); }
        public string ScriptsNewRFCsResumenA69BBis() { return _ResumenDAO.ScriptNuevos("69BBis"); }

        /// <summary>
        /// Seven fields: RFC, origin and article of up to 50 characters each, the name of up to
        /// 8000, type 100, investigation status 500, and the verification date.
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, BookName, "Resumen de RFCs en listas negras.", "1.0.0.1",
                CLS_BookStructureLN.Campo("RFC", "Texto", "50"), CLS_BookStructureLN.Campo("Nombre", "Texto", "8000"), CLS_BookStructureLN.Campo("Origen", "Texto", "50"),
                CLS_BookStructureLN.Campo("Articulo", "Texto", "50"), CLS_BookStructureLN.Campo("Tipo", "Texto", "100"), CLS_BookStructureLN.Campo("EstatusInvestigacion", "Texto", "500"),
                CLS_BookStructureLN.Campo("FechaVerificacion", "Fecha", "0"));
        }
    }
}
