/*
 * Installs and lists the investigation status catalog through CLS_CatalogosLN_DAL and describes
 * its two-field book.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
    using System.Data;

    /// <summary>
    /// Catálogo de estatus de investigación que las pantallas ofrecen para los RFCs encontrados.
    /// </summary>
    public class CLS_EstatusInvestigacionBAL
    {
        private CLS_CatalogosLN_DAL _CatalogosDAO = new CLS_CatalogosLN_DAL();

        public void InstallDefaultValues() { _CatalogosDAO.InstallDefaultValues(); }
        public DataTable ListaEstatusInvestigacion() { return _CatalogosDAO.ListaEstatusInvestigacion(); }

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // The book name is the DAL's BookEstatus constant, so the structure and the DAL name
            // the same book. Estatus gets width 200 and Descripcion gets 500.
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, CLS_CatalogosLN_DAL.BookEstatus, "Catálogo de estatus de investigación.", "1.0.0.1",
                CLS_BookStructureLN.Campo("Estatus", "Texto", "200"), CLS_BookStructureLN.Campo("Descripcion", "Texto", "500"));
        }
    }
}
