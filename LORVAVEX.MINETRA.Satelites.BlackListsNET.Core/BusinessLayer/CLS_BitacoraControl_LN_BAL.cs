/*
 * Saves entries of the SAT download log through CLS_BitacoraControl_LN_DAL and describes its book.
 * The internal static overload also gives the DOF and notification logs the same layout.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

    /// <summary>
    /// Bitácora de descargas e importaciones de las listas del SAT.
    /// </summary>
    public class CLS_BitacoraControl_LN_BAL
    {
        private CLS_BitacoraControl_LN_DAL _BitacoraDAO = new CLS_BitacoraControl_LN_DAL();

        public int Save(CLS_BitacoraControl_LN_Info Info) { return _BitacoraDAO.Save(Info); }

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // The book name comes from the DAL constant, so the structure and the DAL's saves name
            // the same book.
            return GetBookStructure(AssemblyName, CLS_BitacoraControl_LN_DAL.BookName, "Bitácora de descargas de listas negras del SAT.");
        }

        /// <summary>Estructura de bitácora de descargas, común a SAT, DOF y notificaciones.</summary>
        internal static CLS_BookStructure GetBookStructure(string AssemblyName, string BookName, string Description)
        {
            // Seven fields in this order. Articulo and TipoAccion are Numero here, whereas the
            // other shown books that have Articulo keep it as text.
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, BookName, Description, "1.0.0.1",
                CLS_BookStructureLN.Campo("FHA_INICIO", "Fecha", "0"), CLS_BookStructureLN.Campo("FHA_FIN", "Fecha", "0"), CLS_BookStructureLN.Campo("Evento", "Texto", "500"),
                CLS_BookStructureLN.Campo("Articulo", "Numero", "0"), CLS_BookStructureLN.Campo("TipoAccion", "Numero", "0"), CLS_BookStructureLN.Campo("NoControl", "Texto", "50"),
                CLS_BookStructureLN.Campo("Resultado", "Texto", "5000"));
        }
    }
}
