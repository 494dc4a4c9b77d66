/*
 * Manages the book of invoices received through the B2B portal. It defines the columns, saves and
 * deletes through a DAL bound to the book name, checks for an existing CFDI UUID, and creates an
 * index on that column. The index script comes from CLS_Paper_BAL.CrearIndice, so the name follows
 * the same IX_table_UUID pattern as MaestraSAP.
 */
using System.Data;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.Common;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller
{
    /// <summary>
    /// Facturas recibidas por el portal B2B (book MaestraB2B).
    /// </summary>
    public class CLS_PaperB2B_BAL
    {
        public const string BookName = "MaestraB2B";
        public const string TemplateVersion = "1.0.0.0";
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(BookName);

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, BookName, "Facturas del portal B2B.", TemplateVersion,
                "NumProveedor,Texto,20", "RFCProveedor,Texto,20", "NombreProveedor,Texto,250", "CfdiUUID,Texto,50",
                "Serie,Texto,25", "Folio,Texto,40", "TipoComprobante,Texto,5", "FechaEmision,Fecha,0", "Total,Numero,0",
                "Moneda,Texto,5", "MetodoPago,Texto,5", "Estatus,Texto,50", "UsuarioPaper,Texto,50", "FechaImportacion,Fecha,0",
                "FileName,Texto,500");
        }

        public int Save(CLS_PaperB2B_Info Info)
        {
            return LibroDAL.Guardar(Info);
        }

        public int Delete(int Id)
        {
            return LibroDAL.Eliminar(Id);
        }

        public bool ExisteUUID(string CfdiUUID)
        {
            // Only NUM_DOC is selected, and any row means true. A null UUID is sent as DBNull, and
            // under the default ANSI_NULLS setting CfdiUUID = NULL never matches, so null gives
            // false.
            return LibroDAL.Consultar("NUM_DOC", " AND CfdiUUID = @UUID", CLS_ConsultaParametros.Texto("@UUID", CfdiUUID)).Rows.Count > 0;
        }

        public void CreateMaestraB2BIndex()
        {
            // CrearIndice wraps CREATE INDEX in an IF NOT EXISTS test, so calling this again
            // leaves an existing index as it is.
            SqlHelper.ExecuteNonQuery(CLS_Paper_BAL.CrearIndice(LibroDAL.GetHeaderTableName(), "UUID", "CfdiUUID"), LibroDAL.ConnectionString);
        }
    }
}
