/*
 * Manages the email outbox book. It defines the columns of each queued message, saves messages
 * through a DAL bound to the book name, deletes them by id, and returns the whole outbox newest
 * first. Save fills in the send date when the caller leaves it unset.
 */
using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller
{
    /// <summary>
    /// Bandeja de correos de iPaper (book OutBoxIPaper). SP_Aud_PaperComparativo02 cuenta aquí los correos
    /// de cada documento de pago (CantidadeMail).
    /// </summary>
    public class CLS_OutBoxPaper_BAL
    {
        public const string BookName = "OutBoxIPaper";
        public const string TemplateVersion = "1.0.0.0";
        CLS_LibroPaper_DAL LibroDAL = new CLS_LibroPaper_DAL(BookName);

        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_PlantillaBook.GetBookStructure(AssemblyName, BookName, "Bandeja de correos de iPaper.", TemplateVersion,
                "DoctodePago39,Texto,50", "NumProveedor,Texto,20", "RFCProveedor,Texto,20", "Plantilla,Texto,50", "Para,Texto,1000",
                "CC,Texto,2000", "Asunto,Texto,500", "Body,Texto,8000", "FechaEnvio,Fecha,0", "Enviado,SINO,0", "ErrorEnvio,Texto,2000",
                "UsuarioPaper,Texto,50");
        }

        public int Save(CLS_OutBoxPaper_Info Info)
        {
            // An unset DateTime is DateTime.MinValue, so a message built without a date is stamped
            // with the local current time. Any explicit date, even a past one, is kept as given.
            if (Info.FechaEnvio == DateTime.MinValue)
                Info.FechaEnvio = DateTime.Now;
            return LibroDAL.Guardar(Info);
        }

        public int Delete(int Id)
        {
            return LibroDAL.Eliminar(Id);
        }

        public DataTable GetBandeja()
        {
            // There is no filter, only ORDER BY, so every row Consultar returns comes back, the
            // latest FechaEnvio first.
            return LibroDAL.Consultar("NUM_DOC, FechaEnvio, DoctodePago39, NumProveedor, RFCProveedor, Plantilla, Para, CC, Asunto, Body, Enviado, ErrorEnvio, UsuarioPaper", " ORDER BY FechaEnvio DESC");
        }
    }
}
