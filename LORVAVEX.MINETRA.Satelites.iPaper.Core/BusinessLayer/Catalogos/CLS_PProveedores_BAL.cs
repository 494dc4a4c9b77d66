/*
 * Manages the supplier book. It defines the columns, saves and deletes through a DAL bound to the
 * book name, looks up one supplier by vendor number, and lists the suppliers whose name starts
 * with (E). Lookups go through Consultar, and single rows are mapped into CLS_PProveedores_Info
 * with the generic GetEntityObject.
 */
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.Common;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos
{
    /// <summary>
    /// Catálogo de proveedores de iPaper (book PProveedor; columnas como las exporta SAP).
    /// </summary>
    public class CLS_PProveedores_BAL
    {
        public const string BookName = "PProveedor";
        public const string TemplateVersion = "1.0.0.0";
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(BookName);

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, BookName, "Proveedores de iPaper.", TemplateVersion,
                "Vendor,Texto,20", "TaxNumber1,Texto,20", "Name,Texto,250", "Email,Texto,250", "CompanyCode,Texto,10", "PC,Texto,20");
        }

        public int Save(CLS_PProveedores_Info Info)
        {
            return LibroDAL.Guardar(Info);
        }

        public int Delete(int Id)
        {
            return LibroDAL.Eliminar(Id);
        }

        /// <summary>Proveedor por número (Vendor); null si no existe.</summary>
        public CLS_PProveedores_Info GetEntityObject(string Vendor)
        {
            DataTable Tabla = LibroDAL.Consultar("*", " AND Vendor = @Vendor", CLS_ConsultaParametros.Texto("@Vendor", Vendor));
            // If several rows share a Vendor, only the first row returned is mapped. An empty
            // result gives null rather than an exception, so callers have to check for it.
            return Tabla.Rows.Count > 0 ? CLS_LibroPaper_DAL.GetEntityObject<CLS_PProveedores_Info>(Tabla.Rows[0]) : null;
        }

        /// <summary>Proveedores cuyo nombre inicia con "(E)" (los que IPAQ importa como excluidos).</summary>
        public DataTable GetProveedoresE()
        {
            // The pattern is fixed text, so no parameter is needed. '(E)%' matches '(E) Name' but
            // not ' (E) Name' with a leading space. Vendor is a text column, so '100' sorts before
            // '20'.
            return LibroDAL.Consultar("NUM_DOC, Vendor, TaxNumber1, Name", " AND Name LIKE '(E)%' ORDER BY Vendor");
        }
    }
}
