/*
 * Seeds and reads the catalog of error codes for complement validation. Default_Errores inserts
 * any of its seven built-in codes not already present, and GetEntityObject looks one up by code.
 * Both work on the table of the same per-instance data-access object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.Common;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos
{
    /// <summary>
    /// Catálogo de errores de la validación de complementos (book Errores_Paper). SP_Aud_PaperComparativo02
    /// arma la columna Errores con "Descripcion(Motivo)" de cada código, separados por ';'.
    /// </summary>
    public class CLS_Errores_Paper_BAL
    {
        public const string BookName = "Errores_Paper";
        public const string TemplateVersion = "1.0.0.0";
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(BookName);

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, BookName, "Errores de complementos de pago de iPaper.", TemplateVersion,
                "Codigo,Texto,10", "Descripcion,Texto,500", "Motivo,Texto,1000");
        }

        /// <summary>
        /// Da de alta los códigos que falten. Corre dentro de la verificación de tablas, por eso lee con SqlHelper.
        /// </summary>
        public void Default_Errores()
        {
            // Codes 001 to 006 and 013 make up the built-in set; a code added to this list is
            // seeded the next time Default_Errores runs.
            List<CLS_Errores_Paper_Info> Errores = new List<CLS_Errores_Paper_Info>();
            Errores.Add(new CLS_Errores_Paper_Info() { Codigo = "001", Descripcion = "Pago sin complemento", Motivo = "No se encontró el CFDI de complemento de pago del pago" });
            Errores.Add(new CLS_Errores_Paper_Info() { Codigo = "002", Descripcion = "Complemento cancelado", Motivo = "El CFDI de complemento de pago está cancelado en el SAT" });
            Errores.Add(new CLS_Errores_Paper_Info() { Codigo = "003", Descripcion = "RFC emisor diferente", Motivo = "El RFC emisor del complemento no es el del proveedor" });
            Errores.Add(new CLS_Errores_Paper_Info() { Codigo = "004", Descripcion = "RFC receptor diferente", Motivo = "El RFC receptor del complemento no es el de la empresa" });
            Errores.Add(new CLS_Errores_Paper_Info() { Codigo = "005", Descripcion = "Monto diferente", Motivo = "El importe pagado del complemento no coincide con el pago de SAP" });
            Errores.Add(new CLS_Errores_Paper_Info() { Codigo = "006", Descripcion = "Fecha de pago diferente", Motivo = "La fecha de pago del complemento no coincide con la de SAP" });
            Errores.Add(new CLS_Errores_Paper_Info() { Codigo = "013", Descripcion = "Complemento extemporáneo", Motivo = "El complemento se emitió después del día límite del mes siguiente al pago" });

            // Existing codes are read once, before the loop, so codes inserted in this pass are
            // not seen again; a code listed twice above would be inserted twice.
            DataTable Existentes = SqlHelper.ExecuteDatatable(String.Format("SELECT Codigo FROM {0} WHERE NUM_DOC > 0", LibroDAL.GetHeaderTableName()), LibroDAL.ConnectionString);
            foreach (CLS_Errores_Paper_Info Error in Errores)
            {
                // A null result is treated as an empty book, so every code is inserted. Matching
                // is by code only: an existing code keeps its stored Descripcion and Motivo even
                // if the text here changes.
                if (Existentes == null || Existentes.Select("Codigo = '" + Error.Codigo + "'").Length == 0)
                    LibroDAL.Insertar(CLS_LibroPaper_DAL.Campos(Error));
            }
        }

        /// <summary>Error por código; null si no existe.</summary>
        public CLS_Errores_Paper_Info GetEntityObject(string Codigo)
        {
            // The code is sent as a parameter; if several rows share it, only the first row
            // returned is used.
            DataTable Tabla = LibroDAL.Consultar("NUM_DOC, Codigo, Descripcion, Motivo", " AND Codigo = @Codigo", CLS_ConsultaParametros.Texto("@Codigo", Codigo));
            return Tabla.Rows.Count > 0 ? CLS_LibroPaper_DAL.GetEntityObject<CLS_Errores_Paper_Info>(Tabla.Rows[0]) : null;
        }
    }
}
