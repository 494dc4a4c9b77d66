/*
 * Keeps two lists of excluded suppliers in one book, told apart by the TipoExclusion text, which
 * is stored as the name of a TipoExclusionPaper enum member. Reads and checks filter on that text,
 * so renaming an enum member would hide rows already saved under the old name. Unlike payment
 * exclusions, saves and deletes here write no log entry.
 */
using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.Common;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos
{
    /// <summary>
    /// Proveedores excluidos (IPAQ, TipoExclusion Proveedor) y excluidos de la validación de errores
    /// (IPAP, TipoExclusion ExcluirProveedor).
    /// </summary>
    public class CLS_ExcluirProveedoresAndErroresBAL
    {
        public const string BookName = "ExcluirProveedoresAndErrores";
        public const string TemplateVersion = "1.0.0.0";
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(BookName);

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, BookName, "Proveedores excluidos de iPaper.", TemplateVersion,
                "NumProveedor,Texto,20", "RFCProveedor,Texto,20", "Proveedor,Texto,250", "MotivoExclusion,Texto,500",
                "TipoExclusion,Texto,50", "Usuario,Texto,50", "FechaExclusion,Fecha,0");
        }

        /// <summary>Cantidad de exclusiones de tipo Proveedor vigentes con ese RFC y número de proveedor.</summary>
        public int ValidarProveedorExcluido(string RFCProveedor, string NumProveedor)
        {
            // This overload fixes the type to Proveedor, so exclusions from error validation are
            // not counted.
            return ValidarProveedorExcluido(RFCProveedor, NumProveedor, CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.Proveedor.ToString());
        }

        public int ValidarProveedorExcluido(string RFCProveedor, string NumProveedor, string TipoExclusion)
        {
            // A row matches only when RFC, supplier number and type all match exactly; the result
            // is a count, with zero meaning not excluded.
            return LibroDAL.Consultar("NUM_DOC", " AND RFCProveedor = @RFC AND NumProveedor = @Num AND TipoExclusion = @Tipo",
                CLS_ConsultaParametros.Texto("@RFC", RFCProveedor), CLS_ConsultaParametros.Texto("@Num", NumProveedor),
                CLS_ConsultaParametros.Texto("@Tipo", TipoExclusion)).Rows.Count;
        }

        public int Save(CLS_ExcluirProveedoresAndErrores_Info Info)
        {
            // The date is filled only when left at its default, so a date supplied by the caller
            // is kept.
            if (Info.FechaExclusion == DateTime.MinValue)
                Info.FechaExclusion = DateTime.Now;
            return LibroDAL.Guardar(Info);
        }

        public int Delete(int Id)
        {
            // Deletes by NUM_DOC without checking the row's type, so either kind of exclusion can
            // be removed here.
            return LibroDAL.Eliminar(Id);
        }

        /// <summary>Proveedores excluidos por completo (IPAQ).</summary>
        public DataTable GetExclusionProveedor()
        {
            return GetExclusion(CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.Proveedor);
        }

        /// <summary>Proveedores excluidos de la validación de errores (IPAP).</summary>
        public DataTable GetExclusionErrores()
        {
            return GetExclusion(CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.ExcluirProveedor);
        }

        DataTable GetExclusion(CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper Tipo)
        {
            // Both lists share this query and column set, sorted by supplier name.
            return LibroDAL.Consultar("NUM_DOC, RFCProveedor, NumProveedor, Proveedor, MotivoExclusion, TipoExclusion, Usuario, FechaExclusion",
                " AND TipoExclusion = @Tipo ORDER BY Proveedor", CLS_ConsultaParametros.Texto("@Tipo", Tipo.ToString()));
        }
    }
}
