/*
 * Reads and defines the book of scanned documents attached to RFCs found in the lists. The file
 * bytes are fetched separately as a file attachment of that book.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Digitalizador
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

    /// <summary>
    /// Documentos digitalizados de los RFCs encontrados (book Digitalizador_Articulo69); el archivo
    /// se guarda como adjunto del book con Id FileDataId.
    /// </summary>
    public class CLS_Digitalizador_BAL
    {
        /// <summary>
        /// Entity reads, the book alteration and the book name all come from this catalog DAL.
        /// </summary>
        private CLS_CatalogosLN_DAL _CatalogosDAO = new CLS_CatalogosLN_DAL();

        public CLS_Digitalizador_Info GetEntityObject(int Id) { return _CatalogosDAO.GetDigitalizador(Id); }
        public int AlterBook() { return _CatalogosDAO.AlterBookDigitalizador(); }

        /// <summary>
        /// The attachment is looked up in the book named by CLS_CatalogosLN_DAL.BookDigitalizador,
        /// the same name the book structure below uses. A missing attachment yields null instead of
        /// bytes.
        /// </summary>
        public byte[] GetDocumentFileFromDb(int FileDataId)
        {
            var Archivo = new CLS_FileAttach().GetFileAttach(CLS_CatalogosLN_DAL.BookDigitalizador, FileDataId, true);
            return Archivo == null ? null : Archivo.FileData;
        }

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // FileDataId is a numeric field holding the attachment Id that GetDocumentFileFromDb
            // takes.
            return BusinessLayer.CLS_BookStructureLN.GetBookStructure(AssemblyName, CLS_CatalogosLN_DAL.BookDigitalizador, "Documentos digitalizados de RFCs en listas negras.", "1.0.0.1",
                BusinessLayer.CLS_BookStructureLN.Campo("RFC", "Texto", "50"), BusinessLayer.CLS_BookStructureLN.Campo("Articulo", "Texto", "50"),
                BusinessLayer.CLS_BookStructureLN.Campo("FileName", "Texto", "500"), BusinessLayer.CLS_BookStructureLN.Campo("FileType", "Texto", "20"),
                BusinessLayer.CLS_BookStructureLN.Campo("FileDataId", "Numero", "0"), BusinessLayer.CLS_BookStructureLN.Campo("Descripcion", "Texto", "500"));
        }
    }
}
