/*
 * Reads, saves and alters verification history records through CLS_CatalogosLN_DAL, optionally on
 * a connection string given at construction. It also describes their book: a date, ten Numero
 * counters, then Message, ClaveVerificacion and Articulo, 14 fields in all.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
    using System.Collections.Generic;

    /// <summary>
    /// Historial de verificaciones: un registro por lista verificada; los de una corrida comparten
    /// ClaveVerificacion.
    /// </summary>
    public class CLS_HistorialVerificacionArticulo69BAL
    {
        private CLS_CatalogosLN_DAL _CatalogosDAO = new CLS_CatalogosLN_DAL();

        /// <summary>ConnectionString vacío usa la conexión del sistema.</summary>
        public CLS_HistorialVerificacionArticulo69BAL(string ConnectionString)
        {
            // A null or empty string leaves the DAL's own ConnectionString untouched.
            if (!string.IsNullOrEmpty(ConnectionString))
                _CatalogosDAO.ConnectionString = ConnectionString;
        }

        public CLS_HistorialVerificacionArticulo69Info GetEntityObject(int Id) { return _CatalogosDAO.GetHistorial(Id); }
        /// <summary>
        /// Looks records up by the run key rather than by Id.
        /// </summary>
        public List<CLS_HistorialVerificacionArticulo69Info> GetEntityObjectByClave(string ClaveVerificacion) { return _CatalogosDAO.GetHistorialByClave(ClaveVerificacion); }
        public int Save(CLS_HistorialVerificacionArticulo69Info Info) { return _CatalogosDAO.SaveHistorial(Info); }
        public int AlterBookHistorial() { return _CatalogosDAO.AlterBookHistorial(); }

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Order sets the form layout: FechaVerificacion comes first at Y 25, the counters
            // next, and Articulo last at Y 285 with TabIndex 70.
            List<string> Campos = new List<string> { CLS_BookStructureLN.Campo("FechaVerificacion", "Fecha", "0") };
            // Counter names are used as written, and renaming one changes the field the book
            // declares.
            foreach (string Cantidad in new[] { "TotalVericacion", "CantidadEncontrados", "CantidadRFCClientes", "ClientesDuplicados", "CantidadRFCProveedores", "ProveedoresDuplicados",
                "RegClientesDuplicados", "RegProveedoresDuplicados", "RegistrosDuplicados", "CantidadRFC_SN_Registrar" })
                Campos.Add(CLS_BookStructureLN.Campo(Cantidad, "Numero", "0"));
            // Message allows 5000 characters but is shown at the 500 width cap.
            Campos.Add(CLS_BookStructureLN.Campo("Message", "Texto", "5000"));
            Campos.Add(CLS_BookStructureLN.Campo("ClaveVerificacion", "Texto", "100"));
            Campos.Add(CLS_BookStructureLN.Campo("Articulo", "Texto", "100"));
            // The list goes through GetFieldCollection directly because the params overload takes
            // an array.
            return CLS_BookStructureLN.GetBookStructure(AssemblyName, CLS_CatalogosLN_DAL.BookHistorial, "Historial de verificaciones de RFCs en listas negras.", "1.0.0.1", CLS_BookStructureLN.GetFieldCollection(Campos));
        }
    }
}
