/*
 * Manages payments excluded from the complement report and writes a matching log entry for each
 * add and delete. Save and Delete change this book first and then call Registrar, which writes an
 * ExclusionPago movement to the log book, where the exclusions report and subset pick it up. If
 * the book write throws, no log entry is made.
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
    /// Pagos excluidos del reporte de complementos (IPAN, book ExcluirComplementosPaper). Cada alta y baja
    /// queda en la bitácora que lee el reporte ReporteBitacoraExclusiones.
    /// </summary>
    public class CLS_ExcluirComplementosPaper_BAL
    {
        public const string BookName = "ExcluirComplementosPaper";
        public const string TemplateVersion = "1.0.0.0";
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(BookName);

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, BookName, "Pagos excluidos del complemento de pagos.", TemplateVersion,
                "PaymentNumRegistroSAP,Texto,50", "CFDINumRegistroSAP,Texto,50", "NumProveedor,Texto,20", "RFCProveedor,Texto,20",
                "CfdiUUID,Texto,50", "Motivo,Texto,500", "Usuario,Texto,50", "FechaExclusion,Fecha,0");
        }

        public DataTable GetExclusiones()
        {
            return LibroDAL.Consultar("NUM_DOC, PaymentNumRegistroSAP, CFDINumRegistroSAP, NumProveedor, RFCProveedor, CfdiUUID, Motivo, Usuario, FechaExclusion", " ORDER BY FechaExclusion DESC");
        }

        /// <summary>Cantidad de exclusiones vigentes del documento de pago.</summary>
        public int ValidarPagoExcluido(string PaymentNumRegistroSAP)
        {
            // Returns a count, not a flag: zero means the payment is not excluded, and more than
            // one means it was excluded several times.
            return LibroDAL.Consultar("NUM_DOC", " AND PaymentNumRegistroSAP = @Pago", CLS_ConsultaParametros.Texto("@Pago", PaymentNumRegistroSAP)).Rows.Count;
        }

        public int Save(CLS_ExcluirComplementosPaper_Info Info)
        {
            // Any date set by the caller is overwritten with the current time.
            Info.FechaExclusion = DateTime.Now;
            int Resultado = LibroDAL.Guardar(Info);
            Registrar("Alta", Info);
            return Resultado;
        }

        public int Delete(int Id, string Usuario)
        {
            // The row is read before it is deleted so that its data can still be copied into the
            // log.
            DataTable Tabla = LibroDAL.Consultar("*", " AND NUM_DOC = " + Id);
            int Resultado = LibroDAL.Eliminar(Id);
            // If no row had that NUM_DOC nothing is logged, although Eliminar is still called.
            if (Tabla.Rows.Count > 0)
            {
                CLS_ExcluirComplementosPaper_Info Info = CLS_LibroPaper_DAL.GetEntityObject<CLS_ExcluirComplementosPaper_Info>(Tabla.Rows[0]);
                // The logged user is the one who deletes, not the one who created the exclusion.
                Info.Usuario = Usuario;
                Registrar("Baja", Info);
            }
            return Resultado;
        }

        void Registrar(string Accion, CLS_ExcluirComplementosPaper_Info Info)
        {
            // Only the identifiers, reason and user are copied; NumProveedor and RFCProveedor do
            // not reach the log.
            new CLS_Bitacora_UpdateAndExclude_PaperBAL().Registrar(new CLS_Bitacora_UpdateAndExclude_Paper_Info()
            {
                TipoMovimiento = CLS_Bitacora_UpdateAndExclude_PaperBAL.ExclusionPago,
                Accion = Accion,
                PaymentNumRegistroSAP = Info.PaymentNumRegistroSAP,
                CFDINumRegistroSAP = Info.CFDINumRegistroSAP,
                CfdiUUID = Info.CfdiUUID,
                Motivo = Info.Motivo,
                Usuario = Info.Usuario
            });
        }
    }
}
