/*
 * Wraps CLS_BitacoraPaper_DAL for the import log. Its header holds one record per file and its
 * detail holds the per-line results. The class defines the book columns, routes Save to insert or
 * update by Id, checks whether a file was already processed, and loads the log and its details.
 * CargarDetallesBitacora renames detail columns so its table matches the one from
 * CargarBitacora(FileName).
 */
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller
{
    /// <summary>
    /// Bitácora de importación (book BitacoraPaper, con su detalle BitacoraPaperDET) sobre CLS_BitacoraPaper_DAL.
    /// </summary>
    public class CLS_BitacoraPaper_BAL
    {
        public const string TemplateVersion = "1.0.0.0";
        CLS_BitacoraPaper_DAL BitacoraDAL = new CLS_BitacoraPaper_DAL();

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Columns whose spec ends in D belong to the detail. Origen, CfdiUUID and ErrorPaper
            // are among them, and these are the ones CargarDetallesBitacora renames.
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, CLS_BitacoraPaper_DAL.BookName, "Bitácora de importación de iPaper.", TemplateVersion,
                "FileName,Texto,500", "FechaImportacion,Fecha,0", "UsuarioPaper,Texto,50", "Procesado,SINO,0", "ErrorImportacion,Texto,2000",
                "Linea,Numero,0,D", "Origen,Texto,50,D", "CfdiUUID,Texto,50,D", "Importado,SINO,0,D", "ErrorPaper,Texto,2000,D",
                "PaymentNumRegistroSAP,Texto,50,D", "CFDINumRegistroSAP,Texto,50,D");
        }

        /// <summary>Alta cuando Id es 0, cambio en otro caso.</summary>
        public int Save(CLS_BitacoraPaper_Info Info)
        {
            // An Id of 0 means the record was never stored. Any other value, including a negative
            // one, goes to Update.
            return Info.Id == 0 ? BitacoraDAL.Insert(Info) : BitacoraDAL.Update(Info);
        }

        public int Delete(int Id)
        {
            return BitacoraDAL.Delete(Id);
        }

        /// <summary>Distinto de 0 cuando el archivo ya se procesó.</summary>
        public int ValidarArchivo(string FileName)
        {
            return BitacoraDAL.ValidarArchivo(FileName);
        }

        public CLS_BitacoraPaper_Info GetEntityObject(int Id)
        {
            return BitacoraDAL.GetEntityObject(Id);
        }

        public DataTable CargarBitacora()
        {
            return BitacoraDAL.CargarBitacora();
        }

        public DataTable CargarBitacora(string FileName)
        {
            return BitacoraDAL.CargarBitacora(FileName);
        }

        /// <summary>Con los nombres de columna de CargarBitacora(FileName): las dos llenan el mismo detalle de IPAL.</summary>
        public DataTable CargarDetallesBitacora(int Id)
        {
            DataTable Detalles = BitacoraDAL.CargarDetallesBitacora(Id);
            // A null from the DAL is passed through unchanged. Otherwise the three columns must
            // exist, because a missing name returns no column and setting ColumnName on it throws.
            // The name CFDIUUID still finds CfdiUUID, since DataTable column lookup falls back to
            // a case-insensitive match.
            if (Detalles != null)
            {
                Detalles.Columns["Origen"].ColumnName = "DocumentCode";
                Detalles.Columns["CFDIUUID"].ColumnName = "UUID";
                Detalles.Columns["ErrorPaper"].ColumnName = "Error";
            }
            return Detalles;
        }
    }
}
